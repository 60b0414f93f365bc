/*
 * Export choices combining PNG, BMP, JPG, TGA or AVI with single or split output.
 */
namespace GalvaVik
{
    public enum OutputTypes
    {
        PNGSingle,
        PNGSplit,
        BMPSplit,
        JPGSplit,
        TGASingle,
        TGASplit,
        AVISingle,
        AVISplit
    }
}
