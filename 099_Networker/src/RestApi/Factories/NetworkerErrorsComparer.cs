/*
 * Orders NetworkerError rules from most to least specific. Rules with a substring list come first,
 * then rules with a regex. Within the same kind, the one with the longer list, regex or single
 * message comes first. Objects that are not NetworkerError fail the cast.
 */
using System.Collections;

namespace Networker.RestApi.Factories
{
    public class NetworkerErrorsComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            var networkerError1 = (NetworkerError)x;
            var networkerError2 = (NetworkerError)y;

            if (networkerError1.ShouldContainsMessages != null && networkerError2.ShouldContainsMessages == null)
                return -1;

            if (networkerError2.ShouldContainsMessages != null && networkerError1.ShouldContainsMessages == null)
                return 1;

            if (networkerError1.RegexExpression != null && networkerError2.RegexExpression == null)
                return -1;

            if (networkerError2.RegexExpression != null && networkerError1.RegexExpression == null)
                return 1;

            // When both rules have lists, only list length decides. Equal lengths return 0 without
            // looking at the regex. Example: lengths 3 and 1 give 3.CompareTo(1) = 1, negated to
            // -1, so the three-item rule sorts first.
            if (networkerError1.ShouldContainsMessages != null && networkerError2.ShouldContainsMessages != null)
                return -networkerError1.ShouldContainsMessages.Length.CompareTo(networkerError2.ShouldContainsMessages.Length);

            if (networkerError1.RegexExpression != null && networkerError2.RegexExpression != null)
                return -networkerError1.RegexExpression.Length.CompareTo(networkerError2.RegexExpression.Length);

            if (networkerError1.ShouldContainsMessage != null && networkerError2.ShouldContainsMessage != null)
                return -networkerError1.ShouldContainsMessage.Length.CompareTo(networkerError2.ShouldContainsMessage.Length);

            // Rules with none of the compared patterns, or with only one side having a single
            // message, tie.
            return 0;
        }
    }
}
