/*
 * Declares the two sides of a file offer: the initiator exposes Initiate, SendFile and an
 * InitiateResult event with an accept flag, and the target answers through ReplyInitiate.
 */
using AlvaLix.Services.FileTransfer;
using System;

namespace AlvaLix.Services.FileTransfer
{
    public interface IFileInitiator
    {
        void Initiate();
        event HandleInitiateResult InitiateResult;
        event EventHandler OnlineReceving;
        void SendFile();
    }

    public interface IFileTarget
    {
        void ReplyInitiate(bool accepted);
    }
}
