/*
 * Describes one text pattern that maps job messages to a specific code and error set. The
 * constructor fixes all of its values and derives a priority from the pattern type and length.
 * GetProprietaryCode puts an E or W letter, chosen from the error set, before the stored number,
 * and GetErrorSet lets the warning-handling setting raise templates that are not errors.
 */
using Selrifen.ManagedAPI;
using System;
using System.Text.RegularExpressions;
using GalveDex;
using static GalveDex.GalveDex;

namespace Veeam.MessageHandler
{
    //modelo de texto da mensagem
    public class VeeamJobMessageTemplate
    {
        public uint Priority { get; private set; }
        public string Pattern { get; private set; }
        public SearchPatternType PatternType { get; private set; }
        public string SpecificMessageStatus { get; private set; }

        private string ProprietaryCode { get; set; }
        private ErrorSet ErrorSet { get; set; }
        public bool HandleAsError => ErrorSet != ErrorSet.BACKUP_NOT_AN_ERROR;

        public VeeamJobMessageTemplate(string errorNumber, ErrorSet ourCode, string pattern, SearchPatternType patternType = SearchPatternType.Contains, string specificMessageStatus = null)
        {
            this.ProprietaryCode = errorNumber;
            this.Pattern = pattern;
            this.ErrorSet = ourCode;
            this.PatternType = patternType;
            this.SpecificMessageStatus = specificMessageStatus;
            // The priority grows with pattern type and then with pattern length; see GetPriority.
            this.Priority = GetPriority(patternType, pattern);
        }

        public string GetProprietaryCode()
        {
            // The letter comes from the template's own error set, not the status of the matched
            // message: number "123" with a software-error set gives prefix+"E123".
            var prefix = this.HandleAsError ? "E" : "W";
            return $"{_selrifenMessageCodePrefix}{prefix}{ProprietaryCode}";
        }

        public ErrorSet GetErrorSet(WarningMessagesHandling warningMessagesHandling)
        {
            // Templates marked not-an-error follow the warning-handling setting, so they become
            // BACKUP_X1_ERROR under X1ErrorSet.
            if (ErrorSet == ErrorSet.BACKUP_NOT_AN_ERROR)
            {
                return VeeamJobMessage.GenericMessageHandler.GetWarningErrorSet(warningMessagesHandling);
            }
            return ErrorSet;
        }

        private uint GetPriority(SearchPatternType patternType, string pattern)
        {
            // Type times 10000 plus length: a Contains pattern of 9 characters gives 10009 and an
            // Exact pattern of the same text gives 40009, so type dominates unless a pattern
            // reaches 10000 characters.
            var priority = (ushort)patternType * 10000 + pattern.Length;
            return (uint)priority;
        }

        public enum SearchPatternType : ushort
        {
            Contains = 1,
            StartsWith = 2,
            Regex = 3,
            Exact = 4
        }
    }
}
