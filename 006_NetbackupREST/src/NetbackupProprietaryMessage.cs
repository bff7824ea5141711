/*
 * Bundles an error message string with an ErrorSet value so that both can be passed around as one
 * object.
 */
using Selrifen.ManagedAPI;

namespace NetbackupREST
{
    public class NetbackupProprietaryMessage
    {
        public string ErrorText { get; set; }
        public ErrorSet ErrorSet { get; set; }

        public NetbackupProprietaryMessage(string errText, ErrorSet errSet)
        {
            ErrorText = errText;
            ErrorSet = errSet;
        }
    }
}
