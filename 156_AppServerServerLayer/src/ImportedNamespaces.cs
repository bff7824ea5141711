// Namespaces that the service files import but that hold nothing the service uses: the types once found
// there live in BLL, Common, Entities and AppServer.* under their own namespaces. Declaring them here,
// empty, lets those using directives compile; no type is emitted.
namespace AppServer.CaseInsensitiveXmlSerializer { }
namespace AppServer.DataContracts.SystemUtilities { }
namespace AppServer.InterfaceExtensions { }
namespace AppServer.SecurityLayer { }
namespace AppServer.ServerLayer.Audit { }
namespace AppServer.ServerLayer.DataMapper { }
namespace AppServer.ServerLayer.General { }
namespace AppServer.ServerLayer.Security { }
namespace AppServer.ServerLayer.WebServiceProxies { }
namespace BLL.Enums { }
namespace BLL.UIAPI { }
namespace Common.Audit { }
namespace Common.DataCollectionCommands { }
namespace Common.Messaging { }
namespace Common.Reports { }
namespace Common.Security.Authentication { }
namespace Entities.Configuration { }
namespace Entities.Metadata.AVGrid { }
namespace Entities.Paging { }
namespace Entities.Repository { }
namespace Entities.Security { }
namespace Entities.Security.ReportUtils { }
namespace Entities.Settings { }
namespace Entities.SSO { }
namespace Entities.UI { }
namespace MachineLearning { }
