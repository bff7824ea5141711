/*
 * Lists, reads, saves and deletes price lists, and checks whether they are assigned, through
 * stored procedures, with rows mapped into PriceList. Write calls return the @errorcode output
 * read from the last parameter in the list.
 */
using Common;
using Common.Enums;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class PriceListMaterializator : MaterializatorBase<PriceList>
    {
        protected override PriceList ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<PriceList>();
        }
    }

    public class PriceListDAL : ItemDAO<PriceList, PriceListMaterializator>
    {
        protected PriceListDAL():base()
        {
        }
        
        public static PriceListDAL Instance
        {
            get
            {
                if (PriceListDAL._instance == null)
                {
                    PriceListDAL._instance = new PriceListDAL();
                }
                return (PriceListDAL)PriceListDAL._instance;
            }
        }


        public List<PriceList> GetAllPriceLists(string filter)
        {
            // The filter is reshaped by Utils.FormatForSqlLike, so the procedure receives it in
            // that form rather than as typed.
            filter = Utils.FormatForSqlLike(filter);

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@filter", SqlDbType.VarChar, filter);

            return this.Execute_GetList("UmpGetAllPriceLists", parameters);
        }

        public PriceList GetPriceListById(int priceListId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@pricelist_id", SqlDbType.Int, priceListId);

            return this.Execute_Get("UmpGetPriceListById", parameters);
        }

        public EDBResult SavePriceList(PriceList pl)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            // @pricelist_id must stay the first parameter: after the call parameters[0] holds the
            // id the procedure returned. pl.Id is nullable, and null marks a new price list.
            parameters.AddInputOutputParameter("@pricelist_id", SqlDbType.Int, pl.Id);

            // Trim is called on the name directly, so a null Name throws before any database call.
            parameters.AddInputParameter("@pricelistname", SqlDbType.VarChar, pl.Name.Trim());
            parameters.AddInputParameter("@pricelistdesc", SqlDbType.VarChar, pl.Description);
            parameters.AddInputParameter("@chargeperbackupjob", SqlDbType.Decimal, pl.PricePerBackupJob);
            parameters.AddInputParameter("@chargeperbackupjobmegabyte", SqlDbType.Decimal, pl.PricePerBackupMegabyte);
            parameters.AddInputParameter("@chargeperocupmegabyte", SqlDbType.Decimal, pl.PricePerOcupancyMegabyte);

            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, 0);

            // Execute Query
            this.Execute_StoredProcedure("UmpSavePriceList", parameters);

            EDBResult res = (EDBResult)parameters[parameters.Count - 1].Value;

            // Only a new list saved with Success gets its Id written back; otherwise pl is left
            // unchanged. E.g. pl.Id null and Success: pl.Id takes the value from parameters[0].
            if (pl.Id == null && res == EDBResult.Success)
            {
                pl.Id = (int)parameters[0].Value;
            }

            return res;
        }

        public bool IsPriceListAssigned(int[] pricelistIds)
        {
            // All ids travel in one call as a table-valued parameter built by Utils.ToIdTable.
            DataTable pricelistIdTable = Utils.ToIdTable(pricelistIds);

            //Check to see if it is assigned
            List<SqlParameter> paramsIsAssigned = new List<SqlParameter>();
            paramsIsAssigned.AddInputParameter("@pricelist_ids", SqlDbType.Structured, pricelistIdTable);
            paramsIsAssigned.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);
            paramsIsAssigned.AddInputOutputParameter("@isassigned", SqlDbType.Bit, 0);

            this.Execute_StoredProcedure("UmpIsPriceListAssigned", paramsIsAssigned);

            // The value returned is @isassigned, the last parameter; @errorcode is added before it
            // and is not returned. A NULL in @isassigned makes the bool cast throw.
            return (bool)paramsIsAssigned[paramsIsAssigned.Count - 1].Value;
        }

        public EDBResult DeletePriceList(int priceListId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@pricelist_id", SqlDbType.Int, priceListId);

            parameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("UmpDeletePriceList", parameters);

            EDBResult res = (EDBResult)parameters[parameters.Count - 1].Value;

            return res;
        }
    }
}
