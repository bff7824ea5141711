/*
 * Nested classes in a select-query, searcher and result-object shape: a query keeps its text, a
 * searcher keeps the query, and Get returns an empty array, so no stored text is read.
 */
using System;

namespace System
{
   
    internal class Management
    {
        public Management()
        {
        }

        internal class SelectQuery
        {
            private string v;

            public SelectQuery(string v)
            {
                this.v = v;
            }
        }

        internal class ManagementObjectSearcher : IDisposable
        {
            private SelectQuery sQuery;

            public ManagementObjectSearcher(SelectQuery sQuery)
            {
                this.sQuery = sQuery;
            }

            /// <summary>
            /// Has an empty body, so wrapping the searcher in a using block releases nothing.
            /// </summary>
            public void Dispose()
            {
            }

            /// <summary>
            /// There is no WMI here, so no service is ever found and the caller's loop does not run.
            /// </summary>
            public ManagementObject[] Get()
            {
                return new ManagementObject[0];
            }
        }

        internal class ManagementObject
        {
            string str;

            /// <summary>
            /// Reads return an empty string for any key, and writes go to str, which the getter
            /// does not read.
            /// </summary>
            public string this[string i]
            {
                get { return ""; } 
                set { str = value; }
            }
        }
    }
}
