/*
 * Minimal identity of a storage system: id, name and type strings.
 */
namespace PowerProtectDM.Api.Dto
{
    public class StorageSystemsDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }    
    }
}
