/*
 * A permission that answers yes or no for one function weight.
 */
namespace AlvaLix.Entities.Security
{
    public interface IPermission
    {
        bool Check(FunctionWeight function);
    }
}
