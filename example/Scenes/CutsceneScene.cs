namespace Example
{
    /// <summary>The scene "CutsceneScene", built in code as the Unity scene sets it.</summary>
    public static class CutsceneScene
    {
        public static void Build()
        {
        }
    }
}
