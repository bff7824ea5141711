using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Common
{
	/*
	  Helper class to support async methods that also a method overloads 
	  that accepts AsyncCallback and can be used as an iterator.
	  This allow us to write something like:

        public IEnumerable<IAsyncResult> SyncMethod(AsyncCallback callback, string stringParam, int intParam, object state)
        {
          while (condition)
          {
            // run asynchronous code here, for example yield return streamObj.BeginWrite(array, offset, size, innerCallback, null);
          }
        }

		Now SyncMethod can be called as an iterator which allows you to call other async methods inside, like writing
		normal synchronous methods:

		foreach (IAsyncResult r in SyncMethod(null, "Hello, world!", 555, null)) { }

		Calling SyncMethod as iterator looks little awkward, because we don't use its return value. This class allow
		us to make "cleaner" calls:

    imagine you changed SyncMethod as below:
    public IEnumerable<IAsyncResult> SyncMethod(AsyncCallback callback, string stringParam, int intParam, object state)
    {
      while (condition)
      {
        // run asynchronous code here, for example yield return streamObj.BeginWrite(array, offset, size, innerCallback, null);
        // then propogate the result to the caller like:
        yield return AsyncExecutor.Output(foo);
      }
    }

    calling this method can now be done like:

		object result = SyncMethod(null, "Hello, world!", 555, null).Execute()

	*/

    //
    // Summary:
    //     Represents an asynchronous call.
    internal class AsyncResult : IAsyncResult
    {
        //
        // Summary:
        //     Gets or sets the State information.
        public object AsyncState { get; set; }
        //
        // Summary:
        //     Gets or sets a System.Threading.WaitHandle instance that is used to block
        //     the thread until the asynchronous operation is complete.
        public WaitHandle AsyncWaitHandle { get; set; }
        //
        // Summary:
        //     Gets or sets a value that indicates whether the asynchronous operation completed
        //     synchronously.
        public bool CompletedSynchronously { get; set; }
        //
        // Summary:
        //     Gets or sets a value that indicates whether the operation is complete.
        public bool IsCompleted { get; set; }
        //
        // Summary:
        //     Gets or sets an Common.AsyncExecutorInternal object.
        internal AsyncExecutorInternal Executor { get; set; }
        //
        // Summary:
        //     Gets or sets an result after the execution of an async method.
        public object Result { get; internal set; }
        //
        // Summary:
        //     Gets or sets an exception occured during the execution of an async method.
        public Exception Exception { get; internal set; }
    }
    //
    // Summary:
    //     Helper IAsyncResult created for the Common.AsyncOutput method
    internal class AsyncOutput : IAsyncResult
    {
        /// <summary>
        /// The value rides in AsyncState, which TryMoveNext copies into the caller-visible Result.
        /// </summary>
        public AsyncOutput(object result)
        {
            this.AsyncState = result;
        }

        //
        // Summary:
        //     Gets or sets the State information.
        public object AsyncState { get; set; }
        //
        // Summary:
        //     Not applicable (It's always null)
        public WaitHandle AsyncWaitHandle { get; set; }
        //
        // Summary:
        //     Not applicable (Always false)
        public bool CompletedSynchronously { get; set; }
        //
        // Summary:
        //     Not applicable (Always false)
        public bool IsCompleted { get; set; }
    }

    //
    // Summary:
    //     Contains the implementation for async enumerator.
    internal class AsyncExecutorInternal
    {
        //
        // Summary:
        //     Calls an async method with an async callback associated with it.
        //
        // Parameters:
        //   method:
        //     The reference to the method that should be called.
        //
        // Returns:
        //     Returns a IAsyncResult handle.
        internal IAsyncResult BeginExecute(IEnumerable<IAsyncResult> method)
        {
            // Obtain callback and state references by reflection (they must be public fields)
            System.Reflection.FieldInfo callbackField = method.GetType().GetField("callback");
            // Parameters are found by field name on the iterator object, so the method must take
            // AsyncCallback callback and object state under exactly those names and types.
            if (callbackField == null || callbackField.FieldType != typeof(AsyncCallback))
                throw new ArgumentException("'AsyncCallback callback' parameter not found. Must be penultimate parameter of async method");
            System.Reflection.FieldInfo stateField = method.GetType().GetField("state");
            if (stateField == null || stateField.FieldType != typeof(object))
                throw new ArgumentException("Async state parameter not found. Must be last parameter of async method");

            // Save async state and original callback reference,
            // and replace callback with our callback
            asyncMethod = method;
            // The caller's callback and state are read before being overwritten. Afterwards every
            // Begin call inside the method that passes callback and state reports back to this
            // executor.
            this.asyncMethodEnumerator = method.GetEnumerator();
            this.cb = (AsyncCallback)callbackField.GetValue(method);
            this.state = stateField.GetValue(method);
            callbackField.SetValue(method, new AsyncCallback(this.Callback));
            stateField.SetValue(method, this);
            // Store current state in a handle to be returned            
            AsyncResult r = new AsyncResult
            {
                AsyncState = this.state,
                AsyncWaitHandle = new Semaphore(0, 1),
                Executor = this
            };
            // The semaphore starts unsignalled with a maximum count of 1 and is released once,
            // when the run ends.
            this.result = r;

            // Make first step
            TryMoveNext(true);

            // If every step completed inline, r is already finished and signalled here.
            return r;
        }
        /// <summary>
        /// Runs steps until one leaves an operation pending, the sequence ends, an exception is
        /// thrown or Cancel was called. It is entered once from BeginExecute and again from
        /// Callback after each pending operation.
        /// </summary>
        private void TryMoveNext(bool firstMove)
        {
            bool movedNext = false;
            IAsyncResult current = null;
            while (true)
            {
                current = null;
                movedNext = false;
                try
                {
                    // Monitor locks are reentrant, so a callback fired on this same thread inside
                    // MoveNext passes the lock. moveInProgress is what detects that case.
                    lock (this.asyncMethodEnumerator)
                    {
                        if (this.moveInProgress)
                        {
                            // prevent recursively calling the MoveNext method.
                            // Mark the step as completed synchronously so that
                            // the outer call continues the loop itself.
                            this.completedSynchronously = true;
                            return;
                        }

                        // make one step in asynchronous loop
                        this.moveInProgress = true;
                        // An exception from the method body lands in the catch below and ends the
                        // run; EndExecute rethrows it.
                        movedNext = this.asyncMethodEnumerator.MoveNext();
                        this.moveInProgress = false;

                        if (movedNext)
                        {
                            // Save current IAsyncResult
                            current = this.asyncMethodEnumerator.Current;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.result.Exception = ex;
                }

                // Let us examine the returned IAsyncResult
                // (unlike normal async methods, this one can return many)
                if (!movedNext || this.canceled || this.result.Exception != null)
                    break; // (no more steps) || cancel request || has exception

                // An AsyncOutput is not a pending operation, so the loop continues at once. When
                // several are yielded, the last one sets Result.
                if (current is AsyncOutput)
                {
                    // We have a result to propogate to the caller, typically
                    // caller could be another async enumerator
                    this.result.Result = asyncMethodEnumerator.Current.AsyncState;
                }
                else
                {
                    // In the unexpected event where the underlying funcion decided to finish without
                    // any IO operation, let's take back the control in this thread
                    // instead of recursively call the funcion within the callback.
                    if (this.completedSynchronously)
                    {
                        // Cleared so the next step's inline completion is detected on its own.
                        this.completedSynchronously = false;
                        continue; // Short-circuit, iterate MoveNext here and now
                    }

                    // OK, now wait until await callback (which will call TryMoveNext again)
                    return;
                }
            }

            // True only when the whole run finished within the BeginExecute call.
            this.result.CompletedSynchronously = firstMove; // True if we made first step, and does not have anything else to do
            // movedNext can still be true only on the cancel exit, where the step just started may
            // still be running. Cancellation is checked between steps and does not stop that step.
            if (movedNext && canceled) // True if there was one IO async method that can't be cancelled
                this.result.Exception = new OperationCanceledException();

            // Signalled before the callback runs, so a thread blocked in Execute wakes even when
            // no callback was given. After EndExecute the handle is null and the release is
            // skipped.
            Semaphore wh = this.result.AsyncWaitHandle as Semaphore;
            if (wh != null)
                wh.Release();

            // This is the caller's original callback, null when run through Execute.
            if (this.cb != null)
                this.cb(this.result);
        }
        /// <summary>
        /// The argument is ignored; only the notice that a step finished matters.
        /// </summary>
        private void Callback(IAsyncResult r)
        {
            // An IO async method has ended, let's iterate again
            TryMoveNext(false);
        }

        //
        // Summary:
        //     Try to cancel the async method operation.
        internal void Cancel()
        {
            // Only a flag, read between steps.
            this.canceled = true;
        }

        private object state;
        private AsyncCallback cb;
        private IEnumerable<IAsyncResult> asyncMethod;
        private IEnumerator<IAsyncResult> asyncMethodEnumerator;
        private AsyncResult result;
        private bool canceled;
        private bool moveInProgress;
        private bool completedSynchronously;
    }
    //
    // Summary:
    //     Class that provides extension methods.
    public static class AsyncExecutor
    {
        //
        // Summary:
        //     Calls an async method with an async callback associated with it.
        //
        // Parameters:
        //   method:
        //     The reference (IEnumerable<IAsyncResult>) to the method that should be called.
        //
        // Returns:
        //     Returns a IAsyncResult handle.
        public static IAsyncResult BeginExecute(this IEnumerable<IAsyncResult> method)
        {
            // Each call gets its own executor because it holds the state of one run.
            return new AsyncExecutorInternal().BeginExecute(method);
        }
        //
        // Summary:
        //     Ends the call to BeginExecute.
        //
        // Parameters:
        //   result:
        //     The reference to the IAsyncResult.
        //
        // Returns:
        //     Returns a result of an async method.
        public static object EndExecute(IAsyncResult result)
        {
            // obtain async result from methods
            AsyncResult r = result as AsyncResult;
            if (r == null)
                throw new ArgumentException("Invalid Async result");
            // EndExecute does not wait. Call it only after the handle is signalled or the callback
            // has run, otherwise Result and Exception may not be set yet.
            r.AsyncWaitHandle = null;
            // check if operation had an exception
            if (r.Exception != null)
                throw r.Exception;
            return r.Result;
        }
        //
        // Summary:
        //     Cancel the async method call.
        //
        // Parameters:
        //   result:
        //     The result of the async method call.
        public static void Cancel(IAsyncResult result)
        {
            // obtain async result from methods
            AsyncResult r = result as AsyncResult;
            // Only handles returned by BeginExecute carry an Executor.
            if (!(result is AsyncResult))
                throw new ArgumentException("Invalid Async result");
            r.Executor.Cancel();
        }
        //
        // Summary:
        //     Helper funtion to execute a sync method that returns IAsyncResult.   
        //     
        // Parameters:
        //   asyncMethod:
        //     Async method that need to be executed synchronously.
        //
        // Returns:
        //     Returns the result of the method execution.
        public static object Execute(this IEnumerable<IAsyncResult> asyncMethod)
        {
            // call async method
            IAsyncResult r = new AsyncExecutorInternal().BeginExecute(asyncMethod);
            // async method without a callback will execute synchronously
            r.AsyncWaitHandle.WaitOne();
            // return result
            return EndExecute(r);
        }
        //
        // Summary:
        //     Helper function that is used to create a new IAsyncResult used when you don't have one handy
        //     for the async method.
        //
        // Returns:
        //     Returns a IAsyncResult. 
        public static IAsyncResult Output(object result)
        {
            return new AsyncOutput(result);
        }
        //
        // Summary:
        //     Helper function that is used to create a new IAsyncResult from an async call to avoid recursion.
        //
        // Returns:
        //     Returns a IAsyncResult.
        public static IAsyncResult Output(IAsyncResult result)
        {
            // The IAsyncResult itself becomes the result, not its outcome. This overload is picked
            // whenever the argument's static type is IAsyncResult.
            return new AsyncOutput(result);
        }
    }
}
