/*
 * Holds the progress section of a backup job read from JSON: files transferred, the delay reason
 * text, and an array of DataCopiedInfoDto, each holding a SrcCopyDto with copy id and name.
 * SrcCopyDto.CopyId is a plain int, so a missing key deserializes as 0 rather than null.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class BackupJobProgressInfoDto {
        [JsonProperty( "numOfFilesTransferred" )]
        public long? NumOfFilesTransferred {
            get;
            set;
        }

        [JsonProperty( "reasonForJobDelay" )]
        public string ReasonForJobDelay {
            get;
            set;
        }

        [JsonProperty( "dataCopiedInfo" )]
        public DataCopiedInfoDto[] DataCopiedInfo {
            get;
            set;
        }
    }

    public class  DataCopiedInfoDto {
        [JsonProperty( "srcCopy" )]
        public SrcCopyDto SrcCopy {
            get;
            set;
        }
    }

    public class SrcCopyDto {
        [JsonProperty( "copyId" )]
        public int CopyId {
            get;
            set;
        }

        [JsonProperty( "copyName" )]
        public string CopyName {
            get;
            set;
        }
    }
}
