/*
 * Holds the detail section of a backup job as read from JSON by Newtonsoft.Json, with each
 * property bound to the key in its JsonProperty attribute. Byte counts are nullable longs, so a
 * missing key stays null rather than becoming zero. The nested XmlJobInfoDto and BkpJobInfoDto
 * lead down to the job's client groups.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class BackupJobDetailInfoDto {
        [JsonProperty( "sizeOfMediaOnDisk" )]
        public long? SizeOfMediaOnDisk {
            get;
            set;
        }
        [JsonProperty( "failures" )]
        public string Failures {
            get;
            set;
        }

        [JsonProperty( "compressedBytes" )]
        public long? CompressedBytes {
            get;
            set;
        }

        [JsonProperty( "unCompressedBytes" )]
        public long? UnCompressedBytes {
            get;
            set;
        }

        [JsonProperty( "dataXferedNetwork" )]
        public long? DataXferedNetwork {
            get;
            set;
        }

        [JsonProperty( "xmlJobInfo" )]
        public XmlJobInfoDto XmlJobInfo {
            get;
            set;
        }
    }

    /// <summary>
    /// Only a nesting level; any step of XmlJobInfo, BkpJobInfo or ClientGroups can be null when
    /// its key is absent.
    /// </summary>
    public class XmlJobInfoDto {
        [JsonProperty( "bkpJobInfo" )]
        public BkpJobInfoDto BkpJobInfo {
            get;
            set;
        }
    }

    public class BkpJobInfoDto {
        [JsonProperty( "clientGroups" )]
        public ClientGroupDto[] ClientGroups {
            get;
            set;
        }
    }
    
}
