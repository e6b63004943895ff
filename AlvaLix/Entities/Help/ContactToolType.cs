/*
 * Numbered contact channels, with All as its own member alongside the single channels.
 */
namespace AlvaLix.Entities.Help
{
    public enum ContactToolType
    {
        /// <summary>
        /// Numbering starts at 1, so default(ContactToolType), which is 0, matches no named member.
        /// </summary>
        All=1,
        Phone=2,
        SMS=3,
        Email=4,
        Fax=5,
        IMChat=6,
        Video=7
    }
}
