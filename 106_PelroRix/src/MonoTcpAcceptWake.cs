using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace PelroRix
{
    /// <summary>
    /// Three faults of Mono 6.8's net.tcp channel listener. Two left a caller waiting with its connection unserved:
    /// it can miss the wake-up for a connection accepted just as it starts to wait (it checks its queue of accepted
    /// clients and registers its wait handle without a lock), and the connection then waits out the listener's receive
    /// timeout (10 minutes); and it drops a new connection when a channel it accepted earlier has closed its socket
    /// (its list of accepted channels is checked for a channel with the same remote end point, and a closed socket throws
    /// there). So the listener keeps no list of accepted channels (a new connection never shares its remote end point
    /// with a live one), and once a second a listener that waits while a connection is queued is woken. The third wrote
    /// replies with another connection's dictionary: the listener gives all the channels it accepts one binary encoder,
    /// on which each connection sets its own session just before writing, without a lock, so two replies written at once
    /// could take each other's (the caller then fails with "XmlDictionaryString ID n not defined"). So each accepted
    /// channel gets its own encoder before it opens. Nothing is done on .NET.
    /// </summary>
    internal static class MonoTcpAcceptWake
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;
        private static Timer timer;

        public static void Start(ServiceHost host)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            var listeners = new List<object>();
            foreach (var dispatcher in host.ChannelDispatchers)
            {
                object listener = dispatcher.Listener;
                // The transport's listener, under the listeners that wrap it (transaction flow)
                for (FieldInfo inner; listener != null && (inner = listener.GetType().GetField("inner_listener", Fields)) != null;)
                    listener = inner.GetValue(listener);
                FieldInfo channels = listener?.GetType().GetField("accepted_channels", Fields);
                if (channels == null)
                    continue;
                channels.SetValue(listener, Activator.CreateInstance(typeof(UnkeptChannels<>).MakeGenericType(channels.FieldType.GetGenericArguments())));
                listeners.Add(listener);
            }
            timer = new Timer(delegate
            {
                foreach (object listener in listeners)
                {
                    var queued = listener.GetType().GetField("accepted_clients", Fields)?.GetValue(listener) as ICollection;
                    var waiting = listener.GetType().GetField("accept_handles", Fields)?.GetValue(listener) as IList;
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

        private sealed class UnkeptChannels<T> : SynchronizedCollection<T>
        {
            protected override void InsertItem(int index, T item)
            {
                // A session channel's own copy of the listener's TcpChannelInfo, with a session encoder of its own (a reply
                // channel's encoder keeps no session)
                FieldInfo field = item.GetType().GetField("info", Fields);
                object info = item is IDuplexSessionChannel ? field?.GetValue(item) : null;
                object encoder = info?.GetType().GetProperty("MessageEncoder").GetValue(info);
                if (encoder?.GetType().GetField("owner", Fields)?.GetValue(encoder) is MessageEncoderFactory factory)
                    field.SetValue(item, Activator.CreateInstance(info.GetType(), info.GetType().GetProperty("BindingElement").GetValue(info),
                        factory.CreateSessionEncoder(), info.GetType().GetProperty("ReaderQuotas").GetValue(info)));
            }
        }
    }
}
