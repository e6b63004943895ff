/*
 * Carries method-name lists and before, after and interrupt delegates for aspect interception, and
 * passes them unchanged to a new AOPMessageSink on each CreateAOPSink call, built around the sink
 * it is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace VeldeVio.Message
{
    /// <summary>
    /// A true result from an interrupt handler interrupts the call.
    /// </summary>
    public delegate Boolean InterruptAOPHandle(System.Runtime.Remoting.Messaging.IMessage msg);
    public delegate void BeforeAOPHandle(System.Runtime.Remoting.Messaging.IMethodCallMessage callMsg);
    public delegate void AfterAOPHandle(System.Runtime.Remoting.Messaging.IMethodReturnMessage replyMsg);

    public class AOPMessageProperty : AOPProperty
    {
        /// <summary>
        /// The lists are stored as given, not copied, so later changes the caller makes to them are
        /// seen by sinks created afterwards.
        /// </summary>
        private List<String> beforeMethodNames, afterMethodNames, interruptMethodNames;
        private BeforeAOPHandle beforeAction;
        private AfterAOPHandle afterAction;
        private InterruptAOPHandle interruptAction;

        public AOPMessageProperty(List<String> beforeMethodNames, List<String> afterMethodNames, List<String> interruptMethodNames, BeforeAOPHandle beforeAction, AfterAOPHandle afterAction, InterruptAOPHandle interruptAction)
        {
            this.beforeMethodNames = beforeMethodNames;
            this.afterMethodNames = afterMethodNames;
            this.interruptMethodNames = interruptMethodNames;
            this.beforeAction = beforeAction;
            this.afterAction = afterAction;
            this.interruptAction = interruptAction;
        }

        protected override IMessageSink CreateAOPSink(IMessageSink nextSink)
        {
            // Passing nextSink keeps the existing chain reachable from the new sink.
            return new AOPMessageSink(nextSink, beforeMethodNames, afterMethodNames, interruptMethodNames, beforeAction, afterAction, interruptAction);
        }
    }
}
