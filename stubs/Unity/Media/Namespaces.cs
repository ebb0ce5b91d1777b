// Stand-in for the UnityEngine.Playables and Unity.VisualScripting namespaces: files import them and use nothing of them.
namespace UnityEngine.Playables
{
    internal static class PlayablesNamespace { }
}

namespace Unity.VisualScripting
{
    internal static class VisualScriptingNamespace { }
}
