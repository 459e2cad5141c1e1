using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// What the project's net.tcp proxies and hosts need under Mono, whose net.tcp channel differs from .NET's:
    /// its client sends a request and takes the next message on the connection as the reply, so calls made on one
    /// proxy from several threads at once got each other's replies; its service host accepts only as many open
    /// connections as the throttle's sessions and calls (10 unless set), and none while an accepted one has not yet
    /// sent its preamble, so further proxies waited for ever.
    /// </summary>
    public static class NetTcpChannels
    {
        /// <summary>
        /// <paramref name="channel"/>, opened, as a proxy that makes its contract calls one at a time. Opened at once:
        /// Mono's channel connects when it is created, and the host accepts no other connection until this one has
        /// sent its preamble, which it does on opening.
        /// </summary>
        public static T Serialized<T>(T channel) where T : class
        {
            var communication = (ICommunicationObject)channel;
            if (communication.State == CommunicationState.Created)
            {
                communication.Open();
            }
            return (T)new SerializedProxy<T>(channel).GetTransparentProxy();
        }

        /// <summary>Lets <paramref name="host"/> serve any number of connections and calls at once.</summary>
        public static void Unthrottle(ServiceHostBase host)
        {
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentCalls = int.MaxValue, MaxConcurrentSessions = int.MaxValue });
        }

        private sealed class SerializedProxy<T> : RealProxy, IRemotingTypeInfo where T : class
        {
            private readonly T _channel;
            private readonly object _gate = new object();

            public SerializedProxy(T channel)
                : base(typeof(T))
            {
                _channel = channel;
            }

            public string TypeName { get; set; }

            /// <summary>The proxy casts to the channel's other interfaces (ICommunicationObject, IClientChannel).</summary>
            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsInstanceOfType(_channel);
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                try
                {
                    object result;
                    if (call.MethodBase.DeclaringType.IsAssignableFrom(typeof(T)))
                    {
                        lock (_gate)
                        {
                            result = call.MethodBase.Invoke(_channel, args);
                        }
                    }
                    else
                    {
                        // Abort, Close and the like are not held up by a call in progress
                        result = call.MethodBase.Invoke(_channel, args);
                    }
                    return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException e)
                {
                    return new ReturnMessage(e.InnerException, call);
                }
            }
        }
    }
}
