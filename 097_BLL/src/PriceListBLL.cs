/*
 * Exposes price list lookup, save, delete and an assignment check as static methods. Each one
 * forwards directly to the shared PriceListDAL.Instance and returns its result unchanged, with no
 * checks or caching of its own.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Entities;
using DAL;

namespace BLL
{
    public class PriceListBLL
    {
        public static List<PriceList> GetAllPriceLists(String filter)
        {
            return PriceListDAL.Instance.GetAllPriceLists(filter);
        }

        public static PriceList GetPriceListById(int priceListId)
        {
            return PriceListDAL.Instance.GetPriceListById(priceListId);
        }

        public static EDBResult SavePriceList(PriceList pl)
        {
            return PriceListDAL.Instance.SavePriceList(pl);
        }

        /// <summary>
        /// Takes several ids in one call. The DAL's answer is returned as is.
        /// </summary>
        public static bool IsPriceListAssigned(int[] pricelistIds)
        {
            return PriceListDAL.Instance.IsPriceListAssigned(pricelistIds);
        }

        public static EDBResult DeletePriceList(int priceListId)
        {
            return PriceListDAL.Instance.DeletePriceList(priceListId);
        }
    }
}
