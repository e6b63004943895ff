/*
 * Adapts three delegates to the before, after and stop advice interfaces, so one object can fill
 * all three roles. Each interface method passes its message to the matching delegate through
 * DynamicInvoke. The delegates are set only by the constructor and the properties.
 */
using System;

namespace VeldeVio.Earthworm
{
    public class Advice : IBeforeAdvice, IAfterAdvice, IStopAdvice
    {
        private BeforeHandler before;
        public BeforeHandler Before
        {
            get { return before; }
            set { before = value; }
        }

        private AfterHandler after;
        public AfterHandler After
        {
            get
            {
                return after;
            }
            set
            {
                after = value;
            }
        }

        private InterruptHandler interrupt;
        public InterruptHandler Interrupt
        {
            get { return interrupt; }
            set { interrupt = value; }
        }

        public Advice(BeforeHandler before, AfterHandler after, InterruptHandler interrupt)
        {
            this.before = before;
            this.after = after;
            this.interrupt = interrupt;
        }

        public void DoAdvice(System.Runtime.Remoting.Messaging.IMethodCallMessage callMsg)
        {
            // DynamicInvoke throws if the delegate is null, and it wraps any exception the handler
            // raises in a TargetInvocationException.
            before.DynamicInvoke(callMsg);
        }

        public void DoAdvice(System.Runtime.Remoting.Messaging.IMethodReturnMessage callMsg)
        {
            after.DynamicInvoke(callMsg);
        }

        public Boolean CanContinueMethod(System.Runtime.Remoting.Messaging.IMethodCallMessage msg)
        {
            // The handler's boxed result is unboxed here; an InterruptHandler is declared to
            // return Boolean, so the cast holds.
            return (Boolean)interrupt.DynamicInvoke(msg);
        }
    }
}
