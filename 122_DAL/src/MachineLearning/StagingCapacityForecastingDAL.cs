/*
 * Bulk-loads capacity forecasting rows into a staging procedure asynchronously. The entities are
 * copied into a five-column DataTable and sent as one table-valued parameter. Instance is created
 * lazily. No constructor is declared, so the compiler's public default one lets other instances be
 * made too.
 */
using DAL.Core;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace DAL.MachineLearning
{
    public class StagingCapacityForecastingDAL : ItemDAO<StagingCapacityForecasting, StagingCapacityForecastingMaterializator>
    {
        public static StagingCapacityForecastingDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StagingCapacityForecastingDAL();
                }
                return (StagingCapacityForecastingDAL)_instance;
            }
        }


        public async Task AddCapacityStagingDataAsync(IEnumerable<StagingCapacityForecasting> data)
        {
            DataTable dataTable = new DataTable();

            // The column order here, and the value order in Rows.Add below, must match the server
            // table type. Rows are matched by position, not by name.
            dataTable.Columns.Add(new DataColumn("operation_id", typeof(System.Guid)));
            dataTable.Columns.Add(new DataColumn("date", typeof(System.DateTime)));
            dataTable.Columns.Add(new DataColumn("actual_usage", typeof(float)));
            dataTable.Columns.Add(new DataColumn("predicted_usage", typeof(float)));
            dataTable.Columns.Add(new DataColumn("capacity", typeof(float)));

            // An empty sequence still makes the call, with a zero-row table.
            foreach (StagingCapacityForecasting item in data)
            {
                dataTable.Rows.Add(
                    item.OperationId, 
                    item.Date, 
                    item.ActualUsage, 
                    item.PredictedUsage, 
                    item.Capacity
                );
            }

            // This overload takes the table and its parameter name directly instead of a parameter
            // list.
            await Execute_StoredProcedureAsync("MlAddCapacityStagingData", dataTable, "@tableitems");
        }
    }
}
