namespace Selrifen.ProtocolsWebService
{
    public static class SelrifenWebService
    {
        private static int _lastRequestId = Environment.TickCount & int.MaxValue;

        /// <summary>A new id for a request handed to the application server.</summary>
        public static int GenerateRequestId() => Interlocked.Increment(ref _lastRequestId) & int.MaxValue;
    }
}

namespace Selrifen.Logging
{
}

namespace Selrifen.WebApi.AppServerModel
{
}

namespace Selrifen.WebApi.SelrifenModel
{
}
