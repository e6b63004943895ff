/*
 * A locally stored entity that holds one name and a string value.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Setting
{
    public interface IProperty : ILocalEntity
    {
        string Name { get; set; }
        string PropValue { get; set; }
    }
}
