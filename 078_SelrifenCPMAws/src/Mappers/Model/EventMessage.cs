/*
 * Holds an error code, its search text, an error set and an ignore flag that defaults to false.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.CPMAws.Mappers.Model
{
    class EventMessage
    {
        public string ErrorCode { get; set; }
        public string ErrorSearchText { get; set; }
        public long ErrorSet { get; set; }
        public bool IsIgnored { get; set; }

        public EventMessage(string errorCode, string errSearchText, ManagedAPI.ErrorSet errSet, bool isIgnored = false)
        {
            ErrorCode = errorCode;
            ErrorSearchText = errSearchText;
            // The ErrorSet enum is cast to its numeric value, so the property holds a long rather
            // than the enum.
            ErrorSet = (long)errSet;
            IsIgnored = isIgnored;
        }
    }
}
