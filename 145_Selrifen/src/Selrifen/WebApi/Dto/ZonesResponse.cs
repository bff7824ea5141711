namespace Selrifen.WebApi.Dto
{
    /// <summary>
    /// ZoneId is a string rather than an int.
    /// </summary>
    public class ZonesResponse
    {
        public string? ZoneName { get; set; }
        public string? ZoneId { get; set; }
    }
}
