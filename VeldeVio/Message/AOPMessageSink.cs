/*
 * Message sink that registers one wrapper per listed method name for each of the before, after and
 * interrupt phases. Each wrapper forwards to a delegate supplied at construction. The next sink
 * and the name lists go to the base sink. The three AddAll overrides register the wrappers with
 * the base class under upper-cased names. The wrappers skip null messages and do nothing when
 * their delegate is missing, except the interrupt wrapper, which answers false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace VeldeVio.Message
{
    public class AOPMessageSink : AOPSink
    {
        private BeforeAOPHandle beforeAction = null;
        private AfterAOPHandle afterAction = null;
        private InterruptAOPHandle interruptAction = null;

        public AOPMessageSink(IMessageSink nextSink, List<String> beforeMethodNames, List<String> afterMethodNames, List<String> interruptMethodNames, BeforeAOPHandle beforeAction, AfterAOPHandle afterAction, InterruptAOPHandle interruptAction)
            : base(nextSink, beforeMethodNames, afterMethodNames, interruptMethodNames)
        {
            this.beforeAction = beforeAction;
            this.afterAction = afterAction;
            this.interruptAction = interruptAction;
        }

        protected override void AddAllBeforeAOPHandles(List<String> methodNames)
        {
            // A null or empty list registers nothing for that phase.
            if (methodNames == null || methodNames.Count == 0) return;
            foreach (String methodName in methodNames)
            {
                // Names are upper-cased, so "Save" is registered as "SAVE". Every listed name gets
                // a new delegate to the same Before_Log method, which keeps no per-name state.
                AddBeforeAOPHandle(methodName.ToUpper(), new BeforeAOPHandle(this.Before_Log));
            }
        }

        protected override void AddAllAfterAOPHandles(List<String> methodNames)
        {
            if (methodNames == null || methodNames.Count == 0) return;
            foreach (String methodName in methodNames)
            {
                AddAfterAOPHandle(methodName.ToUpper(), new AfterAOPHandle(this.After_Log));
            }
        }

        protected override void AddAllInterruptAOPHandles(List<String> methodNames)
        {
            if (methodNames == null || methodNames.Count == 0) return;
            foreach (String methodName in methodNames)
            {
                AddInterruptAOPHandle(methodName.ToUpper(), new InterruptAOPHandle(Interrupt_Log));
            }
        }

        private void Before_Log(IMethodCallMessage callMsg)
        {
            if (callMsg == null) { return; }
            // A null beforeAction turns the wrapper into a no-op.
            if (beforeAction != null) beforeAction(callMsg);
        }

        private void After_Log(IMethodReturnMessage replyMsg)
        {
            if (replyMsg == null) { return; }
            if (afterAction != null) afterAction(replyMsg);
        }

        private Boolean Interrupt_Log(IMessage msg)
        {
            // With no interrupt delegate the answer is false. Unlike the other two wrappers, this
            // one passes a null message on to the delegate.
            if (interruptAction == null) return false;
            return interruptAction(msg);
        }

    }
}
