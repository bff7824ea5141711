using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker
{
    /// <summary>
    /// Static helpers that combine field values from two reports of the same client, keeping one
    /// value and logging any mismatch as a debug line.
    /// </summary>
    public class NsrMerge
    {
        #region MERGE METHODS

        /// <summary>
        /// Merges two specified object value into one according to largest parameter
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns><seealso cref="val2"/> if <seealso cref="val1"/> is <code>null</code>. <seealso cref="val1"/> if <seealso cref="val2"/> is <code>null</code>. if <paramref name="largest"/> is true then largest of the two otherwise the smallest</returns>
        public static T MergeField<T>(T val1, T val2, string scope, string fieldName, bool largest = true) where T : IComparable
        {
            // if either is null return the not null, else if they sorted the same return either, else return largest
            T result = val1 == null ? val2 : (val2 == null ? val1 : val1.CompareTo(val2) == 0 ? val1 : (largest ? val1.CompareTo(val2) > 0 ? val1 : val2 : val1.CompareTo(val2) < 0 ? val1 : val2));
            // A mismatch is logged only when both values are present and differ; a null on one
            // side is silently filled from the other.
            if (val1 != null && val2 != null && val1.CompareTo(val2) != 0)
            {
                TimeLogger.LogDebug("NetWorker: (merge) {3} session field '{0}' didn't match: {1} and {2}", fieldName, val1, val2, scope);
            }
            return result;
        }

        /// <summary>
        /// Merges two specified object value into one according to largest parameter
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns><seealso cref="val2"/> if <seealso cref="val1"/> is <code>null</code>. <seealso cref="val1"/> if <seealso cref="val2"/> is <code>null</code>. if <paramref name="largest"/> is true then largest of the two otherwise the smallest</returns>
        public static T? MergeNullableField<T>(T? val1, T? val2, string scope, string fieldName, bool largest = true) where T : struct, IComparable
        {
            // if either is null return the not null, else if they sorted the same return either, else return largest
            T? result = (val1 == null) ? val2 : (val2 == null ? val1 : val1.Value.CompareTo(val2.Value) == 0 ? val1 : (largest ? val1.Value.CompareTo(val2.Value) > 0 ? val1 : val2 : val1.Value.CompareTo(val2.Value) < 0 ? val1 : val2));
            // Same rule as MergeField for nullable structs; for example 5 and 9 give 9 by default,
            // or 5 when largest is false.
            if (val1 != null && val2 != null && val1.Value.CompareTo(val2.Value) != 0)
            {
                TimeLogger.LogDebug("NetWorker: (merge) {3} session field '{0}' didn't match: {1} and {2}", fieldName, val1.Value, val2.Value, scope);
            }
            return result;
        }

        /// <summary>
        /// Merges two dictionaries of messages based on source string and datetime list. Destination one is being overriden
        /// </summary>
        /// <param name="destMessages"></param>
        /// <param name="srcMessages"></param>
        public static void MergeMessages(Dictionary<string, HashSet<DateTime>> destMessages, Dictionary<string, HashSet<DateTime>> srcMessages, string scope)
        {
            // The merged count is discarded; this call only logs when the two dictionaries hold a
            // different number of sources.
            MergeField(destMessages.Count, srcMessages.Count, scope, "Messages.Count");

            foreach (string source in srcMessages.Keys)
            {
                HashSet<DateTime> srcDates = srcMessages[source];
                if (!destMessages.ContainsKey(source))
                {
                    TimeLogger.LogDebug("NetWorker: (merge) merging all messages '{0}'. Dates: {1}", source, string.Join(";", srcDates.Select(date => date.ToString()).ToArray()));
                    // The source's date set is shared by reference, so later changes to either
                    // dictionary's set are visible in both.
                    destMessages[source] = srcMessages[source];
                }
                else
                {
                    HashSet<DateTime> destDates = destMessages[source];
                    MergeField(destDates.Count, srcDates.Count, scope, "Messages['" + source + "'].Count");
                    // Both date lists are dumped so the differing timestamps can be compared in
                    // the debug log.
                    if (destDates.Count != srcDates.Count)
                    {
                        TimeLogger.LogDebug("NetWorker: (merge) '{0}' dest dates: {1}", source, string.Join(";", destDates.Select(date => date.ToString()).ToArray()));
                        TimeLogger.LogDebug("NetWorker: (merge) '{0}' src dates: {1}", source, string.Join(";", srcDates.Select(date => date.ToString()).ToArray()));
                    }
                    foreach (DateTime date in srcDates)
                    {
                        // HashSet.Add would already skip duplicates; the check keeps the log
                        // limited to dates that are really new.
                        if (!destDates.Contains(date))
                        {
                            TimeLogger.LogDebug("NetWorker: (merge) merging message {0} {1}", date, source);
                            destDates.Add(date);
                        }
                    }
                }
            }
        }

        #endregion // MERGE METHODS
    }
}
