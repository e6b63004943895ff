using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;

namespace VeldeVio.Message
{
    /// <summary>
    /// Puts each new instance of the marked ContextBoundObject class into its own context that holds
    /// the property given by GetAOPProperty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class AOPAttribute : ContextAttribute
    {
        protected AOPAttribute() : base("AOP") { }

        public override void GetPropertiesForNewContext(IConstructionCallMessage ctorMsg)
        {
            ctorMsg.ContextProperties.Add(GetAOPProperty());
        }

        protected abstract AOPProperty GetAOPProperty();
    }
}
