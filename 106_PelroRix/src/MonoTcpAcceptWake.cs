using System;
using System.Collections;
using System.Reflection;
using System.ServiceModel;
using System.Threading;

namespace PelroRix
{
    /// <summary>
    /// Under Mono 6.8 the net.tcp channel listener can miss the wake-up for a connection accepted just as it starts to
    /// wait (it checks its queue of accepted clients and registers its wait handle without a lock); that connection then
    /// waits out the listener's receive timeout (10 minutes). Once a second this wakes a listener that waits while a
    /// connection is queued. Nothing is done on .NET.
    /// </summary>
    internal static class MonoTcpAcceptWake
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;
        private static Timer timer;

        public static void Start(ServiceHost host)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            timer = new Timer(delegate
            {
                foreach (var dispatcher in host.ChannelDispatchers)
                {
                    object listener = dispatcher.Listener;
                    // The transport's listener, under the listeners that wrap it (transaction flow)
                    for (FieldInfo inner; listener != null && (inner = listener.GetType().GetField("inner_listener", Fields)) != null;)
                        listener = inner.GetValue(listener);
                    var queued = listener?.GetType().GetField("accepted_clients", Fields)?.GetValue(listener) as ICollection;
                    var waiting = listener?.GetType().GetField("accept_handles", Fields)?.GetValue(listener) as IList;
                    if (queued == null || waiting == null || queued.Count == 0)
                        continue;
                    try
                    {
                        ((EventWaitHandle)waiting[0]).Set();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // no one waits: the listener takes the queued connection on its next accept
                    }
                }
            }, null, 1000, 1000);
        }
    }
}
