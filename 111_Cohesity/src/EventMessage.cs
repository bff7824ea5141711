/*
 * Holds one event rule: an error code, the text to search for, the error set kept as its long
 * value, and whether matches are ignored.
 */
using Selrifen.ManagedAPI;

namespace Cohesity
{
    class EventMessage
    {
        public string ErrorCode { get; set; }
        public string ErrorSearchText { get; set; }
        public long ErrorSet { get; set; }
        public bool IsIgnored { get; set; }
        public EventMessage(string errorCode, string errSearchText, ErrorSet errSet, bool isIgnored = false)
        {
            ErrorCode = errorCode;
            ErrorSearchText = errSearchText;
            ErrorSet = (long)errSet;
            IsIgnored = isIgnored;
        }
    }
}
