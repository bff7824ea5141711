/*
 * Reads the executable path of an installed Windows service through the Service Control Manager.
 * GetFullPath opens the local manager and then the named service, asks QueryServiceConfig to fill
 * a fixed 4096-byte unmanaged buffer, maps the start of that buffer onto QUERY_SERVICE_CONFIG, and
 * copies out the string that lpBinaryPathName points to. The struct's pointer fields point into
 * that same buffer, so the string has to be copied before the buffer is freed.
 */
using System;
using System.Runtime.InteropServices;

namespace PelroRix
{
    /// <summary>
    /// Sequential layout mirrors the native record, so the field order and widths here must match
    /// it exactly for PtrToStructure to read the right offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct QUERY_SERVICE_CONFIG
    {
        public uint dwServiceType;
        public uint dwStartType;
        public uint dwErrorControl;
        /// <summary>
        /// The string fields are pointers, not strings; no CharSet is given on the imports, so the
        /// ANSI entry points run and the text is read back with PtrToStringAnsi.
        /// </summary>
        public IntPtr lpBinaryPathName;
        public IntPtr lpLoadOrderGroup;
        public uint dwTagId;
        public IntPtr lpDependencies;
        public IntPtr lpServiceStartName;
        public IntPtr lpDisplayName;
    }

    class LibWrap
    {
            [DllImport("advapi32.dll")]
            public static extern int QueryServiceConfig(IntPtr hService, IntPtr lpServiceConfig, Int32 cbBufSize, ref UInt32 pcbBytesNeeded);

            [DllImport("advapi32.dll")]
            public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, UInt32 dwDesiredAccess);

            [DllImport("advapi32.dll")]
            public static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, Int32 dwDesiredAccess);

            [DllImport("Kernel32.dll")]
            public static extern uint GetLastError();

            public static string GetFullPath(string strServiceName)
            {
                string strReturnString=string.Empty;

                UInt32 dwBytesNeeded;
                IntPtr sc_handle;
                IntPtr qscPtr;
                UInt32 err;

                sc_handle = OpenService(
                            OpenSCManager(null, null, 1),     			//# local computer
                            strServiceName,                     		//# service name
                            0x80000000);                                //# desired access
                      
                // A zero handle means the open failed; the Win32 error code is put into the
                // exception text.
                if (sc_handle.ToInt32() == 0) 
                {
                    //# Get failure code
				    err = GetLastError();
                    throw new Exception("GetFullPath(): ERROR " + err.ToString() + "\n");
                }

                qscPtr = Marshal.AllocCoTaskMem(4096);
                dwBytesNeeded = 0;

                // A zero return means failure, including a configuration larger than the 4096
                // bytes handed over, and that case also ends in an exception.
                if (QueryServiceConfig(sc_handle, qscPtr, 4096, ref dwBytesNeeded) == 0)
                {
                    //# Get failure code
				    err = GetLastError();
                    throw new Exception("GetFullPath(): ERROR " + err.ToString() + "\n");
                }

                QUERY_SERVICE_CONFIG qsc = (QUERY_SERVICE_CONFIG)Marshal.PtrToStructure(qscPtr, 
                  typeof(QUERY_SERVICE_CONFIG));
                
                // This copy must happen before FreeCoTaskMem, because the pointer refers into the
                // buffer freed next.
                strReturnString=Marshal.PtrToStringAnsi(qsc.lpBinaryPathName);

                Marshal.FreeCoTaskMem(qscPtr);

                return strReturnString;
            } // GetFullPath
    }
}
