using System;

namespace VeldeVio.Message
{
    /// <summary>
    /// A true result from an interrupt handler interrupts the call.
    /// </summary>
    public delegate Boolean InterruptAOPHandle(System.Runtime.Remoting.Messaging.IMessage msg);
    public delegate void BeforeAOPHandle(System.Runtime.Remoting.Messaging.IMethodCallMessage callMsg);
    public delegate void AfterAOPHandle(System.Runtime.Remoting.Messaging.IMethodReturnMessage replyMsg);
}
