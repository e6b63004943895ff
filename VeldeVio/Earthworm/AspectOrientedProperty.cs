/*
 * Acts as a .NET Remoting context property that contributes a server context sink. When the
 * runtime asks for that sink, it wraps the next sink in an Aspect built from the stored assembly
 * and class names. It accepts every new context and does nothing on freeze.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Contexts;

namespace VeldeVio.Earthworm
{
    sealed class AspectOrientedProperty : IContextProperty, IDisposable, IContributeServerContextSink
    {
        internal AspectOrientedProperty(string assemblyName, string className)
        {
            this.assemblyName = assemblyName;
            this.className = className;
        }

        ~AspectOrientedProperty()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Both names are read again at each GetServerContextSink call, so sinks created after
            // Dispose receive null names.
            assemblyName = null;
            className = null;

            GC.SuppressFinalize(this);
        }

        public void Freeze(Context newContext) { }
        public bool IsNewContextOK(Context newCtx) { return true; }
        public string Name { get { return "Earthworm"; } }
        public IMessageSink GetServerContextSink(IMessageSink nextSink)
        {
            return new Aspect(nextSink, assemblyName, className);
        }

        private string assemblyName;
        private string className;
    }
}
