// Namespaces that src only imports (CodeStage anti-cheat, IB scene flow): a namespace exists for
// another assembly only through a type in it, so each holds a placeholder.
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class Imported { } }
namespace IB.FlowSceneManager { internal static class Imported { } }
