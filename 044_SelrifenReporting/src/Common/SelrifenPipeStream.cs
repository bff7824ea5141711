using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Implementation of reading-only stream which gets data from the other thread
    /// or process.
    /// Designed to be used with WCF streamed service which works in Request or Reply mode
    /// and therefore requires a specialized stream.
    /// The main issue that many times streams are closed before the data reading completes
    /// from the remote site, either because of implementation difference on the opposite side
    /// or because of other problems with timing between connection initialization and data fetch.
    /// 
    /// In MustEndIAfterReachTheEnd = False mode use it if and only if you know that you
    /// can consume the exact amout of data produced by the opposite side of connection.
    /// In all other cases it is critical to request specific number of bytes otherwise
    /// parser may be crushed when EOF is received (as there are no NULL termitator in the stream, 
    /// only feeding function FetchRecord returns False)
    /// THIS SELRIFEN version produces termitating character (.lt.g. 0) at the end of stream if last returned
    /// count of bytes is smaller than requested count.
    /// Just a simple antipattern which protects against some unintended behaviors.
    /// </summary>
    public abstract class SelrifenPipeStream : Stream
    {        
        /// <summary>
        /// Preallocated for one refill of Read, which gathers records until about 2 MB have been
        /// written or the source ends.
        /// </summary>
        protected MemoryStream buffer = new MemoryStream(2 * 1024 * 1024); //preallocate 2 MB memory
                
        /// <summary>
        /// When true, Read returns to the caller right after a refill instead of continuing to
        /// copy, and no terminator byte is written.
        /// </summary>
        public abstract bool MustEndAfterReachTheEnd { get; }
        protected SelrifenPipeStream()
        {                	
        }
        
        /// <summary>
        /// Counts only bytes handed out by Read; it is never set from outside.
        /// </summary>
        private long position = 0;
        /// <summary>
        /// Once set, FetchRecord is not called again for this instance.
        /// </summary>
        private bool endReached = false;
        
        /// <summary>
        /// Implementations append bytes to buffer and return false when no more records exist.
        /// </summary>
        protected abstract bool  FetchRecord();
       
        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false;}
        }


        // Always false for stream.
        public override bool CanWrite
        {
            get { return false; } // always false for abstract stream
        }

        public override void Flush()
        {
            throw new NotSupportedException("This stream does not support writing.");
        }

        public override long Length
        {
            get { throw new NotSupportedException("This stream does not support the Length property."); }
        }

        public override long Position
        {
            get { return position; }
            set { throw new NotSupportedException("This stream does not support setting the Position property."); }
        }

        // Returns the number of bytes specified by count, or fewer bytes if fewer bytes are
        // available to return.
        public override int Read(byte[] buf, int offset, int count)
        {
            int result = 0;
            while (count > 0) 
            {                
                int readFromBuf = 0;
                // Copies from the buffer while at least one unread byte remains. For
                // example, with Length 10 and Position 9 it copies, but at Position 10 it skips the
                // copy.
                if (buffer.Length - buffer.Position > 0) 
                { 
                    readFromBuf = buffer.Read(buf, offset, count);                
                    result += readFromBuf;
                    offset += readFromBuf;
                    count -= readFromBuf;

                }
                if (count > 0) 
                { 
                    //requested more than buffer was able to provide
                    if (endReached) 
                    { 
                        // The source is exhausted, so the caller gets fewer bytes than requested,
                        // possibly zero.
                        return result;
                    }
                    //reset buffer
                    buffer.Position = 0;
                    // Truncating before refilling keeps stale bytes from an earlier batch out of
                    // the next reads.
                    buffer.SetLength(0);
                    // The position after each write equals the bytes written, so this loop stops
                    // once about 2 MB are written or a fetch returns false.
                    while (!endReached && this.buffer.Position < 2 * 1024 * 1024)
                    {
                        endReached = !this.FetchRecord();                        
                    }
                    if (MustEndAfterReachTheEnd)
                    {
                        // Returns only the bytes copied before the refill, none on a first call:
                        // the one caller, ExcelReportExporter, only drains the pipe so that
                        // FetchRecord runs, and its renderer closes the buffer at the last record.
                        return result;
                    }
                    if (endReached) 
                    { 
                        // Marks end of data for parsers that need a terminator, since FetchRecord
                        // returning false is otherwise invisible in the byte stream.
                        buffer.WriteByte(0);//terminator
                    }
                    // Rewinds so the freshly written batch is read from its start.
                    buffer.Position = 0;            
                }
            }
            this.position += result;            
            return result;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException("This stream does not support seeking.");
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("This stream does not support setting the Length.");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("This stream does not support writing.");
        }

        public override void Close()
        {
            base.Close();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
