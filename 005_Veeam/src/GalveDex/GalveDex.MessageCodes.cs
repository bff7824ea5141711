namespace GalveDex
{
    public static partial class GalveDex
    {
        /// <summary>
        /// The prefix of the message codes the plugin gives Veeam's messages: "MBOC" + "W"/"E" + the code, as
        /// the generic success code MBOC000 has it.
        /// </summary>
        internal const string _selrifenMessageCodePrefix = "MBOC";
    }
}
