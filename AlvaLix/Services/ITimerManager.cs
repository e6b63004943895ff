/*
 * Declares the clock service; it is IDisposable, so the owner must dispose it.
 */
namespace AlvaLix.Services
{
    using System;

    public interface ITimerManager : IDisposable
    {
        DateTime Now { get; }
    }
}
