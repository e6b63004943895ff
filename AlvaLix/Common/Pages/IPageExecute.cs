/*
 * Runs a page's action, returning success and passing error text back by reference.
 */
namespace AlvaLix.Common.Pages
{
    public interface IPageExecute
    {
        bool Excute(ref string errorMsg);
    }
}
