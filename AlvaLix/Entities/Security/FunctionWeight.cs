/*
 * Function kinds used for permission checks.
 */
namespace AlvaLix.Entities.Security
{
    public enum FunctionWeight
    {
        /// <summary>
        /// Every value is a distinct prime, so no member's value is a product of other members'
        /// values.
        /// </summary>
        Create = 2,
        Modify = 3,
        Destroy = 5,
        View = 7,
        AddItem = 11,
        ModifyItem = 13,
        RemoveItem = 17,
        ViewItem = 19
    }
}
