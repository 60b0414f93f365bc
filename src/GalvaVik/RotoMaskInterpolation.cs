/*
 * Two roto mask interpolation choices: hold a value, or interpolate linearly.
 */
namespace GalvaVik
{
    public enum RotoMaskInterpolation
    {
        Hold,
        Linear
    }
}
