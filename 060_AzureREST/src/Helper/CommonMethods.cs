/*
 * Shared helpers for turning exceptions into timestamped text, extension methods on ConcurrentBag
 * and string, and VM name normalization. AsCustomCmdbClients maps clients through an external
 * mapper, then runs NormalizeVmName over three name fields of each result.
 */
using AzureREST.Api.Dto;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

namespace AzureREST.Helper
{
    internal static class CommonMethods
    {
        /// <summary>
        /// Flattens nested AggregateExceptions, then follows each inner exception's InnerException
        /// chain, writing every non-empty message on its own line. For example, an aggregate
        /// holding A, whose inner exception is B, yields "A", newline, "B", newline.
        /// </summary>
        private static string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();
            foreach (Exception ex in aggEx.Flatten().InnerExceptions)
            {
                Exception? sourceEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(sourceEx.Message))
                        sb.AppendLine(sourceEx.Message);

                    sourceEx = sourceEx.InnerException;
                } while (sourceEx != null);
            }
            return sb.ToString();
        }

        public static string GetDefaultExceptionMessage(Exception ex, string preMessage = "")
        {
            // The result is a newline, then the current UTC time in the round-trip "o" format,
            // then ": ", then the message text.
            string exceptionMessage = ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message;

            return Environment.NewLine + DateTime.UtcNow.ToString("o") + ": " + exceptionMessage;
        }

        /// <summary>
        /// Items are added one at a time, so the range as a whole is not atomic; other threads'
        /// adds can interleave with it.
        /// </summary>
        public static void AddRange<T>(this ConcurrentBag<T> bag, IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                bag.Add(item);
            }
        }

        /// <summary>
        /// Null or empty input is returned unchanged rather than becoming a lone "/". For example,
        /// "a/b" becomes "a/b/" and "a/b/" stays as is.
        /// </summary>
        public static string AddTrailingSlash(this string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            if (url.EndsWith("/"))
            {
                return url;
            }

            return url + "/";
        }

        /// <summary>
        /// True when the text equals the value or contains it, ignoring case; false for null text.
        /// </summary>
        public static bool EqualsOrContainsIgnoreCase(this string text, string value)
        {
            // An empty value always yields true for non-null text, because IndexOf of an empty
            // string returns 0.
            return text != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Keeps the part before the first backslash or forward slash, so "vm01\inst" becomes
        /// "vm01". A slash at index 0 is not cut, because the test is &gt; 0, so "/x" stays
        /// unchanged. Null or whitespace input is returned as is.
        /// </summary>
        public static string NormalizeVmName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return name;
            int iSlash = name.IndexOfAny(new[] { '\\', '/' });
            if (iSlash > 0) return name.Substring(0, iSlash);
            return name;
        }

        public static IList<Selrifen.ManagedAPI.CmdbClient> AsCustomCmdbClients(this IList<Selrifen.ManagedAPI.Client> clients)
        {
            var cmdbClients = Selrifen.ManagedAPI.SelrifenEntityMapper.AsCmdbClients(clients);
            foreach (var cmdbClient in cmdbClients)
            {
                // Normalization runs after mapping, so all three name fields lose any path-like
                // suffix.
                cmdbClient.CmdbBackupClientName = NormalizeVmName(cmdbClient.CmdbBackupClientName);
                cmdbClient.CmdbClientRecordId = NormalizeVmName(cmdbClient.CmdbClientRecordId);
                cmdbClient.ClientNickName = NormalizeVmName(cmdbClient.ClientNickName);
            }


            return cmdbClients;
        }
    }
}
