/*
 * Maps each server and snapshot row into a pair through the reader adapter's generic object
 * reader.
 */
namespace DAL
{
    public class ServerSnapshotPairMaterializator : MaterializatorBase<ServerSnapshotPair>
    {
        protected override ServerSnapshotPair ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ServerSnapshotPair>();
        }
    }
}
