/*
 * Splits a one-line transfer message into its fields by reading it from the end backwards, each
 * parser moving a shared index left past what it took. The order it reads is: a trailing "(info)",
 * an operation word, "destfiler:destpath", then "srcfiler:srcpath"; the volume is then taken from
 * the destination path. Example: "fa:/vol/v1/q fb:/vol/v2/q update (done)" gives Info "done",
 * Operation "update", DestPath "/vol/v2/q", DestFiler "fb", SrcPath "/vol/v1/q", SrcFiler "fa",
 * Volume "v2".
 */
using System;
using Selrifen.ManagedAPI;
using Selrifen.Capture;

namespace NetApp
{
    class DstMessage
    {
        public string SrcFiler { get; set; }
        public string SrcPath { get; set; }
        public string DestFiler { get; set; }
        public string DestPath { get; set; }
        public string Volume { get; set; }
        public string Operation { get; set; }
        public string Info { get; set; }

        public DstMessage(string rawmsg)
        {
            rawmsg = (rawmsg ?? "").Trim();
            // Null or blank input returns here, leaving every property null, unlike
            // ClusteredErrorMessage whose properties start empty.
            if (string.IsNullOrEmpty(rawmsg))
            {
                return;
            }

            var currentIndex = rawmsg.Length - 1;
            Info = ParseInfo(rawmsg, ref currentIndex);
            Operation = ParseSingleWord(rawmsg, ref currentIndex);
            DestPath = ParsePath(rawmsg, ref currentIndex);
            DestFiler = ParseSingleWord(rawmsg, ref currentIndex);
            SrcPath = ParsePath(rawmsg, ref currentIndex);
            SrcFiler = ParseSingleWord(rawmsg, ref currentIndex);
            Volume = GetVolume(DestPath);
        }

        string ParseInfo(string rawmsg, ref int curIndex)
        {
            var info = "";
            if (curIndex < 0) return info;
            // Info is read only when the message ends with ')'; otherwise it stays empty and the
            // index is left for the operation word.
            if (rawmsg[curIndex] != ')') return info;

            var curIndex2 = curIndex - 1;
            while (curIndex2 > 0)
            {
                // The opening bracket must follow a space, so a '(' inside the info text does not
                // end the search.
                if (rawmsg[curIndex2] == '(' && rawmsg[curIndex2 - 1] == ' ') break;
                curIndex2--;
            }

            info = rawmsg.Substring(curIndex2 + 1, curIndex - curIndex2 - 1).Trim();
            // Leaves the index on the space before '(' so the next word parser skips it.
            curIndex = curIndex2 - 1;
            return info;
        }

        string ParseSingleWord(string rawmsg, ref int curIndex)
        {
            var word = "";
            while (curIndex >= 0)
            {
                if (rawmsg[curIndex] != ' ') break;
                curIndex--;
            }

            // Once the index passes the start, this and every later parser returns an empty
            // string.
            if (curIndex < 0) return word;
            var curIndex2 = curIndex;

            while (curIndex2 >= 0)
            {
                if (rawmsg[curIndex2] == ' ') break;
                curIndex2--;
            }

            word = rawmsg.Substring(curIndex2 + 1, curIndex - curIndex2).Trim();
            // Index ends one before the separating space, on the last character of the preceding
            // token.
            curIndex = curIndex2 - 1;
            return word;
        }

        string ParsePath(string rawmsg, ref int curIndex)
        {
            var path = "";
            while (curIndex >= 0)
            {
                if (rawmsg[curIndex] != ' ') break;
                curIndex--;
            }

            if (curIndex < 0) return path;
            var curIndex2 = curIndex;

            while (curIndex2 >= 0)
            {
                if (rawmsg[curIndex2] == ':') break;
                curIndex2--;
            }

            // Moves to the leftmost colon in the token, so in "fb:x:y" the path is "x:y" and "fb"
            // is left for the filer parser.
            for (int i = curIndex2 - 1; i >= 0; i--)
            {
                if (rawmsg[i] == ' ') break;
                if (rawmsg[i] == ':') curIndex2 = i;
            }

            path = rawmsg.Substring(curIndex2 + 1, curIndex - curIndex2 + 1).Trim();
            // Index stops just before the colon, so the following ParseSingleWord reads the filer
            // name.
            curIndex = curIndex2 - 1;
            return path;
        }

        string GetVolume(string destpath)
        {
            var subs = destpath.Trim('/').Split('/');
            // With "/vol/v2/q" the segments are vol, v2, q and v2 is returned; a single-segment
            // path is returned whole without slashes.
            if (subs.Length >= 2) return subs[1];
            return destpath.Trim('/');
        }
    }
}
