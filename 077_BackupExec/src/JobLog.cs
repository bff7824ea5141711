/*
 * Holds a job log's text and file name; BexJob copies only the text.
 */
using System;
using System.Data.SQLite;

namespace BackupExec
{
    public class JobLog
    {
        public String JobLogText { get; set; }
        public String JobLogFileName { get; set; }
    }
}
