namespace AzureREST.Api.Dto
{
    /// <summary>
    /// The envelope every Azure Resource Manager resource is returned in: its full id
    /// (/subscriptions/{s}/resourceGroups/{rg}/providers/{namespace}/{type}/{name}), name, type,
    /// region and kind. The DTOs of the single resource types add their own properties object.
    /// </summary>
    public class BaseAzureResourceDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string location { get; set; }
        public string kind { get; set; }

        /// <summary>
        /// The segment after "resourceGroups" in the id, or an empty string when the id has none.
        /// </summary>
        public string GetResourceGroupName()
        {
            string[] idParts = (this.id ?? string.Empty).Split('/');
            for (int i = 0; i + 1 < idParts.Length; i++)
            {
                if (string.Compare(idParts[i], "resourceGroups", ignoreCase: true) == 0)
                {
                    return idParts[i + 1];
                }
            }

            return string.Empty;
        }
    }
}
