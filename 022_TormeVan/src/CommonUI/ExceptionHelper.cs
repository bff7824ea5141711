using System;
using System.Net.Sockets;
using System.ServiceModel;
using AppServer.FaultContracts;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Finds an exception in a chain of inner exceptions (and aggregates): one of a type, one matching a test,
    /// or one telling that the application server or its database can't serve the UI.
    /// </summary>
    public static class ExceptionHelper
    {
        public static Exception FindException(Exception ex, Func<Exception, bool> match)
        {
            while (ex != null)
            {
                if (match(ex))
                    return ex;
                var aggregate = ex as AggregateException;
                if (aggregate != null)
                {
                    foreach (var inner in aggregate.InnerExceptions)
                    {
                        var found = FindException(inner, match);
                        if (found != null)
                            return found;
                    }
                    return null;
                }
                ex = ex.InnerException;
            }
            return null;
        }

        public static T FindExceptionOfType<T>(Exception ex) where T : Exception
        {
            return FindException(ex, candidate => candidate is T) as T;
        }

        /// <summary>
        /// The application server can't be reached or doesn't answer (no endpoint, a broken or faulted channel,
        /// a timeout), or it answers that its database is unreachable or of an unsupported version.
        /// </summary>
        public static Exception FindServerUnavailableException(Exception ex)
        {
            return FindException(ex, candidate =>
                candidate is FaultException<SQLServerFault>
                || candidate is FaultException<UnsupportedVersionFault>
                || candidate is EndpointNotFoundException
                || candidate is ServerTooBusyException
                || candidate is CommunicationObjectFaultedException
                || candidate is TimeoutException
                || candidate is SocketException
                || (candidate is CommunicationException && !(candidate is FaultException)));
        }

        public static bool IsServerUnavailableException(Exception ex)
        {
            return FindServerUnavailableException(ex) != null;
        }
    }
}
