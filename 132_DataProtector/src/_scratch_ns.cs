namespace DataProtector.RestPlugin.Utils { class _S {} }
namespace BackupUpdateMessages { class _S {} }
namespace BackupUpdateMessages.DataProtector { class _S {} }
namespace DataProtector.RestPlugin.Extensions { class _S {} }
namespace DataProtector.MessageReceiver { class _S {} }
namespace Selrifen.IntegrationService { class _S {} }
namespace DataProtector.ServerCommandPlugin.Helpers { class _S {} }
namespace DataProtector.RestPlugin.Factory { class _S {} }
namespace DataProtector.ServerCommandPlugin.Enums { class _S {} }
namespace DataProtector.ServerCommandPlugin.Entities { class _S {} }
namespace DataProtector.ServerCommandPlugin.Strategies.Datamining { class _S {} }
namespace DataProtector.ServerCommandPlugin.Constants { class _S {} }
namespace DataProtector.RestPlugin.Api.Constants { class _S {} }
namespace DataProtector.RestPlugin.Strategies { class DateRangeCollectionStrategy { public DateRangeCollectionStrategy(params object[] a){} } class MapOmnidbForSessionsStrategy { public MapOmnidbForSessionsStrategy(params object[] a){} } }
namespace DataProtector.RestPlugin.Factories { class DateRangeWithDeltaFactory {} }
namespace DataProtector.RestPlugin.Utils { class JsonUtils {} }
