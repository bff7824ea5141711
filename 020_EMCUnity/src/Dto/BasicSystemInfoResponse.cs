/*
 * Fixes the response envelope's entries to basic system info records.
 */
namespace EMCUnity.Dto
{
    public class BasicSystemInfoResponse : ResponseBase<BasicSystemInfoEntry>
    {
    }
}
