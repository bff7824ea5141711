/*
 * Reads one AlertConfigTypeCalculation from the current row of a DataReaderAdapter by delegating
 * to the adapter's generic ReadObject method.
 */
using Entities;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertConfigTypeCalculationMaterializator : MaterializatorBase<AlertConfigTypeCalculation>
    {
        protected override AlertConfigTypeCalculation ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertConfigTypeCalculation>();
        }
    }
}
