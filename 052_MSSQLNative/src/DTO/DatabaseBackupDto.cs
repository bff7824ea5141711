/*
 * Holds one row from either the backup-history query or the restore-history query in
 * MSSQLConstants. Its snake_case property names equal the column aliases of both queries, which
 * select the same 22 aliases. The value-type properties are nullable because each query fills the
 * other's columns with null literals.
 */
using System;

namespace MSSQLNative.DTO
{
    public class DatabaseBackupDto
    {
        public long backup_set_id { get; set; }
        public string name { get; set; }
        public string server_name { get; set; }
        public DateTime? backup_start_date { get; set; }
        public DateTime? backup_finish_date { get; set; }
        public DateTime? expiration_date { get; set; }
        public decimal? overall_backup_size { get; set; }
        public string database_name { get; set; }
        public string user_name { get; set; }
        /// <summary>
        /// Backup rows put the backupset type value here, and restore rows put restorehistory
        /// restore_type here.
        /// </summary>
        public string backup_level { get; set; }
        public byte? device_type { get; set; }
        public int? database_version { get; set; }
        public string target_file_name { get; set; }
        public decimal? target_file_size { get; set; }
        public decimal? target_file_backup_size { get; set; }
        public string target_file_type { get; set; }
        public string error_message { get; set; }
        public DateTime? restore_date { get; set; }
        public DateTime? stop_at { get; set; }
        public int? restore_history_id { get; set; }
        public string file_guid { get; set; }
        public string physical_device_name { get; set; }
    }
}
