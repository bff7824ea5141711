// Namespaces that BLL files import but that hold nothing BLL uses: the types once found there live
// in BLL, Common, Entities and DAL under their own namespaces. Declaring them here, empty, lets
// those using directives compile; no type is emitted.
namespace BLL.Alerting.Filters { }
namespace BLL.Arbitration { }
namespace BLL.Authentication { }
namespace BLL.Backup_Reporting { }
namespace BLL.Exceptions { }
namespace BLL.Jobs { }
namespace BLL.Licensing { }
namespace BLL.Monitoring { }
namespace BLL.Reports.InstanceMethods { }
namespace BLL.Ticketing { }
namespace BLL.TicketingApi { }
namespace BLL.Users { }
namespace BugUploader.SupportPortal.Services { }
namespace Common.Business { }
namespace Common.LicenseTypes { }
namespace Common.Product { }
namespace DAL.AppConfig { }
namespace DAL.Obladex.Report { }
namespace DAL.UserRoleDAL { }
namespace Entities.ALERTTYPES.ALERT { }
namespace Entities.Auditing { }
namespace Entities.EditableListClasses.EditableLists { }
namespace Entities.Enumerators { }
namespace Entities.Extensions { }
namespace Entities.Licensing { }
namespace Entities.Reports.Enums { }
namespace Entities.Sla { }
namespace Entities.StandardClasses { }
namespace Security { }
namespace Selrifen.Reporting.Formatters { }
namespace SharedCommon.Util { }
namespace System.Web.DataVisualization.Charting { }
