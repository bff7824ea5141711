namespace DPM.Errors
{
    /// <summary>
    /// Immutable error descriptor; every value is fixed at construction, pairing a local code with
    /// a SelrifenCode and a fatal flag.
    /// </summary>
    public class DpmMessage
    {
        public DpmMessage(int code, int selrifenCode, DpmErrorType type, bool isFatal, string message,
            string description)
        {
            Code = code;
            SelrifenCode = selrifenCode;
            Type = type;
            IsFatal = isFatal;
            Message = message;
            Description = description;
        }

        public int Code { get; }
        public int SelrifenCode { get; }
        public DpmErrorType Type { get; }
        public bool IsFatal { get; }
        public string Message { get; }
        public string Description { get; }
    }
}
