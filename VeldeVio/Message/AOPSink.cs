/*
 * A remoting message sink that subclasses fill with handlers keyed by method name, through the
 * three abstract AddAll methods called from the constructor. For a method call, SyncProcessMessage
 * runs the before handler, then the interrupt handler, then the next sink, then the after handler.
 * Non-method messages go straight to the next sink, and asynchronous calls bypass every handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace VeldeVio.Message
{
    /// <summary>
    /// Runs the handlers registered under the upper-cased method name around the call to the next
    /// sink; an interrupt handler returning true stops the call, which then returns null.
    /// </summary>
    public abstract class AOPSink : IMessageSink
    {
        private IMessageSink nextSink;
        private Dictionary<String, BeforeAOPHandle> beforeHandles = new Dictionary<String, BeforeAOPHandle>();
        private Dictionary<String, AfterAOPHandle> afterHandles = new Dictionary<String, AfterAOPHandle>();
        private Dictionary<String, InterruptAOPHandle> interruptHandles = new Dictionary<String, InterruptAOPHandle>();

        /// <summary>
        /// The AddAll methods run from this base constructor, before the subclass constructor body,
        /// so they can rely only on their arguments and field initializers.
        /// </summary>
        protected AOPSink(IMessageSink nextSink, List<String> beforeMethodNames, List<String> afterMethodNames, List<String> interruptMethodNames)
        {
            this.nextSink = nextSink;
            AddAllBeforeAOPHandles(beforeMethodNames);
            AddAllAfterAOPHandles(afterMethodNames);
            AddAllInterruptAOPHandles(interruptMethodNames);
        }

        protected abstract void AddAllBeforeAOPHandles(List<String> methodNames);
        protected abstract void AddAllAfterAOPHandles(List<String> methodNames);
        protected abstract void AddAllInterruptAOPHandles(List<String> methodNames);

        protected void AddBeforeAOPHandle(String methodName, BeforeAOPHandle handle) { beforeHandles[methodName] = handle; }
        protected void AddAfterAOPHandle(String methodName, AfterAOPHandle handle) { afterHandles[methodName] = handle; }
        protected void AddInterruptAOPHandle(String methodName, InterruptAOPHandle handle) { interruptHandles[methodName] = handle; }

        public IMessageSink NextSink { get { return nextSink; } }

        public IMessage SyncProcessMessage(IMessage msg)
        {
            IMethodCallMessage callMsg = msg as IMethodCallMessage;
            if (callMsg == null) return nextSink.SyncProcessMessage(msg);
            // ToUpper uses the current culture; "Deposit" becomes "DEPOSIT".
            String name = callMsg.MethodName.ToUpper();
            BeforeAOPHandle before;
            AfterAOPHandle after;
            InterruptAOPHandle interrupt;
            if (beforeHandles.TryGetValue(name, out before)) before(callMsg);
            // When the interrupt returns true, the target is never called and the after handler is
            // skipped, but the before handler has already run. The caller receives a return
            // message with a null return value.
            if (interruptHandles.TryGetValue(name, out interrupt) && interrupt(msg)) return new ReturnMessage(null, callMsg);
            IMessage replyMsg = nextSink.SyncProcessMessage(msg);
            // Because of the "as" cast, the after handler receives null when the reply is not a
            // method return message.
            if (afterHandles.TryGetValue(name, out after)) after(replyMsg as IMethodReturnMessage);
            return replyMsg;
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            return nextSink.AsyncProcessMessage(msg, replySink);
        }
    }
}
