using System;
using System.Threading;
using Common.AsyncCallbackProcessor;
using Xunit;

namespace Common.Tests
{
    public class AsyncCallbackProcessorTests
    {
        private static CallbackData WaitForEnd(Guid guid)
        {
            var processor = AsyncCallbackProcessor.AsyncCallbackProcessor.Instance;
            for (int i = 0; i < 500; i++)
            {
                CallbackData data = processor.GetCallbackData(guid);
                if (data.State != CallbackState.InProgress) return data;
                Thread.Sleep(10);
            }
            throw new TimeoutException();
        }

        [Fact]
        public void RunKeepsResultOrReportsTheThrownMessage()
        {
            var processor = AsyncCallbackProcessor.AsyncCallbackProcessor.Instance;
            Guid ok = Guid.NewGuid(), failed = Guid.NewGuid();

            processor.ExecMethod(new Func<int, int>(x => x * 2), ok, 21);
            processor.ExecMethod(new Func<int>(() => throw new InvalidOperationException("boom")), failed);

            Assert.Equal(42, WaitForEnd(ok).Data);
            Assert.Equal(42, processor.GetDataByOperationGuid(ok));
            CallbackData error = WaitForEnd(failed);
            Assert.Equal(CallbackState.Error, error.State);
            Assert.Equal("boom", error.ErrorMessage);
            Assert.Equal(string.Empty, processor.CheckOperationError(failed));
        }
    }
}
