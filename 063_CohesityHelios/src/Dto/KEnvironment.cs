/*
 * An environment code with a label and two flags. The parameterless constructor leaves
 * UseAsClientName false and ConsiderAsFilter true, while the four-argument one defaults both to
 * true and stores flgRequiredForMap in ConsiderAsFilter.
 */
namespace CohesityHelios.Dto
{
    public class KEnvironment
    {
        public KEnvironment() { }
        public KEnvironment(string kCode, string description, bool useAsClientName = true, bool flgRequiredForMap = true)
        {
            this.kCode = kCode;
            this.Description = description;
            this.UseAsClientName = useAsClientName;
            this.ConsiderAsFilter = flgRequiredForMap;
        }

        public string kCode { get; set; }
        public string Description { get; set; }
        public bool UseAsClientName { get; set; }
        public bool ConsiderAsFilter { get; set; } = true;
    }
}
