namespace Selrifen.Rubrik.Api.Internal
{
    public partial interface IRubrikInternalApiClient
    {
    }
}
