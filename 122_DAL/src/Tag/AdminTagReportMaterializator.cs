/*
 * Row mapper for the admin tag report: each data-reader row becomes an AdminTagKeyEntity through
 * the generic ReadObject helper, filling the list that AdminTagReportDAL returns.
 */
using Common;
using Entities;
using Extensions = Common.Extensions;
using AdminTagKeyEntity = Entities.Tag.AdminTagKeyEntity;

namespace DAL.Tag
{
    /// <summary>
    /// AdminTagReportMaterializator
    /// </summary>
    public class AdminTagReportMaterializator : MaterializatorBase<AdminTagKeyEntity>
    {
        /// <summary>
        /// Read single object
        /// </summary>
        protected override AdminTagKeyEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AdminTagKeyEntity>();
        }
    }
}
