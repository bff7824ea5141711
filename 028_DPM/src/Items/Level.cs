/*
 * Immutable pair of an integer code and its canonical string name.
 */
namespace DPM.Items
{
    public class Level
    {
        public Level(int code, string canonical)
        {
            Code = code;
            Canonical = canonical;
        }

        public int Code { get; }
        public string Canonical { get; }
    }
}
