using System.Threading;

namespace Common.AsyncCallbackProcessor
{
    /// <summary>
    /// Class represents data returned by asynchronous callback
    /// </summary>
    public class CallbackData
    {
        /// <summary>
        /// State of the callback executing procedure
        /// </summary>
        public CallbackState State { get; set; }

        /// <summary>
        /// Error message, if an exception had been thrown
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Data message, if the asynchronous procedure returned any
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Thread where procedure is executed. It will be null when the procedure is complete 
        /// </summary>
        public Thread Thread { get; set; }

        /// <summary>
        /// Holds one operation's outcome. Data is reset only by the caller, and ErrorMessage is set
        /// only on error.
        /// </summary>
        public CallbackData()
        {
        }

        public CallbackData(CallbackState state)
        {
            State = state;
        }

        public CallbackData(CallbackState state, Thread thread) : this(state)
        {
            Thread = thread;
        }

        /// <summary>
        /// The cancel event may be null. CancelCallback then has nothing to signal.
        /// </summary>
        public CallbackData(CallbackState state, Thread thread, AutoResetEvent cancelEvent) : this(state)
        {
            Thread = thread;
            CancelEvent = cancelEvent;
        }

        public AutoResetEvent CancelEvent { get; set; }
    }
}
