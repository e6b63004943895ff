using System;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;

namespace VeldeVio.Message
{
    /// <summary>
    /// Context property that puts the sink made by CreateAOPSink in front of the context's calls.
    /// </summary>
    public abstract class AOPProperty : IContextProperty, IContributeServerContextSink
    {
        public String Name { get { return "AOP"; } }
        public void Freeze(Context newContext) { }
        public Boolean IsNewContextOK(Context newCtx) { return true; }

        public IMessageSink GetServerContextSink(IMessageSink nextSink)
        {
            return CreateAOPSink(nextSink);
        }

        protected abstract IMessageSink CreateAOPSink(IMessageSink nextSink);
    }
}
