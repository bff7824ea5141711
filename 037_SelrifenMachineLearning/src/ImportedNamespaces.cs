// Namespaces that files of this part import but that hold nothing they use. Declaring them here,
// empty, lets those using directives compile; no type is emitted.
namespace Selrifen.MachineLearning.Commands { }
namespace Selrifen.MachineLearning.Services.StorageAnomalyServices { }
// StorageAnomalyModel imports the time series package's root namespace and uses none of its types.
namespace Microsoft.ML.TimeSeries { }
