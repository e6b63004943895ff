// Stands in for Spring.NET's advice interfaces (AopAlliance.Aop, AopAlliance.Intercept, Spring.Aop).
using System.Reflection;

namespace AopAlliance.Aop
{
    public interface IAdvice { }
}

namespace AopAlliance.Intercept
{
    public interface IMethodInvocation
    {
        MethodInfo Method { get; }
        object Proxy { get; }
        object This { get; }
        object[] Arguments { get; }
        object Proceed();
    }

    public interface IMethodInterceptor : AopAlliance.Aop.IAdvice
    {
        object Invoke(IMethodInvocation invocation);
    }
}

namespace Spring.Aop
{
    public interface IMethodBeforeAdvice : AopAlliance.Aop.IAdvice
    {
        void Before(MethodInfo method, object[] args, object target);
    }

    public interface IAfterReturningAdvice : AopAlliance.Aop.IAdvice
    {
        void AfterReturning(object returnValue, MethodInfo method, object[] args, object target);
    }

    /// <summary>Marker: the proxy calls a public AfterThrowing(SomeException) whose parameter takes the thrown exception.</summary>
    public interface IThrowsAdvice : AopAlliance.Aop.IAdvice { }
}
