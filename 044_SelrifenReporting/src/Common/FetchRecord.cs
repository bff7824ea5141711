/*
 * Declares a callback that receives a Stream and returns a bool.
 */
using System.IO;

namespace Common
{
    public delegate bool FetchRecord(Stream writer);
}
