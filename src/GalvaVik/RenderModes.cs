/*
 * Render outputs: preview, final with straight or premultiplied alpha, alpha only, or straight or
 * premultiplied RGB only.
 */
namespace GalvaVik
{
    public enum RenderModes
    {
        Preview,
        FinalWithAlpha,
        FinalPremultWithAlpha,
        AlphaOnly,
        RGBOnly,
        PremultRGBOnly
    }
}
