/*
 * Grants a function when any non-null owner grants it; owners is enumerated again on every Check,
 * so later changes to the passed collection are seen.
 */
using System.Collections.Generic;

namespace AlvaLix.Entities.Security
{
    /// <summary>
    /// 条目的权限：所在的任一受限实体（组）具备该功能即具备
    /// </summary>
    public class ItemPermition : IPermission
    {
        private IEnumerable<ILimited> owners;

        public ItemPermition(IEnumerable<ILimited> owners)
        {
            this.owners = owners;
        }

        public bool Check(FunctionWeight function)
        {
            foreach (ILimited owner in owners)
            {
                if (owner != null && owner.CheckPermission(function))
                    return true;
            }
            // An empty owner set, or one holding only nulls, grants nothing.
            return false;
        }
    }
}
