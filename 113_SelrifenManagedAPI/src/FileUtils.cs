/*
 * Locates byte offsets in date-ordered text streams by binary search, copies stream ranges, reads
 * an assembly's build number, and deletes old files and folders. FindPos drives the search: each
 * probe repositions the stream with FindLineStart or FindNextLineStart, then FindDateLine walks
 * lines via ReadLines and ReadLineFromStream, asking the caller's ParseDateFunc for each line's
 * date. All of these share and move the caller's Stream position, so it changes between calls and
 * the stream must be seekable. The copy helpers work in 2 MB chunks, and the cleanup helpers
 * delete only entries whose creation and last-write times are both before the cutoff.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    public static class FileUtils
    {
        /// <summary>
        /// Searches the whole stream by passing 0 and s.Length as the bounds of the overload below.
        /// </summary>
        public static long FindPos(Stream s, ParseDateFunc f, DateTime date, bool bFindFromPosition)
        {
            //don't search beyond start or end of file
            return FindPos(s, f, date, bFindFromPosition, 0, s.Length);
        }

        /// <summary>
        /// Halves [nLow, nHigh] until the bounds meet or a probe lands on the same line start as
        /// the previous one, and returns that offset. When bFindFromPosition is true it targets the
        /// first line dated on or after date; otherwise it splits on dates strictly after date.
        /// Example: with nLow=0 and nHigh=100, the first probe is offset 50, moved to a line start
        /// before the date is read.
        /// </summary>
        public static long FindPos(Stream s, ParseDateFunc f, DateTime date, bool bFindFromPosition, long nLow,
            long nHigh)
        {
            Logger.LogDebug("binsearch parameters: Date={0}, bFindFromPosition={1}, nLow={2}, nHigh={3}", date, bFindFromPosition, nLow, nHigh);
            // The stream is rewound here, but each probe seeks for itself, so only the probe
            // offsets matter for the result.
            s.Position = 0;
            long startPos = s.Position;

            long nMid = -1;

            // Holds the offset of the date line found by each probe, which becomes the next nLow
            // or nHigh.
            long nTarget = nHigh;

            int nIter = 0;

            // low and previousLow detect a probe that returns to the same line start, which would
            // otherwise repeat forever. Because low starts at 0, a first probe that lands on
            // offset 0 returns 0 at once.
            long previousLow;
            long low = 0;

            do
            {
                nIter++;
                Logger.LogDebug("binsearch: {0}: Iteration {1}. Start={2}, End={3}", DateTime.Now, nIter, nLow, nHigh);
                //find the mid position
                nMid = nLow + (nHigh - nLow) / 2;

                Logger.LogDebug("binsearch: {0}: Searching stream position {1}", DateTime.Now, nMid);

                //make sure stream position is at a line start
                if (bFindFromPosition)
                    FindLineStart(s, nMid);
                else
                    FindNextLineStart(s, nMid);
                // If halving no longer moves the line start, the search has converged and that
                // offset is the answer.
                previousLow = low;
                low = s.Position;
                if (low == previousLow)
                {
                    return low;
                }

                Logger.LogDebug("binsearch: {0}: Stream positioned at the beginning of line at offset {1}", DateTime.Now, s.Position);
                //seek to the next line that contains a date
                DateTime dateTemp = FindDateLine(s, f, out nTarget);

                Logger.LogDebug("binsearch: {0}: Stream positioned at date line at offset {1}", DateTime.Now, s.Position);
                // In forward mode, a MaxValue date means no line was parsed before the end of the
                // stream, so the upper bound is returned.
                if (!bFindFromPosition && dateTemp == DateTime.MaxValue)
                {
                    //no date found in the rest of search area
                    return nHigh;
                }

                // Moves nTarget past the matched line, so the new bound is the next line's start.
                // The half is then kept using >= in this mode and > otherwise, so equal dates go
                // high in the first case and low in the second.
                if (bFindFromPosition)
                {
                    FindNextLineStart(s, nTarget);
                    nTarget = s.Position;
                }

                //pick a new half for the binary search
                if ((bFindFromPosition && dateTemp >= date) || (!bFindFromPosition && dateTemp > date))
                    nHigh = nTarget;
                else
                    nLow = nTarget;
            } while (nLow != nHigh);

            // Reached when nLow equals nHigh, so either bound would give the same value.
            return nHigh;
        }

        /// <summary>
        /// Walks backward from nPos, one byte at a time, to the first byte after the previous '\r'
        /// or '\n', and returns that offset. The byte at nPos is never treated as a line break, so
        /// a position on a newline still goes back into its own line. Example: in "ab\ncd" with
        /// nPos 4, it reads 'd', then 'c', then '\n' at 2, and returns 3. nPos equal to s.Length
        /// reads nothing and returns s.Length.
        /// </summary>
        public static long FindLineStart(Stream s, long nPos)
        {
            if (nPos < 0 || nPos > s.Length)
            {
                string errorMessage = string.Format("FindLineStart: Position {0} is not in range 0 and {1}", nPos, (s.Length - 1));
                Logger.LogDebug(errorMessage);
                throw new ArgumentOutOfRangeException(errorMessage);
            }

            s.Seek(nPos, SeekOrigin.Begin);

            int c;
            bool bFirstChar = true;
            // Each ReadByte moves forward one byte, so stepping Position back by 2 reads the byte
            // before the one just read.
            while ((c = s.ReadByte()) != -1)
            {
                if ((c == '\r' || c == '\n') && !bFirstChar)
                {
                    break;
                }
                bFirstChar = false;

                // Once the byte at offset 0 has been read, p is -1, so the line is taken to start
                // at the beginning of the file.
                long p = s.Position - 2;
                if (p >= 0)
                {
                    s.Position = p;
                }
                else
                {
                    //allow for no \r\n on first line of file
                    s.Position = 0;
                    break;
                }
            }

            return s.Position;
        }

        /// <summary>
        /// Seeks to nPos and consumes bytes up to and including the first '\r' or '\n', leaving the
        /// stream just after it. For a "\r\n" pair, this stops on the '\n'. With nPos 0 or less, it
        /// only seeks, so the start of the stream counts as a line start without reading.
        /// </summary>
        public static void FindNextLineStart(Stream s, long nPos)
        {
            if (nPos > 0)
            {
                s.Seek(nPos, SeekOrigin.Begin);

                int c;
                while ((c = s.ReadByte()) != -1)
                {
                    if (c == '\r' || c == '\n')
                        break;
                }
            }
            else
                s.Seek(nPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Reads lines from the current position and calls f on each one. It stops at the first
        /// line where f sets its flag to false and returns the value f gave for that line. If the
        /// stream is already at its end, nothing is read and DateTime.MaxValue is returned.
        /// nTargetLine is the offset where reading began, unless the result is MaxValue, in which
        /// case it is the offset where reading stopped.
        /// </summary>
        private static DateTime FindDateLine(Stream s, ParseDateFunc f, out long nTargetLine)
        {
            DateTime date = DateTime.MaxValue;
            bool bDateFound = true;

            nTargetLine = s.Position;

            foreach (string sLine in ReadLines(s))
            {
                date = f(sLine, out bDateFound);
                if (!bDateFound)
                    break;
            }

            //can't find a new line, use the original start line
            if (date == DateTime.MaxValue)
                nTargetLine = s.Position;

            return date;
        }

        /// <summary>
        /// Lazily yields lines until Position reaches Length. Each line moves the shared stream
        /// forward, so callers can read the position between lines.
        /// </summary>
        private static IEnumerable<string> ReadLines(Stream s)
        {
            while (s.Position < s.Length)
                yield return ReadLineFromStream(s);
        }

        /// <summary>
        /// Reads bytes up to the first '\r' or '\n' and casts each byte to a char, so text is
        /// handled byte-by-byte with no multi-byte decoding.
        /// </summary>
        public static string ReadLineFromStream(Stream inputStream)
        {
            {
                StringBuilder outputString = new StringBuilder();
                int currInt;

                while ((currInt = inputStream.ReadByte()) != -1)
                {
                    if (currInt == '\r' || currInt == '\n') break;
                    outputString.Append((char)currInt);
                }
                // Consumes one extra byte so that a two-byte line end such as "\r\n" is skipped.
                // Any other byte is pushed back by stepping Position back by 1.
                currInt = inputStream.ReadByte();
                if (currInt != -1 && currInt != '\r' && currInt != '\n')
                {
                    inputStream.Position -= 1;
                }

                return outputString.ToString();

            }
        }

        /// <summary>
        /// Copies from src's current position until Read returns 0, and leaves src at its end.
        /// </summary>
        public static void CopyStreamToEnd(this Stream src, Stream dest)
        {
            byte[] buf = new byte[2 * 1024 * 1024];		//2 MB buffer
            int bufSize = buf.Length;

            int count;
            while ((count = src.Read(buf, 0, bufSize)) > 0)
                dest.Write(buf, 0, count);
        }

        public static void CopyTo(this Stream src, Stream dest)
        {
            CopyTo(src, dest, 0, src.Length);
        }

        /// <summary>
        /// Copies bytes startPos to endPos and then restores src's original position, so callers'
        /// positions are not disturbed.
        /// </summary>
        public static void CopyTo(this Stream src, Stream dest, long startPos, long endPos)
        {
            long origSrcPos = src.Position;
            src.Seek(startPos, SeekOrigin.Begin);

            byte[] buf = new byte[2 * 1024 * 1024];     //2 MB buffer

            long length = endPos - startPos;
            // The chunk size is capped by the remaining length, so the copy stops at endPos.
            // Example: 5 MB gives reads of 2, 2 and 1 MB, after which the size is 0, Read returns
            // 0 and the loop ends. The cast is within int range because buf.Length caps the value.
            int bufSize = (int)Math.Min(buf.Length, length);

            int count;
            while ((count = src.Read(buf, 0, bufSize)) > 0)
            {
                dest.Write(buf, 0, count);
                length -= count;
                bufSize = (int)Math.Min(buf.Length, length);
            }

            src.Position = origSrcPos;
        }

        /// <summary>
        /// Returns the third component of the file version of the file that holds t's assembly.
        /// </summary>
        public static int GetBuildId(Type t)
        {
            System.Diagnostics.FileVersionInfo fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(t.Assembly.Location);
            return fileVersion.FileBuildPart;
        }

        /// <summary>
        /// A zero or negative numDaysToKeep deletes nothing. Only the top level of parentFolder is
        /// searched, for names matching mask.
        /// </summary>
        public static void DeleteExpiredCaptures(string parentFolder, string mask, int numDaysToKeep)
        {
            if (numDaysToKeep <= 0)
            {
                return;
            }

            // Example: numDaysToKeep 7 sets the cutoff to seven days before now, in local time.
            DateTime dt = DateTime.Now.AddDays(-1 * Math.Max(0, numDaysToKeep));

            Logger.LogDomInfo("Cleaning snapshot files created before {0}", dt);

            string[] files = Directory.GetFiles(parentFolder, mask);
            foreach (string file in files)
            {
                FileInfo fInfo = new FileInfo(file);

                // Both timestamps must be older than the cutoff. A failed delete is logged and the
                // remaining files are still processed.
                if (fInfo.CreationTime < dt && fInfo.LastWriteTime < dt)
                {
                    try
                    {
                        File.Delete(file);
                        Logger.LogDomInfo("   Deleted file {0}", file);
                    }
                    catch (Exception e)
                    {
                        Logger.LogDomInfo("      Warning: Could not delete file {0}. {1}", file, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Works like DeleteExpiredCaptures, but for subfolders of parentFolder, and removes each
        /// expired folder together with its contents.
        /// </summary>
        public static void DeleteExpiredFolders(string parentFolder, string mask, int numDaysToKeep)
        {
            if (numDaysToKeep <= 0)
            {
                return;
            }

            DateTime dt = DateTime.Now.AddDays(-1 * Math.Max(0, numDaysToKeep));

            Logger.LogDomInfo("Cleaning snapshot folders created before {0}", dt);

            string[] folders = Directory.GetDirectories(parentFolder, mask);
            foreach (string folder in folders)
            {
                FileInfo fInfo = new FileInfo(folder);

                if (fInfo.CreationTime < dt && fInfo.LastWriteTime < dt)
                {
                    try
                    {
                        // The true argument deletes the folder recursively. A failure on one
                        // folder is logged and does not stop the loop.
                        Directory.Delete(folder, true);
                        Logger.LogDomInfo("   Deleted folder {0}", folder);
                    }
                    catch (Exception e)
                    {
                        Logger.LogDomInfo("      Warning: Could not delete folder {0}. {1}", folder, e.Message);
                    }
                }
            }
        }
    }
}
