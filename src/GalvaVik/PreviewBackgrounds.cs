/*
 * Backdrops for the preview: a solid colour, three checker sizes, or video.
 */
namespace GalvaVik
{
    public enum PreviewBackgrounds
    {
        SolidColor,
        CheckerSmall,
        CheckerMedium,
        CheckerLarge,
        Video
    }
}
