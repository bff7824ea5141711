/*
 * Keeps running tallies of classified job messages and writes diagnostic listings to the debug
 * log. StoreMessageHistory files each message into one of two static dictionaries: messages with a
 * specific code are keyed by that code, and all others by their full text. Repeats only raise the
 * count on the first stored instance. PrintMessageSummary dumps both tables as semicolon-separated
 * rows. PrintAllMessageTemplates lists the VeeamErrorCodes templates separately, sorted by the
 * number that GetNumericProprietaryCode cuts from each code.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using GalveDex;
using static GalveDex.GalveDex;


namespace Veeam.MessageHandler
{
    internal class MessageUtils
    {
        /// <summary>
        /// Messages without a specific code, keyed by exact full text, so texts that differ in any
        /// character get separate rows.
        /// </summary>
        static Dictionary<string, VeeamJobMessage> NotMappedMessages = new();

        /// <summary>
        /// Messages with a specific code, keyed by that code, so different texts sharing a code
        /// share one row and one count.
        /// </summary>
        static Dictionary<string, VeeamJobMessage> MappedMessages = new();
        public static void PrintMessageSummary()
        {
            Logger.LogDebug("##Automatically assigned Proprietary Codes");
            Logger.LogDebug("Suggested Error Code;Error Level;Occurrences;Message");

            foreach (var item in MappedMessages)
            {
                // Newlines are flattened so that each message stays on one row of the
                // semicolon-separated output.
                Logger.LogDebug($"{item.Value.ErrorCode};{item.Value.ErrorLevel};{item.Value.Ocurrences};{ReplaceNewlines(item.Value.FullMessage)}");
            }

            Logger.LogDebug($"##Messages without Proprietary Code");
            Logger.LogDebug($"Error Level;Occurrences;Message");

            foreach (var item in NotMappedMessages)
            {
                Logger.LogDebug($"{item.Value.ErrorLevel};{item.Value.Ocurrences};{ReplaceNewlines(item.Value.FullMessage)}");
            }
        }

        public static string GetNumericProprietaryCode(string fullProprietaryCode)
        {
            // A code of exactly five characters throws instead of returning an empty number; for
            // "ABCDE12" the result is "12".
            if (string.IsNullOrEmpty(fullProprietaryCode) || fullProprietaryCode.Length <= 5)
            {
                throw new Exception("Invalid proprietary code");
            }
          
            return fullProprietaryCode.Substring(5);
        }

        public static void PrintAllMessageTemplates()
        {
            var templates = VeeamErrorCodes.MessageTextTemplates;
           
            // The sort compares strings, not numbers, so a code ending "100" is listed before one
            // ending "20".
            var sortedTemplates = templates.OrderBy(x => GetNumericProprietaryCode(x.GetProprietaryCode()));

            foreach (var item in sortedTemplates)
            {
                var specificMessageStatus = item.SpecificMessageStatus;
                var code = GetNumericProprietaryCode(item.GetProprietaryCode());

                // A template with no status restriction can match both warnings and failures, so
                // its code shows both letters. A status other than warning or failed leaves only
                // the numeric part.
                if (string.IsNullOrEmpty(item.SpecificMessageStatus))
                { 
                    specificMessageStatus = "Any";
                    code = $"{_selrifenMessageCodePrefix}[EorW]" + code;
                }
                else if (item.SpecificMessageStatus == VeeamJobMessage.STATUS_WARNING)
                {
                    code = $"{_selrifenMessageCodePrefix}W" + code;
                }
                else if (item.SpecificMessageStatus == VeeamJobMessage.STATUS_FAILED)
                {
                    code = $"{_selrifenMessageCodePrefix}E" + code;
                }

                // Fields are quoted and separated by semicolons; the error set shown is the one
                // that DefaultOff warning handling produces.
                Logger.LogDebug(string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\"",
                    item.GetErrorSet(WarningMessagesHandling.DefaultOff), // Use default
                    code,
                    item.Pattern,
                    item.PatternType,
                    specificMessageStatus));
            }
        }

        private static string ReplaceNewlines(string blockOfText,string replaceWith=" ")
        {
            // CRLF is replaced first so that a pair becomes one replacement: "a\r\nb" gives "a b",
            // not "a  b".
            return blockOfText.Replace("\r\n", replaceWith).Replace("\n", replaceWith).Replace("\r",replaceWith);
        }

        private static void StoreMessageHistory(VeeamJobMessage pMessage)
        {
            // A null, empty or "GenericErr" code counts as unmapped and is grouped by message text
            // instead.
            if (!string.IsNullOrEmpty(pMessage.ErrorCode) && pMessage.ErrorCode != "GenericErr")
            {
                if (!MappedMessages.ContainsKey(pMessage.ErrorCode))
                {
                    MappedMessages.Add(pMessage.ErrorCode, pMessage);
                }
                else
                {
                    // The stored first instance keeps its text and level; later duplicates only
                    // raise its Ocurrences.
                    MappedMessages[pMessage.ErrorCode].Ocurrences++;
                }
            }
            else
            {
                if (!NotMappedMessages.ContainsKey(pMessage.FullMessage))
                {
                    NotMappedMessages.Add(pMessage.FullMessage, pMessage);
                }
                else
                {
                    NotMappedMessages[pMessage.FullMessage].Ocurrences++;
                }
            }
        }
    }
}
