/*
 * Spring after-returning advice that forwards the return value, method, arguments and target to a
 * single handler.
 */
using Spring.Aop;
using System.Reflection;

namespace VeldeVio.Springs
{
    public class AfterAdvice : IAfterReturningAdvice
    {
        private AdviceHandler dele;

        public AfterAdvice(AdviceHandler dele)
        {
            this.dele = dele;
        }

        public void AfterReturning(object returnValue, MethodInfo method, object[] args, object target)
        {
            // Spring runs this only after a normal return; a thrown exception skips it.
            dele(returnValue, method , args , target);
        }
    }
}
