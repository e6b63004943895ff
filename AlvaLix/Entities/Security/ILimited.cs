/*
 * An entity that can answer whether a given function is allowed on it.
 */
namespace AlvaLix.Entities.Security
{
    public interface ILimited
    {
        bool CheckPermission(FunctionWeight function);
    }
}
