/*
 * Row mapper for the admin tag detail report: each data-reader row becomes an AdminTagDetailEntity
 * through the generic ReadObject helper, filling the list that AdminTagDetailReportDAL returns.
 */
using Common;
using Entities;
using Extensions = Common.Extensions;
using AdminTagDetailEntity = Entities.Tag.AdminTagDetailEntity;

namespace DAL.Tag
{
    /// <summary>
    /// AdminTagDetailReportMaterializator
    /// </summary>
    public class AdminTagDetailReportMaterializator : MaterializatorBase<AdminTagDetailEntity>
    {
        /// <summary>
        /// Read single object
        /// </summary>
        protected override AdminTagDetailEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AdminTagDetailEntity>();
        }
    }
}
