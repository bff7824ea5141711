/*
 * Pairs a backup level code with its proprietary and canonical names, as stored in
 * Const.LevelLookup.
 */
namespace AcronisCyberCloud.Api
{
    public class AcronisLevel
    {
        public LevelCode code { get; set; }
        public string ProprietaryName { get; set; }
        public string CanonicalName { get; set; }
    }
}
