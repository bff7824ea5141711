// Namespaces that DAL files import but that hold nothing the DAL uses: the classes once found
// there live in DAL (ItemDAO, MaterializatorBase, DataReaderAdapter, Extensions) and Common (Log).
// Declaring them here, empty, lets those using directives compile; no type is emitted.
namespace DAL.Core { }
namespace DAL.ORM { }
namespace FrameWork.Core { }
namespace Extensions { }
namespace Common.NLogLogger { }
namespace Common.LogHelpers { }
namespace Entities.Materializators { }
