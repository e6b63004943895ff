/*
 * Callback given the OneToOneCall whose status is to be initialised.
 */
namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public delegate void InitCallStatusDelegate(OneToOneCall call);
}
