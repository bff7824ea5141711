/*
 * Holds a name and a clients string as plain settable properties.
 */
namespace SpectrumProtectPlus
{
    public class HypervisorOrApplication
    {
        public string Name { get; set; }
        public string clients { get; set; }
    }
}
