/*
 * Single untyped callback shape that every Spring advice class here forwards to.
 */
namespace VeldeVio.Springs
{
    public delegate void AdviceHandler(params object[] args);
}
