/*
 * Pairs a message text with its ErrorSet: EventMessageHelper matches messages by ErrorText and
 * classifies codes by ErrorSet.
 */
namespace PowerProtectDM
{
    public class PowerProtectDMProprietaryMessage
    {
        public string ErrorText { get; set; }
        public Selrifen.ManagedAPI.ErrorSet ErrorSet { get; set; }

        public PowerProtectDMProprietaryMessage(string errText, Selrifen.ManagedAPI.ErrorSet errSet)
        {
            ErrorText = errText;
            ErrorSet = errSet;
        }
    }
}
