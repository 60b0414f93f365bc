namespace GalvaVik
{
    /// <summary>
    /// Which adjustment preview a keyer module is asked to calculate.
    /// </summary>
    public enum ModuleIFParameters
    {
        Null,
        RedThreshold,
        GreenThreshold,
        BlueThreshold
    }
}
