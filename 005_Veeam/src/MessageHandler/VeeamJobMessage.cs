/*
 * Turns a job message status and its text into a classified record with a code and an error set.
 * GetInstance sends warnings and failures through the template lookup in VeeamErrorCodes and gives
 * a matched message that template's code. An unmatched message gets a generic warning or error
 * code. Where per-client messages are expected but the text lacks the client name, it appends the
 * job-group suffix and downgrades the message to not-an-error. The nested GenericMessageHandler
 * holds the fallback codes and decides from the warning-handling setting whether warnings count as
 * errors.
 */
using System;
using Selrifen.ManagedAPI;
using GalveDex;
using Veeam.VeeamFetch;
using static GalveDex.GalveDex;

namespace Veeam.MessageHandler
{
    //Modelo de dados da mensagem que representa a classe responsável pela formatação dos códigos de mensagens
    internal class VeeamJobMessage
    {
        public const string STATUS_SUCCEEDED = "ESucceeded";
        public const string STATUS_WARNING = "EWarning";
        public const string STATUS_FAILED = "EFailed";

        public const string _selrifenJobGroupErrorSuffix = "_JG";
        public const string _veeamErrorMessagePrefix = "Error:";

        public string FullMessage { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorLevel { get; set; }
        /// <summary>
        /// Starts at 1 because the first instance counts itself; MessageUtils increments it for
        /// each later duplicate.
        /// </summary>
        public int Ocurrences { get; set; } = 1;
        public ErrorSet ErrorSet { get; set; }
        public bool MustContainClientName { get; set; }
        public bool ContainsClientName { get; set; }
        /// <summary>
        /// True for every set except BACKUP_NOT_AN_ERROR, including BACKUP_X1_ERROR.
        /// </summary>
        public bool HandleAsError => ErrorSet != ErrorSet.BACKUP_NOT_AN_ERROR;

        public static string GetErrorMessage(string message)
        {
            // Returns the text from the first "Error:" onward, prefix included: "Job A Error: disk
            // full" gives "Error: disk full". Text without the prefix is returned whole.
            var startIndex = message.IndexOf(_veeamErrorMessagePrefix);
            if (startIndex >= 0)
            {
                return message.Substring(startIndex);
            }
            return message;
        }

        public static VeeamJobMessage GetInstance(string status, string message, VeeamBackupData backupData, WarningMessagesHandling warningMessagesHandling)
        {
            // Only warnings and failures are matched against templates; success and any
            // unrecognised status take the generic path at the end.
            if (status == STATUS_WARNING || status == STATUS_FAILED)
            {
                string errorCode = string.Empty;
                // A case-insensitive substring test, so "SRV01" is found in "processing srv01
                // failed".
                bool containsClientName = message.IndexOf(backupData.Client, StringComparison.OrdinalIgnoreCase) > -1;
                ErrorSet errorSet = default;
                // When log messages are not job-level, each message is expected to name its
                // client; one that does not is treated as a job-group message.
                var mustContainClientName = !backupData.IsJobLevelLogMessages;

                // Unlike TryGetMessageTemplate, this search passes false as its third argument.
                var messageVeeamCode = VeeamErrorCodes.MessageTextTemplates.Search(message, status, false);

                if (messageVeeamCode != null)
                {
                    errorCode = messageVeeamCode.GetProprietaryCode();

                    // Only templates that count as errors are downgraded. For example, template
                    // code E123 on a message without the client name becomes E123_JG with
                    // BACKUP_NOT_AN_ERROR, under the shared code prefix.
                    if (messageVeeamCode.HandleAsError && mustContainClientName && !containsClientName)
                    {
                        errorCode += _selrifenJobGroupErrorSuffix;
                        errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else
                    {
                        // A not-an-error template still goes through GetErrorSet, which can raise
                        // it to BACKUP_X1_ERROR under X1ErrorSet handling.
                        errorSet = messageVeeamCode.GetErrorSet(warningMessagesHandling);
                    }
                }
                else
                {
                    errorCode = GenericMessageHandler.GetErrorCode(status);

                    // An unmatched warning or failure gets the same client-name check, whatever
                    // its status.
                    if (mustContainClientName && !containsClientName)
                    {
                        errorCode += _selrifenJobGroupErrorSuffix;
                        errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else
                    {
                        errorSet = GenericMessageHandler.GetErrorSet(status, warningMessagesHandling);
                    }
                }

                // ErrorMessage holds the whole message here, not the part that GetErrorMessage
                // extracts.
                return new VeeamJobMessage
                {
                    ErrorCode = errorCode,
                    ErrorLevel = status,
                    FullMessage = message,
                    ErrorMessage = message,
                    ErrorSet = errorSet,
                    MustContainClientName = mustContainClientName,
                    ContainsClientName = containsClientName,
                };
            }

            // Non-warning, non-failure statuses never get the job-group suffix, because both
            // client-name flags are false.
            return new VeeamJobMessage
            {
                ErrorCode = GenericMessageHandler.GetErrorCode(status),
                ErrorLevel = status,
                FullMessage = message,
                ErrorMessage = message,
                ErrorSet = GenericMessageHandler.GetErrorSet(status, warningMessagesHandling),
                MustContainClientName = false,
                ContainsClientName = false,
            };
        }

        public static bool TryGetMessageTemplate(string message, string status, out VeeamJobMessageTemplate messateTemplate)
        {
            messateTemplate = VeeamErrorCodes.MessageTextTemplates.Search(message, status, true);
            return (messateTemplate != null);
        }

        public static bool TryGetMessageTemplate(string message, out VeeamJobMessageTemplate messateTemplate)
        {
            // Passes null in place of a status, with otherwise the same search as the overload
            // above.
            messateTemplate = VeeamErrorCodes.MessageTextTemplates.Search(message, null, true);
            return (messateTemplate != null);
        }

        internal class GenericMessageHandler
        {
            /// <summary>
            /// Unlike the other two codes, this one is a literal and is not built from the shared
            /// prefix.
            /// </summary>
            public const string SUCCESS_CODE = "MBOC000";
            public const string WARNING_CODE = _selrifenMessageCodePrefix + "W900";
            public const string ERROR_CODE = _selrifenMessageCodePrefix + "E999";

            /// <summary>
            /// Inserts an "R" after the W or E of a prefixed code: prefix+"W900" becomes
            /// prefix+"WR900". Null or empty gives empty, and any other code comes back unchanged.
            /// </summary>
            public static string GetReasonCode(string originalMessageCode)
            {
                if (string.IsNullOrEmpty(originalMessageCode))
                {
                    return string.Empty;
                }
                if (originalMessageCode.StartsWith(_selrifenMessageCodePrefix + "W"))
                {
                    return originalMessageCode.Replace(_selrifenMessageCodePrefix + "W", _selrifenMessageCodePrefix + "WR");
                }

                if (originalMessageCode.StartsWith(_selrifenMessageCodePrefix + "E"))
                {
                    return originalMessageCode.Replace(_selrifenMessageCodePrefix + "E", _selrifenMessageCodePrefix + "ER");
                }

                return originalMessageCode;
            }

            public static string GetErrorCode(string messageStatus)
            {
                switch (messageStatus)
                {
                    case VeeamJobMessage.STATUS_WARNING:
                        return WARNING_CODE;
                    case VeeamJobMessage.STATUS_FAILED:
                        return ERROR_CODE;
                    default:
                    // An unknown status falls through to the success code, as a success does.
                    case VeeamJobMessage.STATUS_SUCCEEDED:
                        return SUCCESS_CODE;
                }
            }

            public static ErrorSet GetErrorSet(string messageStatus, WarningMessagesHandling warningMessagesHandling)
            {
                switch (messageStatus)
                {
                    // Failures are always software errors; the warning-handling setting affects
                    // warnings only.
                    case VeeamJobMessage.STATUS_FAILED:
                        return ErrorSet.BACKUP_SOFTWARE_ERROR;
                    case VeeamJobMessage.STATUS_WARNING:
                        return GetWarningErrorSet(warningMessagesHandling);
                    default:
                    case VeeamJobMessage.STATUS_SUCCEEDED:
                        return ErrorSet.BACKUP_NOT_AN_ERROR;
                }
            }

            public static ErrorSet GetWarningErrorSet(WarningMessagesHandling warningMessagesHandling)
            {
                // Only X1ErrorSet makes warnings count, as BACKUP_X1_ERROR; every other setting
                // treats them as not an error.
                switch (warningMessagesHandling)
                {
                    case WarningMessagesHandling.X1ErrorSet:
                        return ErrorSet.BACKUP_X1_ERROR;
                    default:
                        return ErrorSet.BACKUP_NOT_AN_ERROR;
                }
            }

            /// <summary>
            /// Gives 1 or 0 under the same rule GetWarningErrorSet uses, so the count and the set
            /// agree for a given setting.
            /// </summary>
            public static int GetWarningErrorCount(WarningMessagesHandling warningMessagesHandling)
            {
                switch (warningMessagesHandling)
                {
                    case WarningMessagesHandling.X1ErrorSet:
                        return 1;
                    default:
                        return 0;
                }
            }

            public static bool IsError(string messageStatus)
            {
                // Only a failure counts; warnings, successes and unknown statuses all return
                // false.
                switch (messageStatus)
                {
                    case VeeamJobMessage.STATUS_FAILED:
                        return true;
                    default:
                    case VeeamJobMessage.STATUS_WARNING:
                    case VeeamJobMessage.STATUS_SUCCEEDED:
                        return false;
                }
            }
        }
    }
}
