// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity UI): they keep what is set and draw nothing.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool ignoreParentGroups;
    }
}
