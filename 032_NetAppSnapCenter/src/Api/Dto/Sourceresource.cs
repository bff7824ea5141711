namespace NetAppSnapCenter.Api.Dto
{
    /// <summary>
    /// A resource a clone was made from (ReportCloneDto.SourceResources).
    /// </summary>
    public class Sourceresource
    {
        public string Name { get; set; }
    }
}
