/*
 * Reasons a session went offline; default zero means ManMade, not NONE.
 */
namespace AlvaLix.Entities.Help
{
    public enum OfflineCondition
    {
        ManMade = 0,
        Conflict = 1,
        NetError = 2,
        NONE = 3
    }
}
