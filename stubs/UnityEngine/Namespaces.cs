// Stand-in for the Unity engine: namespaces that src imports without using any of their members
// (UnityEngine.Playables, UnityEngine.Profiling). A namespace exists in C# only with a type in it.
namespace UnityEngine.Playables
{
    internal static class PlayablesNamespaceMarker { }
}

namespace UnityEngine.Profiling
{
    internal static class ProfilingNamespaceMarker { }
}
