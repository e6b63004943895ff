/*
 * Shows two ways of adding aspects. An Account, seen through IAccount, is handed to AOP.GetProxy
 * together with the Advice callback. Till, a ContextBoundObject, gets its actions from the
 * AOPMessage attribute, which names Log's methods. Advice tells its notifications apart by
 * argument count and by the type of the first argument.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using AopAlliance.Intercept;
using VeldeVio.Message;
using VeldeVio.Springs;

namespace VeldeVioExample
{
    public interface IAccount { decimal Withdraw(decimal amount); }

    public class Account : IAccount
    {
        /// <summary>
        /// The balance starts at 100, so Withdraw(30) returns 70, and Withdraw(500) then throws
        /// because 500 &gt; 70.
        /// </summary>
        private decimal balance = 100;
        public decimal Withdraw(decimal amount)
        {
            if (amount > balance) throw new InvalidOperationException("balance too low");
            // The new balance is returned after subtracting.
            return balance -= amount;
        }
    }

    // Context-bound: Log's actions run before/after Deposit; Log.OnInterrupt stops Close.
    [AOPMessage("Deposit", "Deposit", "Close", "VeldeVioExample.exe", "VeldeVioExample.Log", "OnBefore", "OnAfter", "OnInterrupt")]
    public class Till : ContextBoundObject
    {
        private int total;
        public int Deposit(int amount) { Console.WriteLine("  Deposit runs"); return total += amount; }
        public void Close() { Console.WriteLine("  Close runs"); }
    }

    public class Log
    {
        public void OnBefore(IMethodCallMessage m) { Console.WriteLine("aspect before " + m.MethodName + "(" + String.Join(", ", m.Args) + ")"); }
        public void OnAfter(IMethodReturnMessage m) { Console.WriteLine("aspect after " + m.MethodName + " -> " + m.ReturnValue); }
        /// <summary>
        /// This always returns true, so any call it guards never runs. It reads the method name
        /// from the message's "__MethodName" property.
        /// </summary>
        public Boolean OnInterrupt(IMessage m) { Console.WriteLine("aspect interrupts " + m.Properties["__MethodName"]); return true; }
    }

    static class Program
    {
        static void Main()
        {
            // Relative file names, such as the assembly name in Till's attribute, then resolve
            // against the executable's folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The object returned by GetProxy must implement IAccount, or this cast throws
            // InvalidCastException.
            IAccount account = (IAccount)AOP.GetProxy(new Account(), Advice);
            Console.WriteLine("Withdraw(30) = " + account.Withdraw(30));
            try { account.Withdraw(500); }
            catch (InvalidOperationException ex) { Console.WriteLine("caught: " + ex.Message); }

            Till till = new Till();
            Console.WriteLine("Deposit(5) = " + till.Deposit(5));
            till.Close();
        }

        /// <summary>
        /// Three arguments mean a before call (method and argument array) and four an
        /// after-returning call (return value first). Otherwise, an Exception first means a throw,
        /// and anything else is cast to an IMethodInvocation. For example, the call Withdraw(30)
        /// prints "before Withdraw(30)".
        /// </summary>
        static void Advice(params object[] args)
        {
            if (args.Length == 3) Console.WriteLine("before " + ((MethodInfo)args[0]).Name + "(" + String.Join(", ", (object[])args[1]) + ")");
            else if (args.Length == 4) Console.WriteLine("after-returning " + ((MethodInfo)args[1]).Name + " -> " + args[0]);
            else if (args[0] is Exception) Console.WriteLine("throws " + ((Exception)args[0]).Message);
            else Console.WriteLine("intercepted " + ((IMethodInvocation)args[0]).Method.Name);
        }
    }
}
