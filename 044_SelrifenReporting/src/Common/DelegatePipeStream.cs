namespace Common
{
    /// <summary>
    /// Pipe stream which gets its data from a FetchRecord delegate.
    /// A terminating 0 byte is appended once the delegate returns false.
    /// </summary>
    public class DelegatePipeStream:SelrifenPipeStream
    {                
        /// <summary>
        /// False makes Read keep copying after a refill and append a 0 byte at end of data.
        /// </summary>
        public override bool MustEndAfterReachTheEnd
        {
            get
            {
                return false;
            }
        }
                        
        /// <summary>
        /// A null delegate makes the stream end at its first refill.
        /// </summary>
        private FetchRecord fetch = null;
        public DelegatePipeStream(FetchRecord fetchMethod)
        {
            fetch = fetchMethod; 
        }
        protected override bool FetchRecord()
        {
            if (fetch == null)
                return false;
            // The delegate writes directly into the shared buffer; returning false signals that no
            // more records follow.
            bool result = fetch(this.buffer);
            this.buffer.Flush();
            return result;
        }        
    }
    /// <summary>
    /// Same as DelegatePipeStream but scenario is different in case
    /// of fewer return data than requested.
    /// </summary>
    public class DelegatePipeStreamV2:SelrifenPipeStream
    {
        /// <summary>
        /// True makes Read return right after a refill, so a short final batch carries no
        /// terminator byte.
        /// </summary>
        public override bool MustEndAfterReachTheEnd
        {
            get
            {
                return true;
            }
        }
        
        
        private FetchRecord fetch = null;
        public DelegatePipeStreamV2(FetchRecord fetchMethod)
        {
            fetch = fetchMethod; 
        }
        protected override bool FetchRecord()
        {
            if (fetch == null)
                return false;
            bool result = fetch(this.buffer);
            this.buffer.Flush();
            return result;
        }              
    }
}
