/*
 * Runs any delegate on a new thread of its own and keeps the outcome in a table keyed by an
 * operation GUID, so a client can start work in one call and poll for the result later. ExecMethod
 * and ExecAysncSqlMethod add an InProgress entry and then start a thread on AsyncExecutor.
 * AsyncExecutor stores the result or the error, then clears the entry's Thread to mark it
 * finished. The Get and Check methods read entries, and CancelCallback signals a running
 * operation's cancel event and drops its entry. Every table access locks the dictionary, and the
 * one shared instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Common.AsyncCallbackProcessor
{
    public class AsyncCallbackProcessor
    {
        protected AsyncCallbackProcessor()
        {
        }

        public static AsyncCallbackProcessor Instance
        {
            get { return AsyncCallbackProcessorCreator.instance; }
        }

        /// <summary>
        /// The explicit static constructor keeps the runtime from marking this holder
        /// beforefieldinit, so the instance is built on the first read of Instance, and type
        /// initialization runs that creation once.
        /// </summary>
        private class AsyncCallbackProcessorCreator
        {
            static AsyncCallbackProcessorCreator()
            {
            }

            internal static readonly AsyncCallbackProcessor instance = new AsyncCallbackProcessor();
        }

        public delegate void EndCallbackDelegate(IAsyncResult result);

        public delegate TReturn EndCallbackDelegate<out TReturn>(IAsyncResult result);

        /// <summary>
        /// An entry stays until GetCallbackData removes a finished one with null Data, or
        /// CancelCallback removes it; a result with non-null Data stays until it is cancelled.
        /// </summary>
        protected Dictionary<Guid, CallbackData> callbacksStates = new Dictionary<Guid, CallbackData>();
        /// <summary>
        /// Starts with two free slots out of a maximum of two, so at most two holders at a time.
        /// </summary>
        public Semaphore mailSemaphore = new Semaphore(2, 2);

        public void ExecMethod(Delegate method, Guid operationGuid, params object[] args)
        {
            var parseData = new AsyncOperationData
            {
                Method = method,
                MethodData = args,
                OperationGuid = operationGuid
            };

            var parseThread = new Thread(AsyncExecutor);
            // The entry is registered before Start so the worker always finds it; a GUID already
            // present makes Dictionary.Add throw, and the thread is then never started.
            RegisterCallback(operationGuid, parseThread, new AutoResetEvent(false));
            parseThread.Start(parseData);
        }

        public void ExecAysncSqlMethod(Delegate method, Guid operationGuid, AutoResetEvent cancelEvent, params object[] args)
        {
            var parseData = new AsyncOperationData
            {
                Method = method,
                MethodData = args,
                OperationGuid = operationGuid
            };

            var parseThread = new Thread(AsyncExecutor);
            // The caller's event is stored so CancelCallback can set it; nothing in this class
            // waits on it.
            RegisterCallback(operationGuid, parseThread, cancelEvent);
            parseThread.Start(parseData);
        }

        /// <summary>
        /// Asynchronously executes any method with any arguments;
        /// saves to CallbackData Data property class returned by the executed method, if there was no exceptions;
        /// saves to CallbackData ErrorMessage property Exception class's Message property, if there was an exception
        /// </summary>
        /// <param name="data">AsyncOperationData class, containing method to execute, method's arguments and method's GUID for reffering from client side</param>
        public void AsyncExecutor(object data)
        {
            var parseData = data as AsyncOperationData;
            if (parseData != null)
            {
                try
                {
                    // DynamicInvoke wraps an exception thrown by the target in a
                    // TargetInvocationException, so the catch below records the inner exception.
                    // Errors such as a wrong argument count have no inner exception and are
                    // recorded as they are.
                    var tmp = parseData.Method.DynamicInvoke(parseData.MethodData);
                    SetCallbackData(parseData.OperationGuid, null, "", tmp);
                }
                catch (Exception ex)
                {
                    SetCallbackData(parseData.OperationGuid, ex.InnerException != null ? ex.InnerException : ex, "",
                                    null);
                }

                // Clearing Thread marks the operation finished, and CancelCallback checks it
                // before signalling; if the entry was cancelled meanwhile, both this step and
                // SetCallbackData find nothing, and the result is dropped.
                lock (callbacksStates)
                {
                    if (callbacksStates.ContainsKey(parseData.OperationGuid))
                    {
                        callbacksStates[parseData.OperationGuid].Thread = null;
                    }
                }
            }
        }

        protected void RegisterCallback(Guid guid, Thread thread, AutoResetEvent cancelEvent)
        {
            lock (callbacksStates)
            {
                callbacksStates.Add(guid, new CallbackData(CallbackState.InProgress, thread, cancelEvent));
            }
        }

        /// <summary>
        /// A non-null ex sets Error and uses messageOverride, or ex.Message when the override is
        /// null or empty, and leaves Data untouched. A null ex sets Success and stores data, even
        /// null. Unknown GUIDs are ignored.
        /// </summary>
        public void SetCallbackData(Guid guid, Exception ex,string messageOverride, object data)
        {
            lock (callbacksStates)
            {
                if (callbacksStates.ContainsKey(guid))
                {
                    CallbackData cbData = callbacksStates[guid];
                    if (ex != null)
                    {
                        cbData.State = CallbackState.Error;
                        if (string.IsNullOrEmpty(messageOverride))
                        {
                            cbData.ErrorMessage = ex.Message;
                        }
                        else
                        {
                            cbData.ErrorMessage = messageOverride;
                        }
                    }
                    else
                    {
                        cbData.State = CallbackState.Success;
                        cbData.Data = data;
                    }
                }
            }
        }

        /// <summary>
        /// A finished entry with null Data (an error, or a success that returned null) is removed
        /// on this read, so a second call gets a fresh Success with null Data, the same answer an
        /// unknown GUID gets. Entries holding data are returned and not removed.
        /// </summary>
        public CallbackData GetCallbackData(Guid guid)
        {
            lock (callbacksStates)
            {
                if (callbacksStates.ContainsKey(guid))
                {
                    CallbackData cbData = callbacksStates[guid];

                    if (cbData.State != CallbackState.InProgress && cbData.Data == null)
                    {
                        callbacksStates.Remove(guid);
                    }

                    return cbData;
                }
            }

            return new CallbackData(CallbackState.Success);
        }

        //wrapper to prevent ServiceReference.Reference.cs changes in webui
        public object GetDataByOperationGuid(Guid operationGuid)
        {
            // Returns null while the operation is in progress or for an unknown GUID, and never
            // removes the entry.
            object data = null;
            lock (callbacksStates)
            {
                if (callbacksStates.ContainsKey(operationGuid) && 
                    callbacksStates[operationGuid].State != CallbackState.InProgress)
                {
                    data = callbacksStates[operationGuid].Data;
                }
            }
            return data;
        }

        public string CheckOperationError(Guid operationGuid)
        {
            // An empty string means no error was recorded: the GUID is unknown, the operation is
            // still running, or it succeeded.
            string error = "";
            lock (callbacksStates)
            {
                if (callbacksStates.ContainsKey(operationGuid))
                {
                    if (callbacksStates[operationGuid].State == CallbackState.Error)
                    {
                        error = callbacksStates[operationGuid].ErrorMessage;
                        if (String.IsNullOrEmpty(error))
                            error = "Unknown error";
                        Log.Error("Asynchronous GetReportData ERROR: " + error);
                    }

                }
            }

            return error;
        }

        public void CancelCallback(Guid operationGuid)
        {
            lock (callbacksStates)
            {
                if (callbacksStates.ContainsKey(operationGuid))
                {
                    // A null Thread means AsyncExecutor already finished, so there is nothing to
                    // signal; a running thread is only signalled, not stopped, and the entry is
                    // removed either way.
                    if (callbacksStates[operationGuid].Thread != null && callbacksStates[operationGuid].CancelEvent != null)
                    {
                        var cancelEvent = callbacksStates[operationGuid].CancelEvent;
                        cancelEvent.Set();
                    }

                    callbacksStates.Remove(operationGuid);
                }
            }
        }
    }
}
