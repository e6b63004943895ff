/*
 * Spring interceptor that tracks whether a proxied object has been changed through its setters,
 * then reports each call to a handler. Before a setter runs, it compares the incoming value with
 * the current property value and raises the IsModified flag when they differ. The call then
 * proceeds, and the handler receives the invocation.
 */
using System;
using AopAlliance.Intercept;
using System.Reflection;

namespace VeldeVio.Springs
{
    public class ModificationAdvice : IMethodInterceptor
    {
        private AdviceHandler dele;

        public ModificationAdvice(AdviceHandler dele)
        {
            this.dele = dele;   
        }

        public virtual object Invoke(IMethodInvocation invocation)
        {
            MethodInfo aMethodInfo = invocation.Method;

            object aProxyTarget = invocation.Proxy;

            if (aProxyTarget is IIsModified)
            {
                IIsModified x = (IIsModified)aProxyTarget;
                if (IsSetter(aMethodInfo))
                {
                    // A setter call only raises the flag; setting a property to an equal value
                    // does not clear a flag set earlier.
                    x.IsModified = x.IsModified || HasModificationOccured(aMethodInfo, invocation.This, invocation.Arguments);
                }
            }
            // The comparison above has to happen before Proceed, because afterwards the property
            // already holds the new value.
            object result = invocation.Proceed();
            // This runs only when Proceed returns normally. The handler gets the invocation, not
            // the result.
            dele(invocation);           
            return result;
        }

        private bool HasModificationOccured(MethodInfo setter, object target, object[] args)
        {
            // Substring(4) strips the "set_" prefix, so "set_Name" looks up the Name property on
            // the target's runtime type.
            PropertyInfo aProperty = target.GetType().GetProperty(setter.Name.Substring(4));
            if (aProperty != null)
            {
                if (args.Length > 0)
                {
                    object incomingArgumentValue = args[0];
                    // This is read before the setter runs, so it is still the old value.
                    object currentPropertyValue = aProperty.GetValue(target, null);
                    // is null.
                    if ((incomingArgumentValue == null) && (currentPropertyValue == null))
                    {
                        return false;
                    }
                    // newly set 
                    if ((incomingArgumentValue != null) && (currentPropertyValue == null))
                    {
                        return true;
                    }
                    // was cleared
                    if ((incomingArgumentValue == null) && (currentPropertyValue != null))
                    {
                        return true;
                    }
                    // just changed...
                    return (!incomingArgumentValue.Equals(currentPropertyValue));

                }
            }
            return false;
        }

        private bool IsSetter(MethodInfo method)
        {
            // Requiring exactly one parameter excludes indexer setters, which also take the index.
            return ((method.Name.StartsWith("set_") && (method.GetParameters().Length == 1)));
        }

    }
}
