using AppServerReference;
using System;

namespace Selrifen.WebApi.Dal
{
    public class BaseRepository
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
    }
}
