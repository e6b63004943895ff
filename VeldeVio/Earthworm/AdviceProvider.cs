/*
 * Declares the delegate shapes and the three advice contracts that Advice implements. Before
 * advice sees the call message, after advice sees the return message, and stop advice decides
 * whether the intercepted call may go on. IAdviceProvider exposes each kind in a dictionary keyed
 * by string.
 */
using System;
using System.Collections.Generic;

namespace VeldeVio.Earthworm
{
    public delegate void BeforeHandler(System.Runtime.Remoting.Messaging.IMethodCallMessage msg);
    public delegate void AfterHandler(System.Runtime.Remoting.Messaging.IMethodReturnMessage msg);
    public delegate Boolean InterruptHandler(System.Runtime.Remoting.Messaging.IMethodCallMessage msg);

    public interface IAdviceProvider
    {
        Dictionary<String, IBeforeAdvice> BeforeAdvices { get; }
        Dictionary<String, IStopAdvice> StopAdvices { get; }
        Dictionary<String, IAfterAdvice> AfterAdvices { get; }
    }

    public interface IBeforeAdvice
    {
        void DoAdvice(System.Runtime.Remoting.Messaging.IMethodCallMessage callMsg);
    }

    public interface IAfterAdvice
    {
        void DoAdvice(System.Runtime.Remoting.Messaging.IMethodReturnMessage callMsg);
    }

    public interface IStopAdvice
    {
        Boolean CanContinueMethod(System.Runtime.Remoting.Messaging.IMethodCallMessage msg);
    }
}
