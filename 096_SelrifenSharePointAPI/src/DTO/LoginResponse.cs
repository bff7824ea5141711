namespace Selrifen.SharePointAPI.DTO
{
    /// <summary>
    /// Token reply of the client-credentials request, with the outcome Login sets on it.
    /// </summary>
    public class LoginResponse
    {
        public string access_token { get; set; }
        public bool success { get; set; }
        public string messageError { get; set; }
    }
}
