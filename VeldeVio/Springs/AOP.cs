/*
 * Static helpers over Spring.NET. They wrap a target in a proxy carrying four advices that share
 * one handler, fetch objects from the registered application context by id or by type, and read a
 * target's IIsModified flag. The proxy and lookup helpers catch every exception and fall back to
 * null or to an empty list.
 */
using System;
using System.Collections.Generic;
using Spring.Aop.Framework;
using Spring.Context.Support;

namespace VeldeVio.Springs
{
    public static class AOP
    {
        /// <summary>
        /// The handler receives different arguments from each advice: the method, arguments and
        /// target before the call; the return value, method, arguments and target after it; the
        /// exception on a throw; and the invocation once the interceptor has proceeded.
        /// </summary>
        public static Object GetProxy(Object target, AdviceHandler adv)
        {
            try
            {
                ProxyFactory proxyFA = new ProxyFactory(target);
                proxyFA.AddAdvice(new BeforeAdvice(adv));
                proxyFA.AddAdvice(new AfterAdvice(adv));
                proxyFA.AddAdvice(new ExceptionAdvice(adv));
                proxyFA.AddAdvice(new ModificationAdvice(adv));
                return proxyFA.GetProxy();
            }
            catch { }
            finally { }
            // Reached only when building the proxy threw.
            return null;
        }

        public static Object GetProxy(String objectIdConfigName)
        {
            try
            {
                Spring.Context.IApplicationContext ctx = Spring.Context.Support.ContextRegistry.GetContext();
                return ctx.GetObject(objectIdConfigName);
            }
            catch { }
            finally { }
            return null;
        }

        /// <summary>
        /// Returns the target's flag, or false when the target does not implement IIsModified.
        /// </summary>
        public static Boolean GetProxyModified(Object target, AdviceHandler adv)
        {
            if (target is IIsModified)
            {
                IIsModified mod = (IIsModified)target;
                return mod.IsModified;
            }
            return false;
        }

        public static List<Object> GetProxys(Type type)
        {
            List<Object> objects = new List<object>();
            try
            {
                Spring.Context.IApplicationContext ctx = Spring.Context.Support.ContextRegistry.GetContext();
                System.Collections.IDictionary objs = ctx.GetObjectsOfType(type);
                System.Collections.IEnumerator objEnumerator = objs.Values.GetEnumerator();
                while (objEnumerator.MoveNext())
                {
                    // Only exact type matches are kept, so instances of derived types that the
                    // context returns are skipped.
                    if (objEnumerator.Current != null && objEnumerator.Current.GetType().Equals(type))
                    {
                        objects.Add(objEnumerator.Current);
                    }
                }
            }
            catch { }
            finally { }
            // After a failure the list holds whatever was added before the exception, which may be
            // nothing.
            return objects;
        }

    }
}
