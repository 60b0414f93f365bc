/*
 * Backing screen colours the keyer can be set to: green, blue, red, black or white.
 */
namespace GalvaVik
{
    public enum ScreenTypes
    {
        Green,
        Blue,
        Red,
        Black,
        White
    }
}
