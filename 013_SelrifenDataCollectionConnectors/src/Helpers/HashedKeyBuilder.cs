/*
 * Turns a call's attempt number, path and parameters into a fixed-length key by hashing one
 * canonical string with SHA-256.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Selrifen.DataCollection.Connectors.Helpers;

public static class HashedKeyBuilder
{
    public static string BuildKey(int attempt, string path, IDictionary<string, string> parameters)
    {
        // Sorting by key makes the result independent of dictionary order. For example, attempt 1,
        // path "users" and {b=2, a=1} give "1/users:a=1,b=2", and an empty dictionary gives
        // "1/users:".
        var sortedParams = string.Join(",", parameters.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}"));
        var raw = $"{attempt}/{path}:{sortedParams}";
        using SHA256 sha256 = SHA256.Create();
        var bytes = Encoding.UTF8.GetBytes(raw);
        var hash = sha256.ComputeHash(bytes);
        var sb = new StringBuilder();
        // Each of the 32 hash bytes becomes two uppercase hex digits, so the key is always 64
        // characters long.
        foreach (var b in hash)
            sb.Append(b.ToString("X2"));
        return sb.ToString();
    }
}
