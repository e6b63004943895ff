namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos;
    using AlvaLix.Entities.Impl;

    /// <summary>
    /// Stores the sent SMS records locally.
    /// </summary>
    public interface ISmsLogManager : ILocalEntityManager<SmsLog, SmsLogDao>
    {
    }
}
