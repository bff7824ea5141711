/*
 * Loads the available virtual machines through the base list helper, with VmMaterializator mapping
 * each row to a VM. The class exposes one shared instance, created by a nested holder class.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using Entities;
using Entities.VmClientMapping;

namespace DAL.VmClientMapping
{
    public class VmDAL : ItemDAO<VM, VmMaterializator>
    {
        private VmDAL()
        {
        }
        public static VmDAL Instance
        {
            get
            {
                return VmDALCreator.instance;
            }
        }
        public List<VM> GetAvailableVM()
        {
            Log.Debug($"VmDAL GetAvailableVM");
            return Execute_GetList("GetAllAvailableVMachines");
        }
        /// <summary>
        /// Holding the instance in a nested class delays construction until Instance is first read.
        /// </summary>
        private class VmDALCreator
        {
            /// <summary>
            /// The instance
            /// </summary>
            internal static readonly VmDAL instance = new VmDAL();
        }
    }
    public class VmMaterializator : MaterializatorBase<VM>
    {
        protected override VM ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<VM>();
        }
    }
}
