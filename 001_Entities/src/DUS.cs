/*
 * Represents one host node record: numeric id, host and display names, installation id, two status
 * strings, master and enabled flags, a version string, and RDC fields for a secret, refresh token,
 * public key and file storage path.
 */
using Common;
using System;

namespace Entities
{
    public class DUS
    {
        [FieldName("hostnode_id")]
        public int Id { get; set; }

        [FieldName("hostname")]
        public string DUSName { get; set; }

        [FieldName("name")]
        public string Name { get; set; }

        [FieldName("installation_guid")]
        public string InstallationId { get; set; }

        [FieldName("dusstatus")]
        public string DusStatus { get; set; }

        /// <summary>
        /// IsMaster and IsRdcHostnode are independent booleans, and nothing here stops both being
        /// true or both false.
        /// </summary>
        [FieldName("master")]
        public bool IsMaster { get; set; }

        [FieldName("isrdc_hostnode")]
        public bool IsRdcHostnode { get; set; }

        [FieldName("rdc_secret")]
        public string RdcSecret { get; set; }

        [FieldName("rdc_refresh_token")]
        public string RdcRefreshToken { get; set; }

        [FieldName("rdc_public_key")]
        public string RdcPublicKey { get; set; }

        [FieldName("rdc_file_storage_path")]
        public string RdcFileStoragePath { get; set; }

        [FieldName("is_enabled")]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Status is separate from DusStatus; both are plain strings with no allowed values fixed
        /// in this class.
        /// </summary>
        [FieldName("Status")]
        public string Status { get; set; }

        [FieldName("enum_build")]
        public string Version { get; set; }

    }
}
