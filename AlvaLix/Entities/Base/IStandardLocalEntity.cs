/*
 * Local entity contract extended with a long numeric Id for records kept on the client.
 */
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities.Base
{
    public interface IStandardLocalEntity:ILocalEntity
    {
        long Id { get; set; }
    }
}
