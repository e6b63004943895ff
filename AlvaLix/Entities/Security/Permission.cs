/*
 * Encodes a permission as one integer weight: the product of the granted function weights. A
 * function is granted when the weight divides evenly by that function's value.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities.Security
{
    /// <summary>
    /// 权限实现类 
    /// </summary>
    public class Permission : IPermission
    {
        #region 构造函数

        public Permission(string description, IEnumerable<FunctionWeight> functions)
            : this(description, Permission.Compute(functions))
        { }

        public Permission(string description, int weight)
        {
            this.description = description;
            this.weight = weight;
        }

        public Permission(int weight)
            : this(null, weight)
        { }

        #endregion

        #region 私有方法
        /// <summary>
        /// Starts at 1, so an empty list gives 1; e.g. functions valued 3 and 5 give 15, and a
        /// large product wraps around unchecked.
        /// </summary>
        private static int Compute(IEnumerable<FunctionWeight> functions)
        {
            int weight = 1;
            foreach (FunctionWeight function in functions)
            {
                weight *= (int)function;
            }
            return weight;
        }
        #endregion

        #region IPermission 成员

        public bool Check(FunctionWeight function)
        {
            int f = (int)function;
            // With weight 15, values 3 and 5 pass but 7 fails; a function value of 0 makes the
            // modulo throw DivideByZeroException.
            return weight % f == 0;
        }

        public int GetUsePermition()
        {
            return 133;
        }

        public int GetMatainPermition()
        {
            // Multiplies the use value by 11, 13 and 17, so this value is always divisible by
            // GetUsePermition.
            return GetUsePermition() * 11 * 13 * 17;
        }
        #endregion
        #region 内部变量
        private int weight;
        private string description;
        #endregion
    }

}
