/*
 * Declares one install step with no arguments or result.
 */
namespace AlvaLix.Services.Sys.Deploy
{
    public interface IInstaller
    {
        void Install();
    }
}
