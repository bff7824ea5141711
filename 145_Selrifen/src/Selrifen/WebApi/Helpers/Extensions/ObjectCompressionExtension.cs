/*
 * Round-trips any object through UTF-8 JSON and GZip: Compress serializes with default
 * System.Text.Json options and then gzips, and Decompress reverses both steps into the requested
 * type.
 */
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace Selrifen.WebApi.Helpers.Extensions
{

    public static class ObjectCompressionExtension
    {
        public static byte[] Compress(this object obj)
        {
            var bytes = JsonSerializer.SerializeToUtf8Bytes(obj);
            using var ms = new MemoryStream();
            // The GZipStream must be disposed before ToArray, because disposing writes the final
            // block and trailer; ToArray still works on the MemoryStream after it is closed.
            using (var gzip = new GZipStream(ms, CompressionLevel.Optimal))
            {
                gzip.Write(bytes, 0, bytes.Length);
            }
            return ms.ToArray();
        }

        public static T? Decompress<T>(this byte[] bytes)
        {
            using var ms = new MemoryStream(bytes);
            using var outputStream = new MemoryStream();
            using (var gzip = new GZipStream(ms, CompressionMode.Decompress))
            {
                gzip.CopyTo(outputStream);
            }
            return JsonSerializer.Deserialize<T>(outputStream.ToArray());
        }
    }
}
