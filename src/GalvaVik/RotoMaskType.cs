/*
 * Two roto mask kinds: garbage (value 0) and additive (value 1).
 */
namespace GalvaVik
{
    public enum RotoMaskType
    {
        Garbage,
        Additive
    }
}
