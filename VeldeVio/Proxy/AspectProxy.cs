/*
 * A RealProxy that runs the aspects configured in Aspect.xml around each construction or method
 * call on the wrapped target. It scans the aspects in file order and keeps those matching the
 * point cut, the exact class name and, for methods, the method name, running their Before and
 * Interrupt actions. It then executes the call on the target and runs the After actions of the
 * aspects it kept. The aspect list is loaded once into a static field shared by every proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Xml;

namespace VeldeVio.Proxy
{
    /// <summary>
    /// Wraps the default proxy of an [AspectManaged] object and runs the aspects of Aspect.xml (in the
    /// application folder: &lt;Aspect AssemblyName ClassName DeployModel PointCutType="Construct,Method"
    /// ActionPosition="Before,After,Interrupt" MatchClass MatchMethod/&gt;) whose class and method match.
    /// </summary>
    public class AspectProxy : RealProxy
    {
        /// <summary>
        /// Once built, the list is never reloaded, so later changes to Aspect.xml take effect only
        /// in a new AppDomain.
        /// </summary>
        private static AspectInfoCollection aspects;
        private MarshalByRefObject target;

        public AspectProxy(Type serverType, MarshalByRefObject target) : base(serverType)
        {
            this.target = target;
        }

        private static AspectInfoCollection Aspects()
        {
            // The lock makes concurrent first calls build the list only once.
            lock (typeof(AspectProxy))
            {
                if (aspects != null) return aspects;
                aspects = new AspectInfoCollection();
                String file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspect.xml");
                XmlDocument doc = new XmlDocument();
                // Without the file, the document stays empty, no aspects load, and every call goes
                // straight to the target.
                if (File.Exists(file)) doc.Load(file);
                foreach (XmlElement e in doc.GetElementsByTagName("Aspect"))
                    aspects.Add(new AspectInfo(e.GetAttribute("AssemblyName"), e.GetAttribute("ClassName"), e.GetAttribute("DeployModel"), e.GetAttribute("PointCutType"), e.GetAttribute("ActionPosition"), e.GetAttribute("MatchClass"), e.GetAttribute("MatchMethod")));
                return aspects;
            }
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage callMsg = (IMethodCallMessage)msg;
            IConstructionCallMessage ctorMsg = msg as IConstructionCallMessage;
            String pointCut = ctorMsg != null ? "Construct" : "Method";
            AspectInfoCollection all = Aspects();
            List<AspectInfo> found = new List<AspectInfo>();
            List<IAspect> used = new List<IAspect>();
            for (int i = 0; i < all.Count; i++)
            {
                AspectInfo info = all[i];
                // PointCutType is tested by substring, so "Construct,Method" matches both kinds;
                // MatchClass must equal the proxied type's full name exactly.
                if (!info.PointCutType.Contains(pointCut) || info.MatchClass != GetProxiedType().FullName) continue;
                // MatchMethod is also a substring test: "GetAll,Save" also matches a method named
                // "Get".
                if (ctorMsg == null && !info.MatchMethod.Contains(callMsg.MethodName)) continue;
                // A non-null SingletonAspect is reused; otherwise a new aspect is created by
                // assembly and class name on every call. An object that is not an IAspect is
                // skipped.
                IAspect aspect = info.SingletonAspect ?? Activator.CreateInstance(info.AssemblyName, info.ClassName).Unwrap() as IAspect;
                if (aspect == null) continue;
                found.Add(info);
                used.Add(aspect);
                if (info.ActionPosition.Contains("Before")) aspect.PreProcess(callMsg);
                // A true result ends the call with a null return value before the target runs, and
                // no After action runs for any aspect.
                if (info.ActionPosition.Contains("Interrupt") && aspect.InterruptProcess(msg)) return new ReturnMessage(null, callMsg);
            }
            IMessage reply;
            if (ctorMsg != null)
            {
                // Mono hands a custom proxy the construction message without its arguments, so the
                // parameterless constructor is run through the default proxy.
                ctorMsg.ActivationType.GetConstructor(Type.EmptyTypes).Invoke(target, null);
                // The construction reply carries this proxy's transparent proxy, so the caller's
                // new reference keeps going through Invoke.
                reply = EnterpriseServicesHelper.CreateConstructionReturnMessage(ctorMsg, (MarshalByRefObject)GetTransparentProxy());
            }
            else reply = RemotingServices.ExecuteMessage(target, callMsg);
            // The found and used lists were filled together, so the same index pairs an aspect's
            // settings with its instance.
            for (int i = 0; i < found.Count; i++)
                if (found[i].ActionPosition.Contains("After")) used[i].PostProcess((IMethodReturnMessage)reply);
            return reply;
        }
    }
}
