/*
 * Builds BackupEvent records from target items and sessions, with or without an error resolution.
 * The error-resolution overloads look up a predefined message with
 * EventMessageHelper.FindPredefinedError. A match supplies the ErrorSet and the proprietary code.
 * A miss is logged, and for target items it is classed with errorResolution.IsError(). The
 * unknown-error overloads return a fixed event with ErrorSet 1. The plain overloads return
 * zero-error events carrying the object name and start date. TargetItem overloads take a
 * TimeZoneInfo, while SessionItem overloads call SessionStarted() with no zone.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;
using System;

namespace DataProtector.RestPlugin.Factories
{
    // ClientItem
    //  => Specification
    //  => Client 
    //      => Software = SmDeviceObject = MediaAgent
    //      => DRStrategy
    //          => DrStrategyElements
    //              => CoreId
    //              => Status
    //                          
    // Enchance = "Global Options file (3)" + "Enchance by parsing properties (1)"*

    // HostItem = ClientItem + Host

    // TargetItem
    //  => Error
    //  => Protection

    internal class BackupEventFactory
    {
        /// <summary>
        /// Builds the event for one target item. Its error classification comes from the
        /// predefined-message lookup or, when nothing matches, from errorResolution.IsError().
        /// </summary>
        public BackupEvent Factory(TargetItem targetItem, ErrorResolution errorResolution, TimeZoneInfo currentTimeZoneInfo)
        {
            // The defaults describe a success event, and only the branches below raise ErrorCount
            // and ErrorSet. Comment and MessageText both read "message - recommendation".
            var backupEvent = new BackupEvent
            {
                Comment = errorResolution.Message + " - " + errorResolution.Recommendation,
                MessageText = errorResolution.Message + " - " + errorResolution.Recommendation,
                ErrorCount = 0,
                ProprietaryErrorCode = "",
                ErrorSet = 0
            };

            // The date comes from the resolution when HappenAt yields a value, and otherwise from
            // the target's session start. Both calls receive currentTimeZoneInfo.
            DateTime? eventDate = errorResolution?.HappenAt(currentTimeZoneInfo) ?? targetItem.SessionStarted(currentTimeZoneInfo);
            // A missing date stays null instead of being passed to ToSelrifenDate.
            backupEvent.EventDate = (eventDate == null) ? null : SelrifenUtils.ToSelrifenDate(eventDate);

            // The lookup keys on both the error code and the message text, and a null result means
            // no predefined entry matched.
            EventMessage eventMessage = EventMessageHelper.FindPredefinedError(errorResolution.ErrorCode, errorResolution.Message);
            if (eventMessage != null)
            {
                backupEvent.ErrorSet = eventMessage.ErrorSet;

                // An entry whose ErrorSet is 0 counts as a non-error, so ErrorCount stays 0. Any
                // other set makes this a single-error event.
                if (backupEvent.ErrorSet != 0)
                {
                    backupEvent.ErrorCount = 1;
                }

                backupEvent.ProprietaryErrorCode = eventMessage.ErrorCode;
            }
            else
            {
                // > Look for a matching message name in the \Data Protector\Config\java\Additional_DP_Groups\restAPI\error_resolution_rule.json

                string errorMessage = errorResolution.ErrorCode + " - " + errorResolution.Message;

                // The logged text is the fixed prefix followed by "code - message" on a new line.
                string logMessage = string.Format("Could not find proprietary job message for message: {0}{1}"
                           , Environment.NewLine
                           , errorMessage);

				// An unmatched error is logged at debug level and marked aborted. An unmatched
				// non-error is logged at info level and reset to success.
				if (errorResolution.IsError())
				{
					Logger.LogDebug(logMessage);

					// This cause a message in target event, and that can cause ALERTS.
					backupEvent.ErrorCount = 1;
					backupEvent.ErrorSet = (long)ErrorSet.BACKUP_ABORTED_ERROR;
				}
				else
				{
					Logger.LogInfo(logMessage);

					// Force a success message
					backupEvent.ErrorCount = 0;
					backupEvent.ErrorSet = 0;
				}

				backupEvent.ProprietaryErrorCode = "";
            }

            // https://techhub.hpe.com/eginfolib/networking/docs/backup-software/data-protector/112/HTLM5/GUID-63188A21-2BC4-49C2-AFE8-3F66098A33C1/1931243.htm

            // Warning => non-error outcomes, intermediate outcomes, or contextual errors in the log files.
            //   Information_error
            // Failed => aborts, pre-, post-, and session-ending errors
            //   Mail server is not running on the client.
            //   The MC/ServiceGuard package failed over to another node.
            // Error (unsupported status error)

            return backupEvent;
        }

        /// <summary>
        /// Session-level counterpart: MessageText prefixes the object name, and the date is the
        /// session start taken without a time zone. Unlike the target overload, an unmatched
        /// message is only logged, so the event keeps ErrorCount 0 and ErrorSet 0.
        /// </summary>
        public BackupEvent Factory(SessionItem sessionItem, ErrorResolution errorResolution)
        {
            var backupEvent = new BackupEvent
            {
                MessageText = sessionItem.ObjectName() + " - " + errorResolution.Message,
                EventDate = SelrifenUtils.ToSelrifenDate(sessionItem.SessionStarted()),
                ErrorCount = 0,
                ProprietaryErrorCode = "",
                ErrorSet = 0
            };

            EventMessage eventMessage = EventMessageHelper.FindPredefinedError(errorResolution.ErrorCode, errorResolution.Message);

            if (eventMessage != null)
            {
                backupEvent.ErrorSet = eventMessage.ErrorSet;

                if (backupEvent.ErrorSet != 0)
                {
                    backupEvent.ErrorCount = 1;
                }

                backupEvent.ProprietaryErrorCode = eventMessage.ErrorCode;
            }
            else
            {
                string errorMessage = errorResolution.ErrorCode + " - " + errorResolution.Message;

                string logMessage = string.Format("Could not find proprietary job message for message: {0}{1}"
                           , Environment.NewLine
                           , errorMessage);

                // A case-insensitive "warning" level selects debug logging. A null ErrorLevel
                // short-circuits to null, compares unequal to 0 and falls through to info.
                if (errorResolution.ErrorLevel?.ToLower()?.CompareTo("warning") == 0)
                {
					Logger.LogDebug(logMessage);
				}
                else
                {
					Logger.LogInfo(logMessage);
				}
            }

            return backupEvent;
        }

        /// <summary>
        /// Fallback event for a session with no resolvable error. ErrorSet is 1 while ErrorCount
        /// stays 0, and ProprietaryErrorCode is the member name of BACKUP_ABORTED_ERROR as text.
        /// </summary>
        internal BackupEvent FactoryUnknownError(Session session)
        {
            return new BackupEvent
            {
                MessageText = session.Object + " - Unknown error.",
                EventDate = SelrifenUtils.ToSelrifenDate(session.StartTime),
                ErrorCount = 0,
                ProprietaryErrorCode = ((ErrorSet)ErrorSet.BACKUP_ABORTED_ERROR).ToString(),
                ErrorSet = 1
            };
        }

        /// <summary>
        /// Target-item version of the unknown-error event. A null session start leaves EventDate
        /// null.
        /// </summary>
        public BackupEvent FactoryUnknownError(TargetItem targetItem, TimeZoneInfo timeZoneInfo)
        {
            DateTime? startTime = targetItem.SessionStarted(timeZoneInfo);
            return new BackupEvent
            {
                MessageText = targetItem.TargetName() + " - Unknown error.",
                EventDate = (startTime == null) ? null : SelrifenUtils.ToSelrifenDate(startTime),
                ErrorCount = 0,
                ProprietaryErrorCode = ((ErrorSet)ErrorSet.BACKUP_ABORTED_ERROR).ToString(),
                ErrorSet = 1
            };
        }

        /// <summary>
        /// Plain success event for a session, carrying the object name and session start date with
        /// zero errors.
        /// </summary>
        public BackupEvent Factory(DataProtector.RestPlugin.Models.SessionItem sessionItem)
        {
            return new BackupEvent
            {
                MessageText = sessionItem.ObjectName(),
                EventDate = SelrifenUtils.ToSelrifenDate(sessionItem.SessionStarted()),
                ErrorCount = 0,
                ProprietaryErrorCode = "",
                ErrorSet = 0
            };
        }

        /// <summary>
        /// Plain success event for a target item. MessageText uses ObjectName() rather than
        /// TargetName(), and a missing start date leaves EventDate null.
        /// </summary>
        public BackupEvent Factory(DataProtector.RestPlugin.Models.TargetItem targetItem, TimeZoneInfo timeZoneInfo)
        {
            var startTime = targetItem.SessionStarted(timeZoneInfo);
            return new BackupEvent
            {
                MessageText = targetItem.ObjectName(),
                EventDate = (startTime == null) ? null : SelrifenUtils.ToSelrifenDate(startTime),
                ErrorCount = 0,
                ProprietaryErrorCode = "",
                ErrorSet = 0
            };
        }
    }
}
