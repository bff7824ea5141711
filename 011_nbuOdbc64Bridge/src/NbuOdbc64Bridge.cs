/*
 * A console program that reads storage unit rows over ODBC and writes them to a delimited text
 * file, reporting success or failure through the exit code. Main checks the arguments and builds
 * an NBU64, whose Start runs GetStorageUnit and then SaveStorageUnit, stopping at the first
 * failure. Every status goes through ReturnCode, which sets Environment.ExitCode as well as
 * returning the value. TraceLog sends each message to both the shared trace source and the
 * console.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;

namespace nbuOdbc64Bridge
{
    /// <summary>
    /// These values are returned as process exit codes, and success is not zero, so a caller must
    /// compare against Okay rather than zero.
    /// </summary>
    internal enum ProgramStatus
    {
        Error = -101,
        MissingArgs = -102,
        Okay = 0x265
    }

    class NBU64
    {
        #region Properties

        private string ConnectionString
        {
            get;
            set;
        }
        private string DataStorePath
        {
            get;
            set;
        }
        private int Timeout
        {
            get;
            set;
        }

        #endregion

        #region Static main and methods

        static int Main(string[] args)
        {
            // Starts as Error so that any path that does not set a code still reports failure.
            int returnCode = ReturnCode(ProgramStatus.Error);
            TraceLog("NbuOdbc64Bridge: getting command arguments.");

            // At least two arguments are required, and a third is read as the timeout; any further
            // arguments are ignored.
            if (args != null && args.Count() > 1)
            {
                var timeout = string.Empty;
                if (args.Count() > 2)
                {
                    timeout = args[2];
                }

                NBU64 program = new NBU64(args[0], args[1], timeout);
                returnCode = program.Start();
            }
            else
            {
                TraceLog("Usage: NbuOdbc64Bridge.exe <connection string> <datastore file path> [optional <database connection timeout in seconds>");
                returnCode = ReturnCode(ProgramStatus.MissingArgs);
            }

            var resultMessageBuilder = new StringBuilder("NbuOdbc64Bridge completed");
            if (returnCode != (int) ProgramStatus.Okay)
                resultMessageBuilder.Append(" with error");
            resultMessageBuilder.Append(".");
            TraceLog(resultMessageBuilder.ToString());

            return returnCode;
        }

        private static int ReturnCode(ProgramStatus status)
        {
            var code = status;
            // Setting ExitCode as well as returning the value makes the process report the same
            // status either way.
            Environment.ExitCode = (int)code;
            return (int)code;
        }

        static void TraceLog(string message)
        {
            var source = NbuBridgeTrace.TraceSource;

            // The placeholders are out of order on purpose: {1} is the timestamp, {2} the message,
            // and {0} a trailing newline, so "Saving..." becomes "<time>: Saving...<newline>".
            var msgTemplate = "{1}: {2}{0}";
            var msg = string.Format(msgTemplate, Environment.NewLine, DateTime.Now, message);
            source.TraceInformation(msg);
            Console.WriteLine(msg);
        }

        #endregion

        #region Contructors. Main loop and helpers

        private NBU64(string connectionString, string dataStorePath, string timeoutString)
        {
            this.ConnectionString = connectionString;
            this.DataStorePath = dataStorePath;

            // The timeout defaults to 60 seconds and can only be raised: "30" stays 60, "120"
            // becomes 120, and an empty or non-numeric string stays 60.
            this.Timeout = 60;
            int newTimeout;
            if (int.TryParse(timeoutString, out newTimeout) && (newTimeout > this.Timeout))
            {
                this.Timeout = newTimeout;
            }
        }

        private int Start()
        {
            DataTable table;

            // Saving runs only after a successful fetch, and a failure at either step returns
            // Error without trying the other.
            var getStu = this.GetStorageUnit(out table);
            if (!getStu)
            {
                return ReturnCode(ProgramStatus.Error);
            }

            var saveStu = this.SaveStorageUnit(table);
            if (!saveStu)
            {
                return ReturnCode(ProgramStatus.Error);
            }

            return ReturnCode(ProgramStatus.Okay);
        }

        private bool GetStorageUnit
            ( out DataTable dataTable )
        {
            TraceLog("Getting storage unit ...");

            var returnValue = false;
            // The table is assigned before the query runs, so the caller gets a non-null table
            // even when the fetch fails.
            dataTable = new DataTable();

            // Every join is a LEFT OUTER JOIN, so each storage unit is kept. A missing host or
            // mount point is replaced by the placeholder strings that are written to the file.
            var selectCommand = new StringBuilder( "SELECT stu.StorageUnitType, stu.RobotType, stu.RobotNumber, stu.StorageUnitName \r\n" +
                                                            ", coalesce(m.MachinePrimaryName, '_STU_NO_DEV_HOST_') as MediaServerName \r\n" +
                                                            ", coalesce(mp.MountPoint, '*NULL*') as MountPoint \r\n" +
	                                                  "FROM emm_main.emm_storageunit stu ");
            selectCommand.Append( "LEFT OUTER JOIN emm_main.emm_diskgroup_storageunit dg_stu \r\n" +
		                                "ON stu.StorageUnitKey = dg_stu.StorageUnitKey \r\n" +
                                      "LEFT OUTER JOIN emm_main.emm_diskgroup dg \r\n" +
		                                "ON dg_stu.DiskGroupKey = dg.DiskGroupKey ");
            // This filter sits inside the ON clause of the disk group join, so a row that fails it
            // keeps its storage unit with null disk group columns instead of being dropped.
            selectCommand.Append(  "  AND dg.flags = 127953 \r\n" +
                                      "LEFT OUTER JOIN emm_main.emm_diskvolume dv \r\n" +
		                                "ON dv.DiskGroupKey = dg.DiskGroupKey \r\n" +
	                                  "LEFT OUTER JOIN emm_main.emm_diskvolumemountpoint mp \r\n" +
		                                "ON mp.DiskVolumeKey = dv.DiskVolumeKey ");
            // The machine key is chosen per row: StorageUnitType 0 uses the key from the storage
            // unit/machine link, and any other type uses the unit's MediaServerKey.
            selectCommand.Append(  "LEFT OUTER JOIN emm_main.emm_storageunit_machine stum \r\n" +
		                                "ON stum.StorageUnitKey = stu.StorageUnitKey \r\n" +
                                      "LEFT OUTER JOIN emm_main.emm_machine m \r\n" +
		                                "ON m.MachineKey  = \r\n" +
	                                    "CASE \r\n" +
		                                    "WHEN StorageUnitType = 0 THEN stum.MachineKey \r\n" +
		                                    "ELSE stu.MediaServerKey \r\n" +
	                                    "END \r\n" +
                                "");

            using (var connection = new OdbcConnection(this.ConnectionString))
            {
                try
                {
                    var cmd = new OdbcDataAdapter(selectCommand.ToString(), connection);
                    // The timeout must be set before Open for it to apply to the connection
                    // attempt.
                    connection.ConnectionTimeout = this.Timeout;
                    connection.Open();
                    cmd.Fill(dataTable);
                    returnValue = true; ;
                }
                catch (OdbcException ex)
                {
                    TraceLog(string.Format("Error while getting storage unit:{1}{0}", Environment.NewLine, ex.Message));
                }
            }

            return returnValue;
        }

        private bool SaveStorageUnit( DataTable dataTable )
        {
            TraceLog("Saving storage unit data ...");

            var returnValue = false;

            StreamWriter stream = null;
            try
            {
                // An existing file is truncated, and a new one is created otherwise. Any failure,
                // such as a missing directory, is logged and leaves the stream null.
                if (File.Exists(DataStorePath))
                {
                    stream = new StreamWriter(
                        new FileStream(DataStorePath, FileMode.Truncate, FileAccess.Write));
                }
                else
                {
                    stream = new StreamWriter(
                        new FileStream(DataStorePath, FileMode.CreateNew, FileAccess.Write));
                }
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("Failed opening data store:{0}, with error:{1}", DataStorePath, ex.Message));
            }

            if (stream == null)
            {
                TraceLog(string.Format("Failed opening data store:{0}. Stream writer is null", DataStorePath));
                return returnValue;
            }

            if ((dataTable == null) || (dataTable.Rows == null))
            {
                TraceLog("No storage unit data found");
                return returnValue;
            }

            try
            {
                // Set before the loop, so a table with zero rows still counts as success and
                // leaves an empty file.
                returnValue = true;
                foreach (DataRow row in dataTable.Rows)
                {
                    var stuType = row["StorageUnitType"].ToString();
                    var robotType = row["RobotType"].ToString();
                    var robotNum = row["RobotNumber"].ToString();
                    var ms = row["MediaServerName"].ToString();
                    var stu = row["StorageUnitName"].ToString();
                    var mountPoint = row["MountPoint"].ToString();

                    // Fields are wrapped in "; ;" separators, and the name comes before the media
                    // server, unlike the query order. For example: "; ;0; ;8; ;0; ;stu1; ;host1;
                    // ;*NULL*; ;".
                    stream.WriteLine(string.Format("; ;{0}; ;{1}; ;{2}; ;{3}; ;{4}; ;{5}; ;",stuType, robotType, robotNum, stu, ms, mountPoint));
                }
            }
            catch (IOException ex)
            {
                returnValue = false;
                TraceLog(string.Format("Fail to save storage unit with error:{0}", ex.Message));
            }
            finally
            {
                // Close runs after both a successful write and an IOException, which flushes
                // whatever was written.
                stream.Close();
            }

            return returnValue;
        }

        #endregion
    }
}
