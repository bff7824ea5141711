/*
 * Splits a sequence of lines into records, each started by a line that IsNewInfo accepts, and
 * passes every "name: value" field to ProcessField on the current record. A field ends at a line
 * ending in ';', continues after a trailing backslash, or otherwise runs on over following lines
 * until a ';' appears; listed quoted fields are collected until the closing quote, and listed
 * single-line fields end on their own line. DumpInfo is a lazy iterator that yields each record
 * when the next header or the end of input is reached, only if IsValidInfo accepts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
    public class NsrAdminParser<TResultInfo>
        where TResultInfo : class, new()
    {
        // *** a multiline generic parser...

        enum lineTypes
        {
            /// <summary>
            /// Parser state carried between lines: newField expects a header or a new field,
            /// continuation follows a trailing backslash, multiline follows a value with no
            /// terminator, quotedMultiLine waits for a closing quote.
            /// </summary>
            newField,
            continuation,
            multiline,
            quotedMultiLine
        }

        public string LogPrefix { get; set; }

        public Func<string, bool> IsNewInfo { get; set; }
        public Action<TResultInfo> InitializeInfo { get; set; }
        public Func<TResultInfo, bool> IsValidInfo { get; set; }
        public Action<TResultInfo, string, string> ProcessField { get; set; }

        public List<string> SingleLineFieldNames { get; set; }
        public List<string> QuotedMultiLineFieldNames { get; set; }

        public NsrAdminParser()
        {
            LogPrefix = null;
            // By default a record starts at any line containing "type: NSR" in any letter case,
            // and any non-null record counts as valid.
            IsNewInfo = line => (line.IndexOf("type: NSR", StringComparison.OrdinalIgnoreCase) >= 0);
            IsValidInfo = result => (result != null);
            // ProcessField has no default and is invoked for every completed field, so it must be
            // set before DumpInfo reaches one.
            ProcessField = null;
            SingleLineFieldNames = new List<string>();
            QuotedMultiLineFieldNames = new List<string>();
        }

        public IEnumerable<TResultInfo> DumpInfo(IEnumerable<string> inputLines)
        {
            TResultInfo resultInfo = null;
            lineTypes lineType = lineTypes.newField;
            int idxColon = 0;
            long lineNumber = 0;
            string fieldName = null;
            string fieldValue = null;
            var quotedFieldValue = new QuotedStringBuilder();

            if (LogPrefix != null)
            {
                TimeLogger.LogDebug("-------------------------------------------------------------------------------------------- {0}", string.Format("Parsing {0} data begin", LogPrefix));
            }

            // Field names are lowercased when read, so both lists are lowercased here for Contains
            // to match; the properties are replaced with the lowercased copies.
            SingleLineFieldNames = SingleLineFieldNames.Select(name => name.ToLowerInvariant()).ToList();
            QuotedMultiLineFieldNames = QuotedMultiLineFieldNames.Select(name => name.ToLowerInvariant()).ToList();

            foreach (string line in inputLines)
            {
                lineNumber++;

                if (LogPrefix != null)
                {
                    TimeLogger.LogDebug("{0}.{1}: {2}", LogPrefix, lineNumber, line);
                }

                switch (lineType)
                {
                    case lineTypes.newField:
                        // Headers are recognised only in newField state; while a field is still
                        // open, a header line is appended to its value.
                        if (IsNewInfo(line))
                        {
                            if (IsValidInfo(resultInfo))
                            {
                                // The previous record is handed out before a new one replaces it,
                                // so later fields go to the new record.
                                yield return resultInfo;
                                if (LogPrefix != null)
                                {
                                    TimeLogger.LogDebug("{0}   New client detected, exported previous client.", LogPrefix);
                                }
                            }
                            else if (LogPrefix != null)
                            {
                                TimeLogger.LogDebug("{0}   New client detected.", LogPrefix);
                            }

                            resultInfo = new TResultInfo();

                            if (InitializeInfo != null)
                            {
                                InitializeInfo(resultInfo);
                            }
                        }
                        else if (resultInfo != null)
                        {
                            // Lines before the first header are ignored, as is a line with no
                            // colon or one starting with a colon; idxColon is kept for aligning
                            // later multiline lines.
                            idxColon = line.IndexOf(':');
                            if (idxColon > 0)
                            {
                                fieldName = line.Substring(0, idxColon).Trim().ToLowerInvariant();
                                fieldValue = line.Substring(idxColon + 1).TrimStart();
                                if (fieldValue.StartsWith("\"") && QuotedMultiLineFieldNames.Contains(fieldName))
                                {
                                    // This is a known multiline field, process it accordingly
                                    quotedFieldValue.Clear();
                                    // Fed the text after the opening quote; a null return means
                                    // the closing quote has not been seen, so later whole lines
                                    // are fed in quotedMultiLine state.
                                    fieldValue = quotedFieldValue.Append(fieldValue.AfterFirst("\""));
                                    if (fieldValue == null)
                                    {
                                        lineType = lineTypes.quotedMultiLine;
                                    }
                                    else
                                    {
                                        // End of quoted string was found.
                                        // We already checked that the first letter of the value was a quote " so we do not have to remove it.
                                        // AppendQuotedWord returns the remaining string after the first quote when the quote is found. 
                                        // Otherwise we wouldn't have this condition
                                        lineType = lineTypes.newField;
                                        if (LogPrefix != null)
                                        {
                                            TimeLogger.LogDebug("{0}.field[{1}] = <<quoted-string>>", LogPrefix, fieldName);
                                        }
                                        ProcessField(resultInfo, fieldName, quotedFieldValue.ToString());
                                        fieldValue = null;
                                        fieldName = null;
                                    }
                                }
                                else
                                {
                                    // This is not a known quoted multiline field, so we need to check for semicolon termination.
                                    fieldValue = fieldValue.TrimEnd();
                                    // A listed single-line field gets a ';' so the check after the
                                    // switch ends it on this line. Example: "name: host1" becomes
                                    // "host1;" and is passed on as "host1".
                                    if (!fieldValue.EndsWith(";") && SingleLineFieldNames.Contains(fieldName))
                                    {
                                        // We are intending to process this field now, append a semicolon.
                                        fieldValue += ";";
                                    }
                                }
                            }
                        }
                        break;
                    case lineTypes.continuation:
                        // Appended with no separator, since the trailing backslash was already
                        // removed.
                        fieldValue += line.TrimEnd();

                        break;
                    case lineTypes.multiline:
                        // If everything before the field's colon column is blank, the text after
                        // that column is appended, so indentation past it stays as the separator;
                        // otherwise the line joins with a space. Example: colon at index 7, value
                        // "abc", next line nine spaces then "def;" appends " def;" and ends as
                        // "abc def".
                        if (idxColon < line.Length && string.IsNullOrWhiteSpace(line.Substring(0, idxColon)))
                        {
                            fieldValue += line.Substring(idxColon + 1).TrimEnd();
                        }
                        else
                        {
                            fieldValue = fieldValue + " " + line.TrimEnd();
                        }
                        break;
                    case lineTypes.quotedMultiLine:
                        // While the quote is open the builder returns null, so fieldValue stays
                        // null and the block after the switch does nothing.
                        fieldValue = quotedFieldValue.Append(line);
                        if (fieldValue != null)
                        {
                            // End of quoted string was found
                            lineType = lineTypes.newField;
                            if (LogPrefix != null)
                            {
                                TimeLogger.LogDebug("{0}.field[{1}] = <<quoted-string>>", LogPrefix, fieldName);
                            }
                            ProcessField(resultInfo, fieldName, quotedFieldValue.ToString());
                            fieldValue = null;
                            fieldName = null;
                        }
                        break;
                }

                // Runs after every line: a value ending in ';' goes to ProcessField with all
                // trailing semicolons removed, one ending in a backslash continues with
                // backslashes stripped, and anything else runs on as multiline.
                if (fieldValue != null)
                {
                    if (fieldValue.EndsWith(";"))
                    {
                        lineType = lineTypes.newField;
                        fieldValue = fieldValue.TrimEnd(';');
                        if (LogPrefix != null)
                        {
                            TimeLogger.LogDebug("{0}.field[{1}] = '{2}'", LogPrefix, fieldName, fieldValue);
                        }
                        ProcessField(resultInfo, fieldName, fieldValue);
                        fieldValue = null;
                        fieldName = null;
                    }
                    else if (fieldValue.EndsWith(@"\"))
                    {
                        // Line continuation.
                        lineType = lineTypes.continuation;
                        fieldValue = fieldValue.TrimEnd('\\');
                    }
                    else
                    {
                        lineType = lineTypes.multiline;
                    }
                }
            }

            // The last record is yielded at end of input if valid; a field still open at that
            // point is never passed to ProcessField.
            if (IsValidInfo(resultInfo))
            {
                yield return resultInfo;
            }

            if (LogPrefix != null)
            {
                TimeLogger.LogDebug("-------------------------------------------------------------------------------------------- {0}", string.Format("Parsing {0} data end", LogPrefix));
            }
        }
    }
}
