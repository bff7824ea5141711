// Namespaces that files built into Common import but that hold nothing those files use here
// (022's LicenseType.cs imports the web UI's and the data contracts' namespaces). Declaring them
// here, empty, lets those using directives compile; no type is emitted.
namespace AppServer.DataContracts { }
namespace LicenseEnforcer { }
namespace TormeVan.CommonUI { }
