/*
 * Lists the calculation requests: idle and stop, channel and difference subtraction, adjustments,
 * and rendering.
 */
namespace GalvaVik
{
    public enum CalcTypes
    {
        Idle,
        Stop,
        RedSubtract,
        GreenSubtract,
        BlueSubtract,
        DiffSubtract,
        HueAdjust,
        ShadowAdjust,
        HighLightAdjust,
        Render,
        LoadAndRender
    }
}
