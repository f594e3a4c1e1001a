// Stand-in for the namespaces of two imported packages (HoloToolkit.Unity, DigitalRubyShared gestures) that src imports but never uses.
namespace HoloToolkit.Unity { internal static class Placeholder {} }
namespace DigitalRubyShared { internal static class Placeholder {} }
