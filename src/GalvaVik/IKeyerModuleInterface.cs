namespace GalvaVik
{
    using System.Drawing;

    /// <summary>
    /// Dies ist das Interface for alle Keyer Module
    /// </summary>
    public interface IKeyerModuleInterface
    {
        /// <summary>
        /// Raised when the module needs its matte recalculated.
        /// </summary>
        event Keyer.CalculationEventHandler CalculationRequested;

        /// <summary>
        /// Raised when only the adjustment pass is needed.
        /// </summary>
        event Keyer.CalculationEventHandler AdjustmentCalculationRequested;

        Matte Matte { get; }

        /// <summary>
        /// Write-only inputs: the keyer is handed these mattes and never exposes them back.
        /// </summary>
        Matte GarbageMatte { set; }

        Matte AdditiveMatte { set; }

        bool KeyerEnabled { get; set; }

        bool DifferenceKeyingEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether external requests for calculation are allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if external request for calculation is allowed; otherwise, <c>false</c>.
        /// </value>
        bool ExternalRequestForCalculation { get; set;}

        /// <summary>
        /// Screen colour and HSL values are supplied from outside; the module does not report them
        /// back.
        /// </summary>
        ScreenTypes ScreenType { set; }

        float Hue { set; }

        /// <summary>
        /// The array counterparts are set separately from the single Hue, Saturation and Lightness
        /// values.
        /// </summary>
        float[] EmptyHue { set; }

        float Saturation { set; }

        float[] EmptySaturation { set; }

        float Lightness { set; }

        float[] EmptyLightness { set; }

        /// <summary>
        /// Initializes the matte.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void InitializeMatte(int width, int height);

        /// <summary>
        /// Setzt Ersatz-Matte
        /// </summary>
        /// <param name="matteNumber"> 0 = RoboMask, 1 = GarbageMask, 2 = AdditiveMask </param>
        /// <param name="extMatte"> Ersatz-Matte </param>
        void SetExternalMatte(int matteNumber, IKeyerModuleInterface extMatte);

        /// <summary>
        /// Setzt Default - Werte
        /// </summary>
        void SetDefaults();

        /// <summary>
        /// Speichert Einstellungen der Matte im XML-File
        /// </summary>
        /// <param name="doc"> Objektvariable von Klasse SimpleXML, ist für gleiches XML-Document bei allen Keyer-Modul vorgesehen</param>
        /// <param name="node"> Master-Node für diesen Keyer in XML-File </param>
        void SaveXML(SimpleXml doc, string node);

        /// <summary>
        /// Liest Einstellungen der Matte im XML-File
        /// </summary>
        /// <param name="doc"> Objektvariable von Klasse SimpleXML, ist für gleiches XML-Document bei allen Keyer-Modul vorgesehen</param>
        /// <param name="node"> Master-Node für diesen Keyer in XML-File </param>
        void ReadXML(SimpleXml doc, string node);
  
        /// <summary>
        /// Eigentliche Adjustmentberechnung
        /// </summary>
        /// <param name="bmp"> Bitmap zur bearbeitung </param>
        void CalculateAdjustments(Bitmap bmp, int parameter);

        /// <summary>
        /// Eigentliche Mattenberechnung
        /// </summary>
        /// <param name="bmp"> Bitmap zur bearbeitung </param>
        void CalculateMatte(Bitmap bmp);

        /// <summary>
        /// Bereite für Berechnung vor
        /// </summary>
        void PrepareForCalculation();
    }
}
