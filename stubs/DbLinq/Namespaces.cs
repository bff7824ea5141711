// Stand-in for the DbLinq library: namespaces of DbLinq that product files import with `using`
// while using no type from them. A namespace exists only where a type is declared, so each holds
// one empty internal type.
namespace DbLinq.Factory { internal static class NamespaceMarker { } }
namespace DbLinq.Logging { internal static class NamespaceMarker { } }
namespace DbLinq.Schema.Dbml { internal static class NamespaceMarker { } }
namespace DbLinq.Data.Linq.Expressions { internal static class NamespaceMarker { } }
namespace DbLinq.Vendor.Implementation { internal static class NamespaceMarker { } }
namespace DbLinq.Vendor.Sybase { internal static class NamespaceMarker { } }
