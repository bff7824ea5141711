// Namespaces that files of this part import but that hold nothing they use. Declaring them here,
// empty, lets those using directives compile; no type is emitted.
namespace Selrifen.MachineLearning.Commands { }
namespace Selrifen.MachineLearning.Services.StorageAnomalyServices { }
