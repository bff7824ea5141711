/*
 * Holds one client's state inside a parent save group while log data is read: trimmed messages
 * with the date and position of the first one, and save sets keyed first by save set name and then
 * by clone id. Save sets are found or created through ObtainSaveSet and GetSaveSet, or added
 * directly. Complete marks the client finished and adds a placeholder save set named "unknown"
 * when none exist. Merge folds another client's data into this one, combining name, status, save
 * sets and messages, and drops a placeholder on either side before combining.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Networker
{
    public class NsrClient
    {
        private const string _unknownTargetName = "unknown";
        /// <summary>
        /// Dictionary key for save sets whose CloneID is null, so a set without a clone id and sets
        /// with real ids can sit under the same name.
        /// </summary>
        private const long const_NullCloneId = -1;
        // Constructors
        public NsrClient(NSRSaveGroup parentSaveGroup)
        {
            Parent = parentSaveGroup;
            LineNumber = null;
            IsCompleted = false;
            _saveSets = new Dictionary<string, Dictionary<long, NSRSaveSet>>();
            // SaveSets is built once over _saveSets and typed read-only, but the inner clone
            // dictionaries keep their mutable type.
            SaveSets = new global::Common.ReadOnlyDictionaryWrapper<string, Dictionary<long, NSRSaveSet>>(_saveSets);
            _messages = new List<string>();
        }

        public NSRSaveGroup Parent { get; private set; }

        public string Name { get; set; }

        private string _status;
        /// <summary>
        /// Stored trimmed and lowercased, so " Failed " is kept as "failed"; null stays null.
        /// </summary>
        public string Status { get { return _status; } set { _status = value == null ? null : value.Trim().ToLower(); } }

        public DateTime? MessageDate { get; private set; }

        public long? LineNumber { get; private set; }

        public long? CharPosition { get; private set; }

        public bool IsCompleted { get; private set; }

        private Dictionary<string, Dictionary<long, NSRSaveSet>> _saveSets;
        public IReadOnlyDictionary<string, Dictionary<long, NSRSaveSet>> SaveSets { get; }

        private List<string> _messages;

        /// <summary>
        /// Messages read for this client.
        /// </summary>
        public IEnumerable<string> Messages { get { return _messages; } }

        public void AddSaveSet(NSRSaveSet newSaveSet)
        {
            Dictionary<long, NSRSaveSet> cloneSet = null;
            if (!_saveSets.TryGetValue(newSaveSet.SaveSetName, out cloneSet))
            {
                cloneSet = new Dictionary<long, NSRSaveSet>();
                _saveSets.Add(newSaveSet.SaveSetName, cloneSet);
            }
            // Dictionary.Add throws ArgumentException when this name already has a set with the
            // same clone id, which TryAddSaveSet checks first; a null CloneID is stored under -1.
            cloneSet.Add(newSaveSet.CloneID ?? const_NullCloneId, newSaveSet);
        }

        /// <summary>
        /// Adds only when the name and clone pair is absent; otherwise returns false and keeps the
        /// existing set.
        /// </summary>
        public bool TryAddSaveSet(NSRSaveSet newSaveSet)
        {
            bool result = false;
            Dictionary<long, NSRSaveSet> cloneSet = null;
            if (!_saveSets.TryGetValue(newSaveSet.SaveSetName, out cloneSet))
            {
                result = true;
                AddSaveSet(newSaveSet);
            }
            else if (!cloneSet.ContainsKey(newSaveSet.CloneID ?? const_NullCloneId))
            {
                result = true;
                cloneSet.Add(newSaveSet.CloneID ?? const_NullCloneId, newSaveSet);
            }
            return result;
        }

        /// <summary>
        /// Builds the "unknown" placeholder from the parent group's fields, carrying this client's
        /// messages; the first message becomes its output, and line and character position fall
        /// back to the parent's when this client has none.
        /// </summary>
        private NSRSaveSet CreateUnknownSaveSet()
        {
            NSRSaveSet result = new NSRSaveSet
            {
                ServerName = Parent.ServerName,
                GroupName = Parent.GroupName,
                ActionStartTime = Parent.LastStartTime,
                ClientName = this.Name,
                SaveSetName = _unknownTargetName,
                Status = Parent.Status,
                SaveType = "save",
                Level = _unknownTargetName,
                Output = Messages.FirstOrDefault(),
                Source = Parent.Source
            };
            result.LineNumber = this.LineNumber ?? Parent.LineNumber;
            result.CharPosition = this.CharPosition ?? Parent.CharPosition;
            result.AddMessages(this.Messages);
            return result;
        }

        public void Complete()
        {
            // A completed client always has at least one save set, and Merge recognises this
            // placeholder by its name and discards it.
            if (_saveSets.Count == 0)
            {
                // Create a default save set.
                NSRSaveSet newSet = CreateUnknownSaveSet();
                AddSaveSet(newSet);
            }

            IsCompleted = true;
        }

        public void Merge(NsrClient otherClient)
        {
            Name = NsrMerge.MergeField(this.Name, otherClient.Name, "NsrClient", "Name");
            Status = MergeStatus(this.Status, otherClient.Status);

            Dictionary<long, NSRSaveSet> unknownCloneSet = null;
            NSRSaveSet existingDefaultSaveset = null;
            var otherSaveSets = otherClient._saveSets;
            // A completed other client whose only set is the placeholder contributes no save sets;
            // an empty dictionary is substituted so the other client itself is left unchanged.
            if (otherClient.IsCompleted && otherSaveSets.Count == 1 && otherSaveSets.TryGetValue(_unknownTargetName, out unknownCloneSet))
            {
                otherSaveSets = new Dictionary<string, Dictionary<long, NSRSaveSet>>();
            }
            if (this.IsCompleted && this._saveSets.Count == 1 && this._saveSets.TryGetValue(_unknownTargetName, out unknownCloneSet))
            {
                // There is a default save set that was created, but other Client has messages and we cannot map them.
                // Get rid of the default save set.
                _saveSets.Clear();
            }
            // Called only for the debug message MergeField logs when the counts differ; its result
            // is not used.
            NsrMerge.MergeField(this._saveSets.Count, otherSaveSets.Count, "NsrClient", "_saveSets.Count");
            foreach (var ourSaveSetPair in otherSaveSets)
            {
                Dictionary<long, NSRSaveSet> ourCloneSet = null;
                if (this._saveSets.TryGetValue(ourSaveSetPair.Key, out ourCloneSet))
                {
                    // SaveSet was found in both clients. Now let's try to match
                    // the CloneID on an individual basis.
                    foreach (var otherCloneSetPair in ourSaveSetPair.Value)
                    {
                        NSRSaveSet cloneSet = null;
                        // The same name and clone id in both clients merges the two save set
                        // objects; an unmatched clone is added to this client's dictionary.
                        if (ourCloneSet.TryGetValue(otherCloneSetPair.Key, out cloneSet))
                        {
                            // Found a matching clone id in this dictionary
                            cloneSet.Merge(otherCloneSetPair.Value);
                        }
                        else
                        {
                            TimeLogger.LogDebug("NetWorker.MergeClient: Client {0} SaveSet {1} clone {2} is not present in one of detected duplicates", Name, ourSaveSetPair.Key, otherCloneSetPair.Key);
                            ourCloneSet.Add(otherCloneSetPair.Key, otherCloneSetPair.Value);
                        }
                    }
                }
                else
                {
                    TimeLogger.LogDebug("NetWorker.MergeClient: Client {0} SaveSet {1} is not present in one of detected duplicates", Name, ourSaveSetPair.Key);
                    // The other client's inner dictionary object is inserted as is, so both
                    // clients then share it.
                    this._saveSets.Add(ourSaveSetPair.Key, ourSaveSetPair.Value);
                }
            }

            // Messages are concatenated without removing duplicates.
            _messages.AddRange(otherClient.Messages);
            // The earliest message date wins together with its line and character position; if
            // this client has no date, the other's values are taken even when they are null as
            // well.
            if (!this.MessageDate.HasValue ||
                (otherClient.MessageDate.HasValue && this.MessageDate.Value > otherClient.MessageDate.Value))
            {
                this.MessageDate = otherClient.MessageDate;
                this.LineNumber = otherClient.LineNumber;
                this.CharPosition = otherClient.CharPosition;
            }

            // Rebuilds the placeholder when both sides had only placeholders or nothing, so the
            // completed client keeps at least one set; the new placeholder carries the merged
            // messages.
            if (IsCompleted && _saveSets.Count == 0)
            {
                // Create a default save set.
                if (existingDefaultSaveset == null)
                {
                    existingDefaultSaveset = CreateUnknownSaveSet();
                }
                AddSaveSet(existingDefaultSaveset);
            }
        }

        /// <summary>
        /// Returns the non-blank side when one is blank; otherwise splits both on commas, trims,
        /// unions and sorts. Example: "succeeded" and "failed, succeeded" give "failed,succeeded".
        /// </summary>
        static string MergeStatus(string status1, string status2)
        {
            if (string.IsNullOrWhiteSpace(status1)) return status2;
            if (string.IsNullOrWhiteSpace(status2)) return status1;
            if (status1.CompareTo(status2) == 0) return status1;

            TimeLogger.LogDebug("NetWorker: (merge) {3} session field '{0}' didn't match: '{1}' and '{2}'", "NsrClient", status1, status2, "Status");
            IEnumerable<string> stat1 = status1.Split(',').Select(s => s.Trim());
            IEnumerable<string> stat2 = status2.Split(',').Select(s => s.Trim());
            var combinedStatus = stat1.Union(stat2)
                .GroupBy(s => s).Select(sg => sg.First()).OrderBy(s => s);
            return string.Join(",", combinedStatus);
        }

        /// <summary>
        /// Get-or-create lookup: the trimmed name's clone dictionary is created when missing, and a
        /// missing clone is created unless useDefaultIfNotFound is true and a clone-less set
        /// exists, which is then returned instead. A null target throws at Trim.
        /// </summary>
        public NSRSaveSet ObtainSaveSet(string target, long? cloneId = null, bool useDefaultIfNotFound = false)
        {
            Dictionary<long, NSRSaveSet> cloneSet = null;
            NSRSaveSet result = null;
            target = target.Trim();
            if (!_saveSets.TryGetValue(target, out cloneSet))
            {
                cloneSet = new Dictionary<long, NSRSaveSet>();
                _saveSets.Add(target, cloneSet);
            }

            if (!cloneSet.TryGetValue(cloneId ?? const_NullCloneId, out result))
            {
                if (!useDefaultIfNotFound || !cloneSet.TryGetValue(const_NullCloneId, out result))
                {
                    result = new NSRSaveSet { SaveSetName = target, CloneID = cloneId, Source = "" };
                    cloneSet.Add(cloneId ?? const_NullCloneId, result);
                    // A new set's type comes from its name: a name starting with "index:" is an
                    // index set, exactly "bootstrap" is a bootstrap set, anything else is a save.
                    if (result.SaveSetName.StartsWith("index:"))
                    {
                        result.SaveType = "index";
                    }
                    else if (result.SaveSetName == "bootstrap")
                    {
                        result.SaveType = "bootstrap";
                    }
                    else
                    {
                        result.SaveType = "save";
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup as ObtainSaveSet without creating anything; returns null when the name, the
        /// clone and, if allowed, the clone-less fallback are all missing.
        /// </summary>
        public NSRSaveSet GetSaveSet(string target, long? cloneId = null, bool useDefaultIfNotFound = false)
        {
            Dictionary<long, NSRSaveSet> cloneSet = null;
            NSRSaveSet result = null;
            target = target.Trim();
            if (_saveSets.TryGetValue(target, out cloneSet))
            {
                if (!cloneSet.TryGetValue(cloneId ?? const_NullCloneId, out result))
                {
                    if (useDefaultIfNotFound)
                    {
                        cloneSet.TryGetValue(const_NullCloneId, out result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a message to this client with its first occurence's timestamp and line number in log file.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="date"></param>
        /// <param name="lineNumber"></param>
        public void AddMessage(string msg, DateTime date, long lineNumber, long charPosition)
        {
            msg = msg.Trim();
            _messages.Add(msg);
            // Only the first message fixes the date and position; Merge can later replace them
            // with an earlier one.
            if (!this.MessageDate.HasValue)
            {
                this.MessageDate = date;
                this.LineNumber = lineNumber;
                this.CharPosition = charPosition;
            }
        }
    }
}
