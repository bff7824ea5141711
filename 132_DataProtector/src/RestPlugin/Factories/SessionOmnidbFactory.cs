/*
 * Parses lines of key: value text into SessionOmnidb records, one per object block. An Object name
 * line closes the record in progress and opens a new one, and the Started, Finished and Object
 * size lines that follow fill it in. The last open record is added after the loop. Lines that
 * FirstSplit returns null for are ignored, and so are keys not listed here.
 */
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class SessionOmnidbFactory
    {
        public List<SessionOmnidb> FactoryList(List<string> lines, TimeZoneInfo timeZoneInfo)
        {
            var returnValue = new List<SessionOmnidb>();
            if (lines == null || lines.Count == 0)
            {
                return returnValue;
            }

            // The record currently being filled; null until the first Object name line.
            SessionOmnidb sessionOmnidb = null;
            var sessionsOmnidb = new List<SessionOmnidb>();

            for (int i = 0; i < lines.Count; i++)
            {
                var lineSplited = StringUtils.FirstSplit(lines[i], ':');

                if (lineSplited == null)
                {
                    continue;
                }

                var key = lineSplited.Item1;
                var value = lineSplited.Item2;

                if (key.CompareTo("Object name") == 0)
                {
                    if (sessionOmnidb != null)
                    {
                        sessionsOmnidb.Add(sessionOmnidb);
                    }

                    sessionOmnidb = new SessionOmnidb();

                    // For a value of host1:/data full, ClientName becomes host1 and ObjectName
                    // becomes /data, the text up to the next space. With no space after that
                    // colon, ObjectName stays unset.
                    var indexOf1 = value.IndexOf(':');
                    sessionOmnidb.ClientName = value.Substring(0, indexOf1);
                    var indexOf2 = value.IndexOf(' ', indexOf1 + 1);

                    if (indexOf2 > 0)
                    {
                        sessionOmnidb.ObjectName = value.Substring(indexOf1 + 1, indexOf2 - (indexOf1 + 1));
                    }
                }
                else if (key.CompareTo("Started") == 0)
                {
                    // Start and finish times are kept as raw text; nothing is parsed at this
                    // point.
                    sessionOmnidb.StartedAt = value;
                }
                else if (key.CompareTo("Finished") == 0)
                {
                    sessionOmnidb.Finished = value;
                }
                else if (key.CompareTo("Object size") == 0)
                {
                    // Sizes are read as whole kilobytes: 2048 KB gives 2048 * 1024 = 2097152
                    // bytes.
                    sessionOmnidb.ObjectSizeBytes = long.Parse(value.Replace(" KB", "").Trim()) * 1024;
                }
            }

            if (sessionOmnidb != null)
            {
                sessionsOmnidb.Add(sessionOmnidb);
            }

            return sessionsOmnidb;
        }
    }
}
