#region

using System;
using System.Reflection;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>
    ///         A pipe stream implementation that consumes a record fetcher delegate to fetch stream data and pipes it to an
    ///         output stream.
    ///     </para>
    /// </summary>
    public class DelegatePipeStream<T> : PipeStream
    {
        private T writer;
        private readonly RecordFetcher<T> fetch;
        private readonly MethodInfo flushMethod;

        public DelegatePipeStream(RecordFetcher<T> fetchMethod)
        {
            fetch = fetchMethod;
            writer = (T)Activator.CreateInstance(typeof(T), buffer);
            flushMethod = writer.GetType()
                .GetMethod("Flush",
                    BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Instance);
        }

        protected override bool FetchRecord()
        {
            if (fetch == null)
            {
                return false;
            }

            bool success = fetch(writer);

            if (flushMethod != null)
            {
                flushMethod.Invoke(writer, null);
            }

            return success;
        }
    }
}
