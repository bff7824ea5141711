using Entities;

namespace DAL
{
    /// <summary>
    /// Maps each reader row to a RenraVo entity.
    /// </summary>
    public class RenraVoMaterializator : MaterializatorBase<RenraVo>
    {
        protected override RenraVo ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RenraVo>();
        }
    }
}
