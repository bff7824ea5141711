
/*
 * Plain holder pairing a level code with its proprietary and canonical names.
 */
namespace PelveVel.RestApi.Common
{
    public class PelveVelLevel
    {
        public LevelCode code { get; set; }
        public string ProprietaryName { get; set; }
        public string CanonicalName { get; set; }
    }
}
