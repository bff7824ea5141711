namespace NetAppSnapCenter.Api.Dto
{
    /// <summary>
    /// The resource a restore job restored (ReportRestoreDto.Resource).
    /// </summary>
    public class ReportRestoreResource
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
