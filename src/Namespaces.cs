// Namespaces that src files import but from which they use no type.
namespace Stores { }
namespace uThore.NetSockets.Client { }
namespace Talteno.Development.SDK.Implementations { }
namespace Talteno.Development.SDK.Connectors.Implementations { }
namespace Talteno.Utils { }
namespace Talteno.Patterns.Singleton { }
namespace Talteno.UnityEngineAdditions { }
