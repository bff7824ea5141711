/*
 * Base for read-only, forward-only streams whose bytes come from a derived class. Read drains an
 * internal memory buffer. When the buffer runs dry, Read resets it and calls FetchRecord
 * repeatedly until about 2 MiB is gathered or FetchRecord reports no more data. Seeking, writing,
 * flushing and Length all throw.
 */
#region

using System;
using System.IO;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>Base class for streams that fetch their data on demand.</para>
    /// </summary>
    public abstract class PipeStream : Stream
    {
        #region Constructors

        protected PipeStream()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Derived classes write fetched records here; DelegatePipeStream builds its writer over
        /// this same instance, so the field must keep pointing at it.
        /// </summary>
        protected MemoryStream buffer = new MemoryStream(BufferSize);
        /// <summary>
        /// 2,097,152 bytes, i.e. 2 MiB. It is a soft limit: a record that crosses it is kept whole
        /// and the MemoryStream simply grows.
        /// </summary>
        private const int BufferSize = 2097152;
        /// <summary>
        /// Total bytes handed out by Read, reported through Position.
        /// </summary>
        long position;
        /// <summary>
        /// Set once FetchRecord returns false; after that, Read only drains what is left in the
        /// buffer.
        /// </summary>
        bool endReached;

        #endregion

        #region Stream overrides

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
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

        public override int Read(byte[] buf, int offset, int count)
        {
            int totalRead = 0;

            // Loops until the request is filled or the data runs out. e.g. asking for 10 bytes
            // with 4 left in the buffer copies 4, refills, then copies 6. A count of 0 returns 0
            // at once.
            while (count > 0)
            {
                // Copy as much as possible from buffer to the read buffer inside the while loop and read from the underlying stream if the buffer is empty.
                int bufRead = 0;

                if (buffer.Position < buffer.Length)
                {
                    bufRead = buffer.Read(buf, offset, count);
                    totalRead += bufRead;
                    offset += bufRead;
                    count -= bufRead;
                }

                if (count > 0)
                {
                    // Returns a short count, and 0 once everything has been consumed, which
                    // readers take as end of stream.
                    if (endReached)
                    {
                        position += totalRead;
                        return totalRead;
                    }

                    buffer.Position = 0;
                    buffer.SetLength(0);

                    // Refill the buffer with fetched records until it is full or no more records are available.
                    while (buffer.Position < BufferSize && !endReached)
                    {
                        // Bytes written by the final call, the one that returns false, are still
                        // kept and read.
                        endReached = !FetchRecord();
                    }

                    buffer.Position = 0;
                }
            }

            position += totalRead;

            return totalRead;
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

        #endregion

        #region PipeStream members

        /// <summary>
        /// Writes the next record into buffer and returns false when there are no more records.
        /// </summary>
        protected abstract bool FetchRecord();

        #endregion
    }
}
