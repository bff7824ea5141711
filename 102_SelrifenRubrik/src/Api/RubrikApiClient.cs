namespace Selrifen.Rubrik.Api
{
    public partial class RubrikApiClient
    {
    }
}
