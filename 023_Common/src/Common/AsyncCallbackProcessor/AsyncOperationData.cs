/*
 * Carries the delegate, its arguments and the operation GUID to AsyncExecutor.
 */
using System;

namespace Common.AsyncCallbackProcessor
{
    public class AsyncOperationData
    {
        public Delegate Method { get; set; }
        public object[] MethodData { get; set; }
        public Guid OperationGuid { get; set; }
    }
}
