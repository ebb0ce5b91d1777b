// Stand-in for UnityEngine.Application.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>GAME_DATA_DIR from the environment, else a folder under the user's home.</summary>
        public static string persistentDataPath
            => Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != ""
                ? dir
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }
}
