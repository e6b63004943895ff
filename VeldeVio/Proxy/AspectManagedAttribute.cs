/*
 * Proxy attribute that, when enabled, wraps each newly created instance of the marked class in an
 * AspectProxy and returns that proxy's transparent proxy instead. The parameterless form enables
 * wrapping, and passing false returns the plain instance.
 */
using System;
using System.Runtime.Remoting.Proxies;
using System.Security.Permissions;

namespace VeldeVio.Proxy
{
    [AttributeUsage(AttributeTargets.Class)]
    [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
    public sealed class AspectManagedAttribute : ProxyAttribute
    {
        private Boolean aspectManaged;

        public AspectManagedAttribute()
        {
            aspectManaged = true;
        }

        public AspectManagedAttribute(Boolean AspectManaged)
        {
            aspectManaged = AspectManaged;
        }

        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            // The base attribute creates the object first, and AspectProxy receives it together
            // with the server type.
            MarshalByRefObject orgProxy = base.CreateInstance(serverType);
            if (aspectManaged)
            {
                RealProxy mrp = new AspectProxy(serverType, orgProxy);
                MarshalByRefObject newProxy = (MarshalByRefObject)mrp.GetTransparentProxy();
                return newProxy;
            }
            else
            {
                return orgProxy;
            }
        }
    }
}
