using AppServerReference;
using System;

namespace Selrifen.WebApi.Dal
{
    public class BaseRepository : IDisposable
    {
        private ServerClient? _server;
        /// <summary>
        /// One WCF client is created per repository instance on first use. The lazy ??= is not
        /// thread-safe.
        /// </summary>
        protected ServerClient Server
        {
            get
            {
                _server ??= new(ServerClient.EndpointConfiguration.NetTcpBinding_Server)
                {
                    Endpoint =
                    {
                        Binding =
                        {
                            SendTimeout = TimeSpan.FromMinutes(60)
                        }
                    }
                };

                return _server;
            }
        }

        /// <summary>
        /// Ends the client's session with the application server when the request's scope ends: the server serves a
        /// limited number of sessions at a time.
        /// </summary>
        public void Dispose()
        {
            if (_server?.State == System.ServiceModel.CommunicationState.Faulted) _server.Abort();
            else (_server as IDisposable)?.Dispose();
        }
    }
}
