// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): the scripts import it and call
// nothing of it. C# knows a namespace only through a type in it, hence the one internal marker.
namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker
    {
    }
}
