/*
 * Whether a roto mask is off, or is applied as positive or negative.
 */
namespace GalvaVik
{
    public enum RotoMaskMode
    {
        Disabled,
        Positive,
        Negative
    }
}
