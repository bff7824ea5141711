/*
 * Maps each data reader row to a TargetWithIgnoreDate through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
	public class TargetWithIgnoreDateMaterializator : MaterializatorBase<TargetWithIgnoreDate>
    {
        protected override TargetWithIgnoreDate ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TargetWithIgnoreDate>();
        }
    }
}
