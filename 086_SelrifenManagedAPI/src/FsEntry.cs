/*
 * Abstract file entry exposing optional metadata through Stat and a readable stream.
 */
namespace Selrifen.ManagedAPI;

using System.IO;

public abstract class FsEntry
{
    public abstract STAT? Stat { get; }
    public abstract Stream Open();
}
