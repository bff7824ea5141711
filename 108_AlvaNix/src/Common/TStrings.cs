/*
 * TStringListStreamReader presents a list of strings as a read-only, seekable byte stream in which
 * each string is ASCII-encoded and followed by CRLF. Only the current line's bytes are held in a
 * buffer. _prevLength counts the bytes of the lines before that buffer, _idxByte is the offset
 * inside it, and _idxNextString is the next line to load, so Position is _prevLength plus
 * _idxByte. TStrings adds nothing to TStringList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace AlvaNix.Common
{
    public class TStrings : TStringList
    {
    }

    public class TStringListStreamReader : Stream
    {
        const string c_eol = "\r\n";

        IReadOnlyList<String> _strings;
        int _idxNextString;
        int _idxByte;
        long _prevLength;
        List<byte> _buffer;
        /// <summary>
        /// Computed once from character counts, assuming each character becomes one byte under
        /// ASCII encoding.
        /// </summary>
        long _length;

        public TStringListStreamReader(IReadOnlyList<String> strings)
        {
            _strings = strings;
            _idxNextString = 0;
            _idxByte = 0;
            _prevLength = 0;
            _buffer = new List<byte>();

            _length = 0;
            foreach (var s in _strings)
            {
                // Example: strings "ab" and "c" give a length of (2 + 2) + (1 + 2) = 7.
                _length += (s.Length + c_eol.Length);
            }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            get { return _length; }
        }

        public override long Position
        {
            get { return _prevLength + _idxByte; }
            // A position at or past the end parks the stream after the last line, so the next Read
            // returns 0. Any other position is located by walking the cumulative line lengths.
            set
            {
                if (value >= _length)
                {
                    _prevLength = _length;
                    _idxNextString = _strings.Count;
                    _idxByte = 0;
                    _buffer.Clear();
                    return;
                }

                long positionDesired = Math.Max(0, value);
                int idxString = 0;
                long positionCurrent = 0;
                for (; idxString < _strings.Count && positionCurrent <= positionDesired; positionCurrent += (_strings[idxString].Length + c_eol.Length), idxString++);
                idxString--;
                positionCurrent -= _strings[idxString].Length + c_eol.Length;

                _prevLength = positionCurrent;
                _idxNextString = idxString;
                _idxByte = Convert.ToInt32(positionDesired - positionCurrent);
                _buffer.Clear();
                // At a line start the buffer stays empty and _idxNextString still names that line,
                // so Read loads it. In mid-line the line's bytes are loaded here and
                // _idxNextString moves past it.
                if (_idxByte > 0)
                {
                    var s = _strings[_idxNextString] + c_eol;
                    _buffer.AddRange(Encoding.ASCII.GetBytes(s));
                    _idxNextString++;
                }
            }
        }

        /// <summary>
        /// Fills up to count bytes from offset, loading the next line whenever the buffer is used
        /// up, and returns fewer than count only at the end of the data. _prevLength grows by each
        /// finished buffer's size, so Position stays correct across lines.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int idxLimit = offset + count;
            var idxBufferLast = offset;

            while (idxBufferLast < idxLimit)
            {
                // Also true at the start and after a Position change cleared the buffer, when
                // _buffer.Count is 0 and adding it to _prevLength changes nothing.
                if (_idxByte >= _buffer.Count)
                {
                    _prevLength += _buffer.Count;
                    if (_idxNextString >= _strings.Count)
                    {
                        _buffer.Clear();
                        _idxByte = 0;
                        break;
                    }
                    var s = _strings[_idxNextString] + c_eol;
                    _buffer.Clear();
                    _buffer.AddRange(Encoding.ASCII.GetBytes(s));
                    _idxNextString++;
                    _idxByte = 0;
                }

                // Example: reading 5 bytes over lines "ab" and "c" copies 4 bytes from the first
                // buffer, loads "c\r\n", and copies 1 more.
                var countCopy = Math.Min(idxLimit - idxBufferLast, _buffer.Count - _idxByte);
                _buffer.CopyTo(_idxByte, buffer, idxBufferLast, countCopy);
                _idxByte += countCopy;
                idxBufferLast += countCopy;
            }
            return idxBufferLast - offset;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // Every origin becomes an absolute Position assignment, and the resulting Position is
            // returned.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    this.Position = offset;
                    break;
                case SeekOrigin.Current:
                    this.Position = this.Position + offset;
                    break;
                case SeekOrigin.End:
                    // SeekOrigin.End adds offset, so a negative offset moves backward from
                    // the end.
                    this.Position = this.Length + offset;
                    break;
            }
            return this.Position;
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }
    }
}
