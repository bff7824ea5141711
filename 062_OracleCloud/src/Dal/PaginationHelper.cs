/*
 * Gathers every page of a token-paged API call into one list. The caller's function receives the
 * current token, null on the first call, and returns that page's items plus the next token.
 * Looping stops once the token is null, empty or whitespace.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OracleCloud.Dal
{
    public static class PaginationHelper
    {
        public static async Task<List<T>> HandlePagination<T>(System.Func<string, Task<(List<T> data, string nextPageToken)>> apiFunc) where T : class
        {
            List<T> result = new List<T>();
            string nextPageToken = null;

            // The first page is fetched unannounced, so later pages log #2, #3 and onward.
            int pageNumber = 1;

            do
            {
                (List<T> data, string token) pageResult = await apiFunc(nextPageToken);

                result.AddRange(pageResult.data);
                nextPageToken = pageResult.token;

                if (nextPageToken != null)
                {
                    OracleCloud.Common.Utils.LogInfo("Collecting page #{0}...", ++pageNumber);
                }
            }
            while (!string.IsNullOrWhiteSpace(nextPageToken));

            return result;
        }
    }
}
