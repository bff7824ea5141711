/*
 * Pulls a restore's client, target and megabyte figure out of the raw text of a session's messages
 * by finding fixed marker phrases and slicing the text around them. Client and target come from
 * the first source that matches: the "STARTING Disk Agent for " line, else the "Restore of object
 * " line, else a regex. Results go into the caller's ref strings, which keep their incoming values
 * when nothing matches.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace DataProtector.ServerCommandPlugin.Services
{
    internal class DataProtectorService
    {
        public void GetRestoreJobParamsFromSessionMessages(
            string sessionMessagesData,
            ref string messageClient,
            ref string messageTarget,
            ref string messageBytes)
        {

            int pos = 0;
            int posEnd = 0;
            // IndexOf gives -1 when the marker is absent, so pos becomes 23 and the test below
            // fails.
            pos = sessionMessagesData.IndexOf("STARTING Disk Agent for ") + 24;

            if (pos > 24)
            {
                posEnd = sessionMessagesData.IndexOf(System.Environment.NewLine, pos);
                var PosDots = sessionMessagesData.IndexOf(':', pos);
                // Client is the text up to the first colon after the marker, and target is the
                // rest of that line; "host1:/data" followed by a newline gives "host1" and
                // "/data".
                messageClient = sessionMessagesData.Substring(pos, PosDots - pos);
                messageTarget = sessionMessagesData.Substring(PosDots + 1, posEnd - PosDots - 1);
            }
            else
            {
                pos = sessionMessagesData.IndexOf("Restore of object ") + 18;

                if (pos > 18)
                {
                    posEnd = sessionMessagesData.IndexOf(System.Environment.NewLine, pos);
                    var PosDots = sessionMessagesData.IndexOf(':', pos);
                    messageClient = sessionMessagesData.Substring(pos, PosDots - pos);
                    messageTarget = sessionMessagesData.Substring(PosDots + 1, posEnd - PosDots - 1);
                }
            }

            if (string.IsNullOrEmpty(messageClient))
            {
                // Tried only when neither marker line set a client; the pattern needs a space
                // after the target.
                var regex = "Starting OB2BAR Restore: (?<client>.+):(?<target>.+) ";
                if (RegExUtility.GetNamedGroup(sessionMessagesData, regex, out IDictionary<string, string> values, out uint count))
                {
                    if (values.ContainsKey("client"))
                    {
                        messageClient = values["client"];
                    }
                    if (values.ContainsKey("target"))
                    {
                        messageTarget = values["target"];
                    }
                }
            }

            pos = sessionMessagesData.IndexOf("Mbytes Total");
            // The figure is the 8 characters starting 30 past the phrase, so pos + 38 must not
            // pass the end of the text.
            if (pos >= 0 && pos + 38 <= sessionMessagesData.Length)
            {
                messageBytes = sessionMessagesData.Substring(pos + 30, 8);
            }
        }
    }
}
