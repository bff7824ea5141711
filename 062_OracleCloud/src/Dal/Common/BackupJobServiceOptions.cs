/*
 * Carries the single tuning value MaxParallelCollections passed to the collection services.
 */
namespace OracleCloud.Dal.Common
{
    public class BackupJobServiceOptions
    {
        public int MaxParallelCollections { get; set; }
    }
}
