using System;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Common;
using AppServer.FaultContracts;
using AppServer.Security;

namespace AppServer.ServerLayer
{
    internal class SelrifenErrorHandler : IErrorHandler
    {
        private const string AccessRevokedFaultMessage = "ACCESS_REVOKED";

        public bool HandleError(Exception error)
        {
            try
            {
                Log.Error(@"------------------------------------------------------------------------------------");
                Log.Error(@"ERROR: " + error.Message);
                Log.Error(@"------------------------------------------------------------------------------------");
                Log.Error(error.StackTrace);
            }
            catch
            {
                // do nothing with exception
            }
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            FaultException faultException = error as FaultException;

            if (faultException == null)
            {
                var revoked = FindRevokedUserAccessException(error);
                if (revoked != null)
                {
                    string ruser = ResolveCurrentUserName();
                    faultException = new FaultException<UnauthorizedFault>(new UnauthorizedFault(AccessRevokedFaultMessage, ruser),
                        AccessRevokedFaultMessage);
                }
                else if (error.InnerException != null && error.InnerException is SqlException && (error.InnerException as SqlException).Class > 10)
                {
                    // Resolve admin status from the logical caller, falling back to ServiceSecurityContext.
                    string cbUser = LogicalCaller.GetUserName();
                    string cbSid = LogicalCaller.GetSid();
                    bool isAdmin = false;

                    if (!string.IsNullOrWhiteSpace(cbUser) && !string.IsNullOrWhiteSpace(cbSid))
                    {
                        User u = SecurityManager.Instance.GetUser(cbUser, cbSid);
                        isAdmin = u != null && u.IsAdmin;
                    }
                    else
                    {
                        // Fall back to the Windows identity of the security context
                        var winId = System.ServiceModel.ServiceSecurityContext.Current?.WindowsIdentity;
                        if (winId?.Token != null && winId.Token != IntPtr.Zero)
                        {
                            var sid = (ulong)winId.Token.ToInt64();
                            User u = SecurityManager.Instance.GetUser(winId.Name, sid, "");
                            isAdmin = u != null && u.IsAdmin;
                        }
                    }

                    faultException = new FaultException<SQLServerFault>(new SQLServerFault(error.Message, isAdmin),
                        error.Message);
                }
                else
                {
                    // The code named, as .NET names it by itself: Mono leaves it empty, and a fault with an empty code
                    // can't be written (the client would get Mono's own fault instead).
                    faultException = new FaultException(error.Message, FaultCode.CreateSenderFaultCode(null));
                }
            }

            MessageFault messageFault = faultException.CreateMessageFault();
            fault = Message.CreateMessage(version, messageFault, faultException.Action);
            // Mono's dispatcher relates only a result to its request (RelatesTo), not a fault; a .NET client pairs
            // each reply with its request by it and would wait out its timeout for an unrelated one.
            if (version.Addressing != AddressingVersion.None)
                fault.Headers.RelatesTo = OperationContext.Current?.IncomingMessageHeaders.MessageId;
        }

        private static string ResolveCurrentUserName()
        {
            var fromLc = LogicalCaller.GetUserName();
            if (!string.IsNullOrWhiteSpace(fromLc))
                return fromLc;
            return System.ServiceModel.ServiceSecurityContext.Current?.WindowsIdentity?.Name ?? string.Empty;
        }

        private static RevokedUserAccessException FindRevokedUserAccessException(Exception error)
        {
            for (var e = error; e != null; e = e.InnerException)
            {
                if (e is RevokedUserAccessException rev)
                    return rev;
            }

            return null;
        }
    }
}
