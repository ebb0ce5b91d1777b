// Stand-in for the UnityEngine.UIElements namespace: a file imports it and uses nothing of it.
namespace UnityEngine.UIElements
{
    internal static class UIElementsNamespace { }
}
