using System;

namespace Cmdb.RestClient.Models
{
    /// <summary>
    /// Resquet Rest response default Implementation for Ony object
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RESTSingleResponse<T> : RESTResponse, IRestSingleResponse<T>
    {
        /// <summary>
        /// Object Result
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// Number of Result, 0 or 1
        /// </summary>
        public int ResultCount
        {
            get
            {
                // For a value type T, Result is never null, so the count is always 1.
                if (Result == null)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Messages
        /// </summary>
        public string[] Messages { get; set; }

        /// <summary>
        /// Return Code
        /// </summary>
        public int ReturnCode { get; set; }
    }
}
