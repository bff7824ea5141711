/*
 * Supplies the per-row read step for CriteriaMetadata results; CriteriaMetadataDAL names this
 * class as its materializer type.
 */
using System.Data.SqlClient;
using Entities.Reports;
using Entities;


namespace DAL.ReportDAL
{
    /// <summary>
    /// Summary description for CriteriaMetadataMaterializator.
    /// </summary>
    public class CriteriaMetadataMaterializator : MaterializatorBase<CriteriaMetadata>
    {
        protected override CriteriaMetadata ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Column-to-property mapping is left entirely to ReadObject; no field is read here by
            // name.
            return dataReader.ReadObject<CriteriaMetadata>();
        }

        public CriteriaMetadataMaterializator()
        {
        }
    }
}
