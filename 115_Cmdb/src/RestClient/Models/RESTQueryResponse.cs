using System.Collections.Generic;

namespace Cmdb.RestClient.Models
{
    /// <summary>
    /// Resquet Rest response default Implementaion for Collectin of objects
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RESTQueryResponse<T> : RESTResponse, IRestQueryResponse<T>
    {
        /// <summary>
        /// Result as list
        /// </summary>
        public ICollection<T> Result { get; set; }
        /// <summary>
        /// Result count
        /// </summary>
        public int ResultCount
        {
            get
            {
                // A Result that is set to null later still counts as 0.
                if (Result == null)
                {
                    return 0;
                }
                else
                {
                    return Result.Count;
                }
            }
        }

        public RESTQueryResponse()
        {
            this.Result = new List<T>();
        }
    }
}
