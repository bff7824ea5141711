/*
 * Turns a token response into a parsed object of type T only when it has data and succeeded;
 * otherwise it returns null.
 */
namespace Cohesity.Factory
{
    public class ObjectFactory
    {
        public T Factory<T>(TokenResponse tokenResponse)
            where T : class, new()
        {
            return tokenResponse.HasData() && tokenResponse.Success ? 
                parserJson.Parse<T>(tokenResponse.Token) : null;
        }
        private ParserJson parserJson = new ParserJson();
    }
}
