using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.ManagedAPI
{
    public static class FileUtils
    {
        public static long FindPos(Stream s,
            ParseDateFunc f,
            DateTime date,
            bool bFindFromPosition)
        {
            // Searches the whole stream, from offset 0 up to its length.
            return FindPos(s, f, date, bFindFromPosition, 0, s.Length);
        }

        /// <summary>
        /// Binary search for the first line whose parsed date passes the test against date, between
        /// offsets nLow and nHigh. With bFindFromPosition the test is &gt;= and the result is the
        /// start of the line after the date line. Without it the test is &gt; and a search with no
        /// date lines left returns nHigh.
        /// </summary>
        public static long FindPos(Stream s,
            ParseDateFunc f,
            DateTime date,
            bool bFindFromPosition,
            long nLow,
            long nHigh)
        {
            Logger.LogDebug("binsearch parameters: Date={0}, bFindFromPosition={1}, nLow={2}, nHigh={3}", date, bFindFromPosition, nLow, nHigh);
            // The stream is rewound before searching, so the caller's position is not kept.
            s.Position = 0;
            long tmp = s.Position;

            long nSearch = -1;
            // When nLow equals nHigh on entry, the loop still runs once and then returns nHigh.
            long nResult = nHigh;
            int count = 0;
            long prevPos = 0;

            do
            {
                count++;
                Logger.LogDebug("binsearch: {0}: Iteration {1}. Start={2}, End={3}", DateTime.Now, count, nLow, nHigh);

                //Determine the current search position at the midpoint of the search range.
                nSearch = nLow + ((nHigh - nLow) / 2);
                Logger.LogDebug("binsearch: {0}: Searching stream position {1}", DateTime.Now, nSearch);

                if (bFindFromPosition)
                {
                    //A position in the stream was provided by the caller as an offset from the beginning of stream (0). 
                    //So to find date lines, we move to the beginning of a line in the stream that's closest to this position.
                    FindLineStart(s, nSearch);
                }
                else
                {
                    //We're using the top of our binary search stream as permanent search results for successful searches,
                    //and we only know they're a successful search when we've found dates beyond our search parameters.
                    //So here we move to the beginning of a line in the stream AFTER the closest previous line.

                    FindNextLineStart(s, nSearch);
                }

                var newPos = s.Position;
                // If two iterations in a row land on the same line start, the range can no longer
                // shrink. Returning here stops an endless loop.
                if (newPos == prevPos)
                    // if in the middle of a single line search we didn't move at all
                    // we'll continue to look in this line again and again
                    // assuming that dates not matching the format won't be here
                    return newPos;
                prevPos = newPos;

                Logger.LogDebug("binsearch: {0}: Stream positioned at the beginning of line at offset {1}", DateTime.Now, s.Position);
                //Find the closest previous date in the stream
                DateTime nextDate = FindDateLine(s, f, out nResult);
                Logger.LogDebug("binsearch: {0}: Stream positioned at date line at offset {1}", DateTime.Now, s.Position);

                // FindDateLine returns DateTime.MaxValue only when no line parsed to a date before
                // the end of the stream.
                if (!bFindFromPosition &&
                    nextDate == DateTime.MaxValue)
                {
                    //This search has no date lines to the end of the stream! 
                    //So the top of our binary search must be the final position we keep, which is also the top of the search range provided by the caller.
                    return nHigh;
                }

                // In this mode the range bound becomes the start of the line after the date line,
                // not the date line itself.
                if (bFindFromPosition)
                {
                    //Skip to the beginning of the next line where our parse will begin.
                    FindNextLineStart(s, nResult);
                    nResult = s.Position;
                }

                //If we have a hit, our hit becomated the top of our new range, so we can refine if we find a better hit.
                //Else, our miss becomes the bottom of our new search range.
                bool bSuccessing = bFindFromPosition ?
                    nextDate >= date :
                    nextDate > date;
                if (bSuccessing)
                {
                    // A hit moves the upper bound down to the hit, so nHigh always holds the best
                    // hit found so far.
                    nHigh = nResult;
                }
                else
                {
                    // A miss raises the lower bound. The loop ends only when both bounds meet.
                    nLow = nResult;
                }
            } while (nLow != nHigh);

            //Return the top hit of our search, which is the first line in the stream 
            //with a date that we care about; OR the beginning of the search range provided by the caller, 
            //which is the bottom of our search where all dates are a miss.
            //Bear in mind as teeny convenience, we return a start of stream if our stream wrapper is completely blank
            return nHigh;
        }

        //This method positions the stream at the beginning of the line closest to the provided position. Function assumes stream has no dates in preceding lines.
        public static long FindLineStart(Stream s, long nPos)
        {
            // nPos may equal s.Length, which puts the position at the end of the stream. The
            // message states the upper bound as Length - 1.
            if (nPos < 0 || nPos > s.Length)
            {
                String sFormattedMessage = string.Format("FindLineStart: Position {0} is not in range 0 and {1}", nPos, (s.Length - 1));
                Logger.LogDebug(sFormattedMessage);
                throw new ArgumentOutOfRangeException(sFormattedMessage);
            }
            s.Seek(nPos, SeekOrigin.Begin);

            int b;
            bool isPosInitial = true;

            // Walks backwards one byte per iteration by reading a byte and stepping back two. The
            // first byte read is never treated as a line break, so a position on a CR or LF still
            // moves back to the line before it.
            while ((b = s.ReadByte()) != -1)
            {
                // \r is CR (Carriage Return)	U+000D
                // \n is LF (Line Feed)	        U+000A
                if ((b == '\r' || b == '\n') && !isPosInitial)
                    break;

                // Walk previous 2 chars from hit, directly preceding the end of last line, and quit at start of stream
                // We need -2 because FindNearestLine always reads ahead one past the hit. There is a chasm between
                // binary ranges that's not searched; every match would otherwise return 1 character short.

                isPosInitial = false;

                long nAttemptedPreviousPos = s.Position - 2;
                // Reaching offset 0 ends the walk there, because the first line has no break
                // before it.
                if (nAttemptedPreviousPos >= 0)
                    s.Position = nAttemptedPreviousPos;
                else
                {
                    s.Position = 0;
                    break;
                }
            }

            // Returns the offset of the break byte that ended the walk when one was found, or 0.
            // It is not the first byte of the line.
            return s.Position;
        }

        //This method positions the stream at the beginning of the line following the line closest to the provided position. Function incurs an O(n) penalty.
        public static void FindNextLineStart(Stream s, long nPos)
        {
            // For nPos 0 or below there is no scan, because 0 is already treated as a line start.
            // A negative nPos reaches Seek unchanged.
            if (nPos > 0)
            {
                s.Seek(nPos, SeekOrigin.Begin);

                int b;
                // Stops just after the first CR or LF. For a CRLF pair the LF is left unread.
                while ((b = s.ReadByte()) != -1)
                {
                    // \r is CR (Carriage Return)	U+000D
                    // \n is LF (Line Feed)	        U+000A
                    if (b == '\r' || b == '\n')
                    {
                        break;
                    }
                }
            }
            else
            {
                s.Seek(nPos, SeekOrigin.Begin);
            }
        }

        //This method finds the closest date
        private static DateTime FindDateLine(Stream s,
            ParseDateFunc f,
            out long nTargetLine)
        {
            // MaxValue is the marker for "no date found". The parse delegate signals it has a
            // result by setting readyForNext to false.
            DateTime result = DateTime.MaxValue;
            bool readyForNext = true;
            nTargetLine = s.Position;

            foreach (var line in ReadLines(s))
            {
                // Only the last value the delegate returned is kept. Lines read before it count
                // only through readyForNext.
                result = f(line, out readyForNext);

                if (!readyForNext)
                {
                    break;
                }
            }

            if (result == DateTime.MaxValue)
            {
                // With no date found, the target becomes the position reached after reading every
                // remaining line, normally the end of the stream.
                nTargetLine = s.Position;
            }
            return result;
        }


        private static IEnumerable<string> ReadLines(Stream s)
        {
            // Requires a seekable stream, because Position and Length are read on every line.
            while (s.Position < s.Length)
            {
                yield return ReadLineFromStream(s);
            }
        }

        /// <summary>
        /// Reads one line byte by byte, treating each byte as one char, so multi-byte encodings
        /// come back split. The stream must be seekable, because the peek below steps back one
        /// byte.
        /// </summary>
        public static string ReadLineFromStream(Stream inputStream)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            int ch;
            while ((ch = inputStream.ReadByte()) != -1)
            {
                if (ch == '\r' || ch == '\n')
                {
                    break;
                }
                sb.Append((char)ch);
            }

            // Peek ahead for repeat \n or \r:
            // The previous loop "eats" the last hit for \n or \r
            ch = inputStream.ReadByte();
            // Any run of CR and LF bytes after the line counts as one break, so blank lines are
            // skipped and never returned.
            if (ch != -1 && ch != '\r' && ch != '\n')
            {
                inputStream.Position--;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies from the current position of src to its end. The position of src is left at the
        /// end.
        /// </summary>
        public static void CopyStreamToEnd(this Stream src, Stream dest)
        {
            byte[] buffer = new byte[2 * 1024 * 1024]; // 2MB buffer allows for the typical file to be transfered in 2 loops
            int chunkSize = buffer.Length;
            int bytesRead = 0;
            while ((bytesRead = src.Read(buffer, 0, chunkSize)) > 0)
                dest.Write(buffer, 0, bytesRead);
        }

        public static void CopyTo(this Stream src, Stream dest)
        {
            CopyTo(src, dest, 0, src.Length);
        }

        /// <summary>
        /// Copies the bytes from startPos up to endPos and then restores the original position of
        /// src. Example: startPos 100 and endPos 300 copy 200 bytes.
        /// </summary>
        public static void CopyTo(this Stream src, Stream dest, long startPos, long endPos)
        {
            long currentPosition = src.Position;

            src.Seek(startPos, SeekOrigin.Begin);

            byte[] buffer = new byte[2 * 1024 * 1024]; // 2MB buffer allows for the typical file to be transfered in 2 loops
            long spaceNeeded = endPos - startPos;
            int chunkSize = (int)Math.Min(buffer.Length, spaceNeeded);
            int bytesRead = 0;
            // When spaceNeeded reaches 0, chunkSize becomes 0 and Read returns 0, which ends the
            // loop.
            while ((bytesRead = src.Read(buffer, 0, chunkSize)) > 0)
            {
                dest.Write(buffer, 0, bytesRead);
                spaceNeeded = spaceNeeded - bytesRead;
                chunkSize = (int)Math.Min(buffer.Length, spaceNeeded);
            }

            src.Position = currentPosition;
        }

        public static int GetBuildId(Type t)
        {
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(t.Assembly.Location);
            int buildId = versionInfo.FileBuildPart;
            return buildId;
        }

        public static void DeleteExpiredCaptures(string parentFolder, string mask, int numDaysToKeep)
        {
            if (numDaysToKeep > 0)
            {
                // Example: numDaysToKeep 7 sets the cutoff 7 days before now. Zero or a negative
                // value skips cleanup entirely.
                DateTime expirationDate = DateTime.Now.AddDays(-1 * Math.Max(0, numDaysToKeep));

                Logger.LogDomInfo("Cleaning snapshot files created before {0}", expirationDate);

                foreach (var file in System.IO.Directory.GetFiles(parentFolder, mask))
                {
                    FileInfo fi = new FileInfo(file);

                    // A file is deleted only if both its creation time and its last write time are
                    // before the cutoff.
                    if (fi.CreationTime < expirationDate 
                        &&
                        fi.LastWriteTime < expirationDate)
                    {
                        // A file that fails to delete is logged and skipped, so the remaining
                        // files are still processed.
                        try
                        {
                            System.IO.File.Delete(file);
                            Logger.LogDomInfo("   Deleted file {0}", file);
                        }
                        catch (Exception e)
                        {
                            Logger.LogDomInfo("      Warning: Could not delete file {0}. {1}", file, e.Message);
                        }
                    }
                }
            }
        }

        public static void DeleteExpiredFolders(string parentFolder, string mask, int numDaysToKeep)
        {
            if (numDaysToKeep>0)
            {
                DateTime expirationDate = DateTime.Now.AddDays(-1 * Math.Max(0, numDaysToKeep));

                Logger.LogDomInfo("Cleaning snapshot folders created before {0}", expirationDate);

                foreach (var folder in System.IO.Directory.GetDirectories(parentFolder, mask))
                {
                    // FileInfo also reads timestamps for a directory path, so the same age test as
                    // for files applies.
                    FileInfo fi = new FileInfo(folder);

                    if (fi.CreationTime < expirationDate
                        &&
                        fi.LastWriteTime < expirationDate)
                    {
                        try
                        {
                            // Deletes recursively, including everything inside the folder.
                            System.IO.Directory.Delete(folder,true);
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
}
