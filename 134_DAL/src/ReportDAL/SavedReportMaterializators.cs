/*
 * Turns reader rows into report entity objects. Each class overrides ReadSingleObject to hand the
 * current row to DataReaderAdapter.ReadObject for its own entity type. SavedReportDAL uses the
 * SavedReportRaw variant, and V54SavedReportDAL uses the V54 variant.
 */
namespace DAL.ReportDAL
{
    using Entities.Reports;

    public class FavoriteSavedReportDtoMaterializator : MaterializatorBase<FavoriteSavedReportDto>
    {
        protected override FavoriteSavedReportDto ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<FavoriteSavedReportDto>();
        }
    }

    /// <summary>
    /// Named as the materializer type argument of SavedReportDAL, so every Execute_Get and
    /// Execute_GetList result there is built by this class.
    /// </summary>
    public class SavedReportRawMaterializator : MaterializatorBase<SavedReportRaw>
    {
        protected override SavedReportRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SavedReportRaw>();
        }
    }

    public class CachedReportMaterializator : MaterializatorBase<CachedReport>
    {
        protected override CachedReport ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CachedReport>();
        }
    }

    /// <summary>
    /// Named as the materializer type argument of V54SavedReportDAL.
    /// </summary>
    public class V54SavedReportRawMaterializator : MaterializatorBase<V54SavedReportRaw>
    {
        protected override V54SavedReportRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<V54SavedReportRaw>();
        }
    }
}
