/*
 * A form exposing an ISingletonObject through a read-only property.
 */
using AlvaLix.Entities;

namespace AlvaLix.ControlLib
{
    public interface ISingletonForm
    {
        ISingletonObject SingletonObject { get; }
    }
}
