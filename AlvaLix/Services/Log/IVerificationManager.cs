/*
 * Declares the verification manager: untreated flags, their count, and lists split into untreated
 * and treated.
 */
namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos.Local;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Communication.IM;
    using AlvaLix.Entities.Tools.IM;
    using System.Collections.Generic;

    public interface IVerificationManager : ILocalEntityManager<IVerification, VerificationDao>
    {
        void ChangeUntreated(IRequestMessage message, bool untreated);
        int GetUntreatedCount();
        List<IVerification> GetUntreatedList();
        List<IVerification> GetTreatedList();
    }
}
