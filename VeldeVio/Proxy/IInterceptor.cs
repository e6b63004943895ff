/*
 * Interceptor contract with pre, post and interrupt steps, each of which takes a general remoting
 * message.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VeldeVio.Proxy
{
    public interface IInterceptor
    {
        void PreProcess(IMessage msg);

        void PostProcess(IMessage msg);

        Boolean InterruptProcess(IMessage msg);
    }
}
