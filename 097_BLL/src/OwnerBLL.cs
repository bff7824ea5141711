/*
 * Read-only pass-throughs to the owner data layer that fetch one owner by id or the full list,
 * with no checks added here.
 */
using System.Collections.Generic;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    public class OwnerBLL
    {
        #region Read Only Methods

        public static Owner GetOwnerById(int id)
        {
            return OwnerDAL.Instance.GetOwnerById (id);
        }

        public static List<Owner> GetOwners()
        {
            return OwnerDAL.Instance.GetOwners();
        }

        #endregion Read Only Methods
    }
}
