/*
 * Names the three points where an aspect can act, and the aspect contract, which takes typed call
 * and return messages.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace VeldeVio.Proxy
{
    public enum AspectActionPosition
    {
        Before = 0, After = 1, Interrupt = 2
    }

    public interface IAspect
    {
        void PreProcess(IMethodCallMessage msg);
        void PostProcess(IMethodReturnMessage msg);
        Boolean InterruptProcess(IMessage msg);
    }

}
