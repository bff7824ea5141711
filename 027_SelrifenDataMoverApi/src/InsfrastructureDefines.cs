/*
 * Gives the path, in the app's base directory, of the XML documentation file named after this
 * assembly, which Swagger generation reads.
 */
namespace Selrifen.DataMover.Api;

public static class InsfrastructureDefines
{
    public static string XmlCommentsFilePath
    {
        get
        {
            string? baseDirectory = AppContext.BaseDirectory;
            string xmlFile = typeof(InsfrastructureDefines).Assembly.GetName().Name + ".xml";
            return Path.Combine(baseDirectory, xmlFile);
        }
    }
}
