/*
 * A locally stored alert message with a title, author, receiver, content, read and depart flags,
 * and an SMS receiver type.
 */
using System;
using AlvaLix.Entities.Base;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Tools.BBS
{
    public interface IElectronalert : IStandardLocalEntity
    {
        string Title { get; set; }

        /// <summary>
        /// The creator is kept as a string, apart from the non-nullable CreateDate.
        /// </summary>
        string Created { get; set; }

        DateTime CreateDate { get; set; }

        string Receiver { get; set; }

        string Content { get; set; }

        bool IsRead { get; set; }

        bool IsDepart { get; set; }

        SMSReceiverType SmsToReceiverType { get; set; }
    }
}
