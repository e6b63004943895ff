/*
 * Spring before advice that passes the method, arguments and target to a handler ahead of the
 * call.
 */
using Spring.Aop;
using System.Reflection;

namespace VeldeVio.Springs
{
    public class BeforeAdvice : IMethodBeforeAdvice
    {
        private AdviceHandler dele;
        public BeforeAdvice(AdviceHandler dele)
        {
            this.dele = dele;
        }

        public void Before(MethodInfo method, object[] args, object target)
        {
            dele(method, args, target);
        }
    }
}
