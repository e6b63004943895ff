/*
 * Lists three close causes: ClickSelfFormClose, OtherFormClose and OrderFormClose, numbered 0 to
 * 2.
 */
namespace AlvaLix
{
    public enum CloseType
    {
        ClickSelfFormClose = 0,
        OtherFormClose = 1,
        OrderFormClose = 2
    }
}
