using System;
using System.Data;
using Common.Enums;
using Entities;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// Rows become entities through the DAL's materializers: each property is read from the column
    /// its FieldName attribute names, whatever the column's case.
    /// </summary>
    public class MaterializationTests
    {
        private static DataTable OperationsTable()
        {
            var table = new DataTable();
            table.Columns.Add("SERVER_ID", typeof(int));
            table.Columns.Add("serverfqname", typeof(string));
            table.Columns.Add("statuscode", typeof(byte));
            table.Columns.Add("successdatetime", typeof(DateTime));
            table.Columns.Add("requestorname", typeof(string));
            table.Columns.Add("priority", typeof(byte));
            table.Columns.Add("duration", typeof(int));
            table.Columns.Add("not_a_property", typeof(string));
            table.Rows.Add(4, "nbu01.example.test", (byte)2, new DateTime(2024, 5, 6, 7, 8, 9), "ops", (byte)3, DBNull.Value, "x");
            table.Rows.Add(5, "nbu02.example.test", (byte)0, DBNull.Value, DBNull.Value, DBNull.Value, 61, "y");
            return table;
        }

        [Fact]
        public void MaterializerMapsEveryRowByFieldName()
        {
            using (var reader = new DataReaderAdapter(OperationsTable().CreateDataReader()))
            {
                var operations = new DatabaseOperationMaterializator().Materialize_List(reader);

                Assert.Equal(2, operations.Count);
                DatabaseOperation first = operations[0];
                Assert.Equal(4, first.ServerId);
                Assert.Equal("nbu01.example.test", first.ServerFqName);
                Assert.Equal(EStatusCode.Failed, first.Status);
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), first.SuccessDateTime);
                Assert.Equal("ops", first.RequestorName);
                Assert.Equal((byte)3, first.Priority);
                Assert.Null(first.Duration);
                // A property whose column the row lacks keeps its default.
                Assert.Null(first.StatusDescription);

                DatabaseOperation second = operations[1];
                Assert.Equal(EStatusCode.Successful, second.Status);
                Assert.Null(second.SuccessDateTime);
                Assert.Null(second.Priority);
                Assert.Equal(61, second.Duration);
            }
        }

        [Fact]
        public void MaterializeReadsOnlyTheFirstRowAndGivesNullForNoRow()
        {
            var table = OperationsTable();
            using (var reader = new DataReaderAdapter(table.CreateDataReader()))
                Assert.Equal(4, new DatabaseOperationMaterializator().Materialize(reader).ServerId);

            table.Rows.Clear();
            using (var reader = new DataReaderAdapter(table.CreateDataReader()))
                Assert.Null(new DatabaseOperationMaterializator().Materialize(reader));
        }

        [Fact]
        public void ColumnOfAnotherTypeNamesTheColumnInTheError()
        {
            var table = new DataTable();
            table.Columns.Add("server_id", typeof(string));
            table.Rows.Add("not a number");

            using (var reader = new DataReaderAdapter(table.CreateDataReader()))
            {
                var error = Assert.Throws<InvalidCastException>(() => new DatabaseOperationMaterializator().Materialize(reader));
                Assert.Contains("server_id", error.Message);
            }
        }
    }
}
