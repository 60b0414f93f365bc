using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using FreeImageAPI;


namespace GalvaVik
{
	/// <summary>
	/// The main form for the GalvaVik.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region Nested enum
		/// <summary>
		/// Selects where input frames come from: no video, the tool's own reader, or an external
		/// AviSynth frame server.
		/// </summary>
		private enum InputFrameServer
		{
			NoVideo,
			Internal, 
			AviSynth,
		}
		
		#endregion
	}
}
