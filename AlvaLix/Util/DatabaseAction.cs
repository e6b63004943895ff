namespace AlvaLix.Util
{
    /// <summary>
    /// The kind of database work a logged database error happened in (LogManager.AddDatabaseError).
    /// </summary>
    public enum DatabaseAction
    {
        Select,
        Insert,
        Update,
        Delete
    }
}
