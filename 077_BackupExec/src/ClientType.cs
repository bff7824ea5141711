/*
 * Lists three client kinds, PHYSICAL, VMWARE and HYPERV, as an enum nested in ClientType.
 */
using System;

namespace BackupExec { 
    class ClientType{
        public enum Type
        {
            PHYSICAL,
            VMWARE,
            HYPERV
        }
    }
}
