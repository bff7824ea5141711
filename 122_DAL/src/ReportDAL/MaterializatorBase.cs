/*
 * Maps database rows to report entities: each of the four classes overrides ReadSingleObject of
 * MaterializatorBase and hands the DataReaderAdapter to its generic ReadObject for one target
 * type. SavedReportDAL and V54SavedReportDAL each name one of them as ItemDAO's materializer type
 * argument.
 */
using Common;
using Common.Enums;
using Entities.Reports;


namespace DAL.ReportDAL
{
    public class FavoriteSavedReportDtoMaterializator : MaterializatorBase<FavoriteSavedReportDto> {  
        /// <summary>
        /// Field mapping is left to ReadObject, so no columns are named here.
        /// </summary>
        protected override FavoriteSavedReportDto ReadSingleObject(DataReaderAdapter dataReader) {
            return dataReader.ReadObject<FavoriteSavedReportDto>();
        }
    }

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

    public class V54SavedReportRawMaterializator : MaterializatorBase<V54SavedReportRaw>
    {

        protected override V54SavedReportRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<V54SavedReportRaw>();
        }

    }
}
