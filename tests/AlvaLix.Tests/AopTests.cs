/*
 * Checks what the callback given to AOP.GetProxy receives around AopCounter.Add. Each argument
 * array is kept in calls. A normal return gives four items, the result first and the call's
 * arguments third. A throw gives one item, the exception, which still reaches the caller.
 */
using System;
using System.Collections.Generic;
using VeldeVio.Springs;
using Xunit;

namespace AlvaLix.Tests
{
    public interface IAopCounter { int Add(int n); }

    public class AopCounter : IAopCounter
    {
        /// <summary>
        /// Starts at 10, so Add(5) gives 15, the value the after-returning record must carry.
        /// </summary>
        private int total = 10;
        public int Add(int n)
        {
            if (n < 0) throw new ArgumentException("negative");
            return total += n;
        }
    }

    public class AopTests
    {
        private readonly List<object[]> calls = new List<object[]>();

        private IAopCounter Proxy()
        {
            // Each call wraps a new counter, so every test starts from 10, and xUnit gives each
            // test its own calls list.
            return (IAopCounter)AOP.GetProxy(new AopCounter(), args => calls.Add(args));
        }

        [Fact]
        public void AfterReturningAdviceSeesTheReturnValue()
        {
            Assert.Equal(15, Proxy().Add(5));
            object[] after = calls.Find(a => a.Length == 4);
            Assert.Equal(15, after[0]);
            Assert.Equal(new object[] { 5 }, (object[])after[2]);
        }

        [Fact]
        public void ThrowsAdviceSeesTheExceptionWhichStillReachesTheCaller()
        {
            ArgumentException thrown = Assert.Throws<ArgumentException>(() => Proxy().Add(-1));
            Assert.Contains(calls, a => a.Length == 1 && a[0] == thrown);
            Assert.DoesNotContain(calls, a => a.Length == 4);
        }
    }
}
