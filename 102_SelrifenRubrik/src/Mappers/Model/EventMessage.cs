/*
 * Bundles an error code, search text, error-set number and ignore flag, all set by its
 * constructor.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.Rubrik.Mappers.Model
{
    internal class EventMessage
    {
        public string ErrorCode { get; set; }
        public string ErrorSearchText { get; set; }
        public long ErrorSet { get; set; }
        public bool IsIgnored { get; set; }

        public EventMessage(string errorCode, string errSearchText, ErrorSet errSet, bool isIgnored = false)
        {
            ErrorCode = errorCode;
            ErrorSearchText = errSearchText;
            // The enum is cast to int, then widened into the long property.
            ErrorSet = (int)errSet;
            IsIgnored = isIgnored;
        }
    }
}
