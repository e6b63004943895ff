/*
 * Spring throws advice; its single Exception parameter matches any exception that the target
 * method raises.
 */
using System;
using Spring.Aop;

namespace VeldeVio.Springs
{
    public class ExceptionAdvice : IThrowsAdvice
    {
        private AdviceHandler dele;

        public ExceptionAdvice(AdviceHandler dele)
        {
            this.dele = dele;
        }
        public void AfterThrowing(Exception ex)
        {
            dele(ex);
        }
    }
}
