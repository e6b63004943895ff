/*
 * Callback carrying the search text used for searching and building a tree.
 */
namespace AlvaLix.ControlLib.Contact.Select
{
    public delegate void SearchAndBuildTreeHandler(string searchInfo);
}
