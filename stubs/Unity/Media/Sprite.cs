// Stand-in for UnityEngine.Sprite: a blank named asset.
namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>A blank sprite; the host makes these for icons and images.</summary>
        public Sprite() { name = ""; }
        public Sprite(string name) { this.name = name; }
    }
}
