/*
 * Pairs a substring to look for, an optional regular expression and a Selrifen ErrorSet;
 * EventMessageHelper keeps a static table of such entries.
 */
using Selrifen.ManagedAPI;

namespace NetAppSnapCenter
{
    public class NetAppSnapCenterProprietaryMessage
    {
        public string ShouldContainMessage { get; set; }
        public string RegexExpression { get; set; }
        public ErrorSet ErrorSet { get; set; }

        public NetAppSnapCenterProprietaryMessage(string shouldContainMessage, string regexExpression, ErrorSet errorSet)
        {
            this.ShouldContainMessage = shouldContainMessage;
            this.RegexExpression = regexExpression;
            this.ErrorSet = errorSet;
        }
    }

    public static class EventMessageHelper
    {
        #region <Fields>
        /// <summary>
        /// The single entry has a null RegexExpression and ties its text to BACKUP_SOFTWARE_ERROR.
        /// </summary>
        internal static NetAppSnapCenterProprietaryMessage[] NetbackupProprietaryMessages = new NetAppSnapCenterProprietaryMessage[] {
            new NetAppSnapCenterProprietaryMessage("Could not find valid Storage System for the Resource", null,  ErrorSet.BACKUP_SOFTWARE_ERROR)
        };
        #endregion
    }
}
