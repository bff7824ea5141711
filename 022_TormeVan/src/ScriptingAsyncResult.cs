using System;
using System.Threading;
using System.Web;

namespace TormeVan
{
    /// <summary>
    /// Holds the values of an already finished operation; nothing here sets IsCompleted or signals
    /// the wait handle, so the creator must fill them in.
    /// </summary>
    internal class ScriptingAsyncResult : IAsyncResult
    {
        #region IAsyncResult Members

        /// <summary>
        /// Stores async state
        /// </summary>
        public object AsyncState { get; set; }

        /// <summary>
        /// Stores wait handle
        /// </summary>
        public WaitHandle AsyncWaitHandle { get; set; }

        /// <summary>
        /// Determines wheter operation is completed synchronously
        /// </summary>
        public bool CompletedSynchronously { get; set; }

        /// <summary>
        /// Determines wheter operation is completed
        /// (always true since this implementation is "fake")
        /// </summary>
        public bool IsCompleted { get; set; }
        
        #endregion

        /// <summary>
        /// Stores operation result
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Stores context
        /// </summary>
        public HttpContext Context { get; set; }
    }
}
