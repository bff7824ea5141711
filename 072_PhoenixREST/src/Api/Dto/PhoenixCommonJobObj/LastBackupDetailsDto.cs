/*
 * Pairs a job ID with its status text; several backup set types share it.
 */
namespace PhoenixREST.Api.Dto.PhoenixCommonJobObj
{
    public class LastBackupDetailsDto
    {
        public long jobID { get; set; }
        public string status { get; set; }
    }
}
