// Stand-in for the Unity engine (UnityEngine.SocialPlatforms.Impl): the namespace only, which the
// code imports without using any of its types.
namespace UnityEngine.SocialPlatforms.Impl
{
    internal static class NamespacePlaceholder
    {
    }
}
