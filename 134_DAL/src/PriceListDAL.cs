/*
 * Lists, reads, saves, checks and deletes price lists through stored procedures. Write operations
 * report their outcome through an @errorcode output parameter that is cast to EDBResult.
 * SavePriceList handles both insert and update, with the id passed in and out. The single instance
 * is created lazily in the inherited _instance field.
 */
using Common;
using Common.Enums;
using Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    #region protected methods

    public class PriceListDAL : ItemDAO<PriceList, PriceListMaterializator>
    {
        protected PriceListDAL()
        {

        }

        public static PriceListDAL Instance
        {
            get
            {
                
                if (_instance == null)
                {
                    _instance = new PriceListDAL();
                }

                return (PriceListDAL)_instance;
            }
        }

        public List<PriceList> GetAllPriceLists(string filter)
        {
            filter = Utils.FormatForSqlLike(filter);
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@filter", System.Data.SqlDbType.VarChar, filter);
            return this.Execute_GetList("UmpGetAllPriceLists", SqlParameters);
        }

        public PriceList GetPriceListById(int priceListId)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@pricelist_id", System.Data.SqlDbType.Int, priceListId);
            return this.Execute_Get("UmpGetPriceListById", SqlParameters);
        }

        public EDBResult SavePriceList(PriceList pl)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputOutputParameter("@pricelist_id", System.Data.SqlDbType.Int, pl.Id);
            SqlParameters.AddInputParameter("@pricelistname", System.Data.SqlDbType.VarChar, pl.Name.Trim());
            SqlParameters.AddInputParameter("@pricelistdesc", System.Data.SqlDbType.VarChar, pl.Description);
            SqlParameters.AddInputParameter("@chargeperbackupjob", System.Data.SqlDbType.Decimal, pl.PricePerBackupJob);
            SqlParameters.AddInputParameter("@chargeperbackupjobmegabyte", System.Data.SqlDbType.Decimal, pl.PricePerBackupMegabyte);
            SqlParameters.AddInputParameter("@chargeperocupmegabyte", System.Data.SqlDbType.Decimal, pl.PricePerOcupancyMegabyte);
            SqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
            this.Execute_StoredProcedure("UmpSavePriceList", SqlParameters);
            EDBResult result = (EDBResult)SqlParameters[SqlParameters.Count - 1].Value;
            if (pl.Id == null && result == EDBResult.DB_OK)
            {
                pl.Id = (int)SqlParameters[0].Value;
            }

            return result;
        }

        public bool IsPriceListAssigned(int[] pricelistIds)
        {
            var list = Utils.ToIdTable(pricelistIds);
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@pricelist_ids", System.Data.SqlDbType.Structured, list);
            SqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
            SqlParameters.AddInputOutputParameter("@isassigned", System.Data.SqlDbType.Bit, 0);
            this.Execute_StoredProcedure("UmpIsPriceListAssigned", SqlParameters);
            return (bool)SqlParameters[SqlParameters.Count - 1].Value;
        }

        public EDBResult DeletePriceList(int priceListId)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@pricelist_id", System.Data.SqlDbType.Int, priceListId);
            SqlParameters.AddInputOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
            this.Execute_StoredProcedure("UmpDeletePriceList", SqlParameters);
            return (EDBResult)SqlParameters[SqlParameters.Count - 1].Value;
        }
    }

    public class PriceListMaterializator : MaterializatorBase<PriceList>
    {
        /// <summary>
        /// Maps the current reader row to a PriceList with ReadObject.
        /// </summary>
        protected override PriceList ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<PriceList>();
        }
    }

    #endregion protected methods

}
