/*
 * Exception type carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    [Serializable]
    public class NetAppException : Exception
    {
        public NetAppException(string message) : base(message)
        {

        }

        public NetAppException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
