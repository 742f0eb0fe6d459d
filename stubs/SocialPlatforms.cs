// Stand-in for the Unity engine's UnityEngine.SocialPlatforms namespaces, which src only imports
// (GameManager.cs, Money.cs): a namespace exists for another assembly only through a type in it,
// so each holds a placeholder.
namespace UnityEngine.SocialPlatforms { internal static class Imported { } }
namespace UnityEngine.SocialPlatforms.Impl { internal static class Imported { } }
