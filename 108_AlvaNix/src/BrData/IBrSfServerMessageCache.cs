using AlvaNix.Common;

namespace AlvaNix.BrData
{
/// <summary>
/// The server messages a detail report has read.
/// </summary>
public interface IBrSfServerMessageCache : IUnknown
{
}
}
