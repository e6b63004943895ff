// Stands in for Spring.NET's Spring.Aop.Framework.ProxyFactory; the proxy itself is made by Castle.Core's DynamicProxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AopAlliance.Aop;
using AopAlliance.Intercept;
using Castle.DynamicProxy;

namespace Spring.Aop.Framework
{
    public class ProxyFactory
    {
        private static readonly ProxyGenerator generator = new ProxyGenerator();
        private readonly object target;
        private readonly List<IAdvice> advices = new List<IAdvice>();

        public ProxyFactory(object target) { this.target = target; }

        public void AddAdvice(IAdvice advice) { advices.Add(advice); }

        /// <summary>Proxies all interfaces of the target; a target without interfaces gets a subclass proxy (virtual members only).</summary>
        public object GetProxy()
        {
            AdviceChain chain = new AdviceChain(advices.ToArray());
            Type[] itfs = target.GetType().GetInterfaces();
            if (itfs.Length == 0) return generator.CreateClassProxyWithTarget(target.GetType(), target, chain);
            return generator.CreateInterfaceProxyWithTarget(itfs[0], itfs.Skip(1).ToArray(), target, chain);
        }

        private class AdviceChain : IInterceptor
        {
            [ThreadStatic] private static object busy;
            private readonly IAdvice[] advices;
            public AdviceChain(IAdvice[] advices) { this.advices = advices; }

            // A call an advice makes on its own proxy goes straight to the target.
            public void Intercept(IInvocation inv)
            {
                // Unlike Spring.NET, where each call through the proxy runs the advice chain, a
                // nested call on the same proxy on this thread skips all advice.
                if (busy == inv.Proxy) { inv.Proceed(); return; }
                object outer = busy;
                busy = inv.Proxy;
                try { inv.ReturnValue = new Invocation(inv, advices).Proceed(); }
                finally { busy = outer; }
            }
        }

        private class Invocation : IMethodInvocation
        {
            private readonly IInvocation inv;
            private readonly IAdvice[] advices;
            private int next;
            public Invocation(IInvocation inv, IAdvice[] advices) { this.inv = inv; this.advices = advices; }

            public MethodInfo Method { get { return inv.Method; } }
            public object Proxy { get { return inv.Proxy; } }
            public object This { get { return inv.InvocationTarget; } }
            public object[] Arguments { get { return inv.Arguments; } }

            public object Proceed()
            {
                if (next == advices.Length) { inv.Proceed(); return inv.ReturnValue; }
                IAdvice a = advices[next++];
                if (a is IMethodInterceptor) return ((IMethodInterceptor)a).Invoke(this);
                if (a is IMethodBeforeAdvice) ((IMethodBeforeAdvice)a).Before(Method, Arguments, This);
                if (a is IAfterReturningAdvice)
                {
                    object r = Proceed();
                    ((IAfterReturningAdvice)a).AfterReturning(r, Method, Arguments, This);
                    return r;
                }
                if (!(a is IThrowsAdvice)) return Proceed();
                try { return Proceed(); }
                catch (Exception ex)
                {
                    // Only a one-argument AfterThrowing is found; Spring.NET also calls the
                    // four-argument form taking method, arguments, target and exception.
                    MethodInfo m = a.GetType().GetMethod("AfterThrowing", new Type[] { ex.GetType() });
                    if (m != null) m.Invoke(a, new object[] { ex });
                    throw;
                }
            }
        }
    }
}
