namespace AlvaLix.Services.Main
{
    /// <summary>
    /// The log manager handed out by ManagerFacade.LogManager.
    /// </summary>
    public interface ILogManager
    {
    }
}
