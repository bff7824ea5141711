/*
 * Describes one error-matching rule: a proprietary error code, an optional regular expression, one
 * or several expected message substrings, and the ErrorSet the rule maps to. ToLower lowercases
 * the patterns in place, including the array's elements.
 */
using Selrifen.ManagedAPI;

namespace Networker.RestApi.Factories
{
    public class NetworkerError
    {
        internal string _ProprietaryErrorCode;

        /// <summary>
        /// A null code reads back as "Undefined", and assigning null restores that default.
        /// </summary>
        public string ProprietaryErrorCode { get => _ProprietaryErrorCode ?? "Undefined"; set => _ProprietaryErrorCode = value; }
        public string RegexExpression { get; set; }
        public string ShouldContainsMessage { get; set; }
        public string[] ShouldContainsMessages { get; set; }
        public ErrorSet ErrorSet { get; set; }

        public void ToLower()
        {
            if (RegexExpression != null)
                RegexExpression = RegexExpression.ToLower();

            if (ShouldContainsMessage != null)
                ShouldContainsMessage = ShouldContainsMessage.ToLower();

            if (ShouldContainsMessages != null)
            {
                for (int i = 0; i < ShouldContainsMessages.Length; i++)
                    ShouldContainsMessages[i] = ShouldContainsMessages[i].ToLower();
            }
        }
    }
}
