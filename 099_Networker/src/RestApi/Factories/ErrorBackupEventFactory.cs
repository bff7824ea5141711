/*
 * Turns a failed backup job item into a single BackupEvent by choosing which kind of error it was.
 * Factory checks the job's exit code first, then its message: first against the sorted
 * NetworkerErrors table through FindErrorByText, then against the ErrorParser.Errors list. If
 * nothing matches, it falls back to an unknown-error event. The private Factory* builders differ
 * only in message text, error set and proprietary code.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Text.RegularExpressions;

namespace Networker.RestApi.Factories
{
    public class ErrorBackupEventFactory
    {
        private NetworkerError[] NetworkerErrors;

        /// <summary>
        /// Set after the first sort, so the table is sorted once and reused by every later lookup.
        /// </summary>
        private bool _init;

        private void _initIfNecessary()
        {
            if (_init)
            {
                return;
            }
            for (var i = 0; i < NetworkerErrors.Length; i++)
            {
                NetworkerErrors[i].ToLower();
            }
            // The sorted order decides priority, because FindErrorByText returns the first entry
            // that matches.
            Array.Sort(NetworkerErrors, new NetworkerErrorsComparer());
            _init = true;
        }

        /// <summary>
        /// For each entry in turn, it tries the regex, then the single fragment, then the fragment
        /// sequence, and returns the first entry that matches; it returns null when none match.
        /// </summary>
        public NetworkerError FindErrorByText(string text)
        {
            _initIfNecessary();

            Regex exp;
            var lowerText = text.ToLower();
            foreach (var error in NetworkerErrors)
            {
                if (error.RegexExpression != null)
                {
                    try
                    {
                        exp = new Regex(error.RegexExpression, RegexOptions.IgnoreCase);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    // The regex runs on the original text with IgnoreCase, while the fragment
                    // checks below use the lowercased copy.
                    if (exp.IsMatch(text))
                    {
                        return error;
                    }
                }
                if (error.ShouldContainsMessage != null && lowerText.Contains(error.ShouldContainsMessage))
                {
                    return error;
                }
                if (error.ShouldContainsMessages != null)
                {
                    var ok = true;
                    // The fragments must appear in list order. Each search starts where the
                    // previous fragment was found, so for "disk full on drive" the list
                    // ["disk","drive"] matches, but ["drive","disk"] does not.
                    var startFrom = 0;
                    for (var i = 0; i < error.ShouldContainsMessages.Length; i++)
                    {
                        var index = lowerText.IndexOf(error.ShouldContainsMessages[i], startFrom);
                        if (index < 0)
                        {
                            ok = false;
                            break;
                        }
                        startFrom = index;
                    }

                    if (ok)
                    {
                        return error;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for jobs that have not failed, so callers get an event only for failures.
        /// </summary>
        internal BackupEvent Factory(JobItem jobItem)
        {
            if (!jobItem.HasFailed())
            {
                return null;
            }
            var msg = jobItem.Message();

            // A nonzero exit code wins over any message text, so such jobs never reach the message
            // tables.
            if (jobItem.HasFailed() && jobItem.Job.ExitCode != 0)
            {
                return FactoryExitcodeError(jobItem);
            }

            if (string.IsNullOrEmpty(msg))
            {
                return FactoryUnknownError(jobItem, "Unknown error - " + jobItem.Message());
            }

            var networkerError = FindErrorByText(jobItem.Message());
            if (networkerError != null)
            {
                return FactoryNetworkerError(jobItem, msg, networkerError);
            }

            // Lowercased only after the NetworkerError path, which keeps the original casing in
            // its event.
            msg = msg.ToLower();
            var errors = ErrorParser.Errors;
            foreach (var error in errors)
            {
                // Builds the query from both parts; for example, "Cannot connect" and "to server"
                // give "cannot connect to server", which must occur as one contiguous substring.
                var query = string.IsNullOrEmpty(error.ErrorText2)
                    ? error.ErrorText1.ToLower() 
                    : error.ErrorText1.ToLower() + " " + error.ErrorText2.ToLower();
                if (msg.Contains(query))
                {
                    return FactoryError(jobItem, error);
                }
            }

            return FactoryUnknownError(jobItem, "Unknown error - " + jobItem.Message());
        }

        /// <summary>
        /// Uses the table's ErrorText1 as the event text rather than the job's own message.
        /// </summary>
        private BackupEvent FactoryError(JobItem jobItem, ErrorInfo error)
        {
            return new BackupEvent {
                JobKey = jobItem.Key(),
                MessageText = error.ErrorText1,
                EventDate = jobItem.StartTime().ToSelrifenDate(),
                ErrorCount = 1,
                ErrorSet = error.ErrorSet.GetHashCode(),
                ProprietaryErrorCode = error.ErrorCode
            };
        }

        private BackupEvent FactoryNetworkerError(JobItem jobItem, string msg, NetworkerError networkerError)
        {
            return new BackupEvent {
                JobKey = jobItem.Key(),
                MessageText = msg,
                EventDate = jobItem.StartTime().ToSelrifenDate(),
                ErrorCount = 1,
                ErrorSet = networkerError.ErrorSet.GetHashCode(),
                ProprietaryErrorCode = networkerError.ProprietaryErrorCode
            };
        }

        /// <summary>
        /// For exit code 2, the text reads "Job failed with exit code: 2 and completion status: "
        /// followed by the status, with the fixed code NSR_E101.
        /// </summary>
        private BackupEvent FactoryExitcodeError(JobItem jobItem)
        {
            return new BackupEvent {
                JobKey = jobItem.Key(),
                MessageText =
                    "Job failed with exit code: " + jobItem.Job.ExitCode + " and completion status: " +
                    jobItem.Job.CompletionStatus,
                EventDate = jobItem.StartTime().ToSelrifenDate(),
                ErrorCount = 1,
                ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR.GetHashCode(),
                ProprietaryErrorCode = "NSR_E101"
            };
        }

        /// <summary>
        /// The proprietary code is the error set's name as a string, not a numeric code.
        /// </summary>
        internal BackupEvent FactoryUnknownError(JobItem jobItem, string message)
        {
            return new BackupEvent {
                JobKey = jobItem.Key(),
                MessageText = message,
                EventDate = jobItem.StartTime().ToSelrifenDate(),
                ErrorCount = 1,
                ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR.GetHashCode(),
                ProprietaryErrorCode = ErrorSet.BACKUP_UNKNOWN_ERROR.ToString()
            };
        }

    }
}
