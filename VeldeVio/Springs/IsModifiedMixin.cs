/*
 * Holds a read-write modified flag, false until set, and carries the advice marker interface for
 * Spring.NET.
 */
using AopAlliance.Intercept;
using Spring.Aop;
namespace VeldeVio.Springs
{
    public class IsModifiedMixin : IIsModified, AopAlliance.Aop.IAdvice
    {
	    private bool isModified = false;

        public virtual bool IsModified
        {
            get { return this.isModified; }
            set { this.isModified = value; }
        }
    }
}
