// Stands in for AviSynth and DirectShow, which are not available here. Instead of running the
// script, AviManager serves the AVI file it names in DirectShowSource directly.
using System;
using System.IO;
using System.Text;

namespace AviFile
{
    /// <summary>
    /// Reads scripts like the one FrameServerAviSynth writes:
    /// DirectShowSource("C:\clip.avi") followed by ConvertToRGB().
    /// </summary>
    internal static class AviSynthScript
    {
        /// <summary>
        /// Returns the AVI file named by the first DirectShowSource line, relative paths resolved
        /// against the script's folder. convertToRgb tells whether ConvertToRGB appears, which makes
        /// the frames 24-bit.
        /// </summary>
        public static string SourceFile(string scriptFile, out bool convertToRgb)
        {
            string source = null;
            convertToRgb = false;
            foreach (string line in File.ReadAllLines(scriptFile, Encoding.Default))
            {
                string code = line.Trim();
                if (code.StartsWith("#")) continue;
                int open = code.IndexOf('"');
                int close = open < 0 ? -1 : code.IndexOf('"', open + 1);
                if (source == null && close > 0 && code.StartsWith("DirectShowSource", StringComparison.OrdinalIgnoreCase))
                    source = code.Substring(open + 1, close - open - 1);
                // Also found when chained after the source, as in DirectShowSource("a.avi").ConvertToRGB().
                if (code.Substring(close + 1).IndexOf("ConvertToRGB", StringComparison.OrdinalIgnoreCase) >= 0)
                    convertToRgb = true;
            }
            if (source == null) throw new InvalidDataException("The script has no DirectShowSource(\"file\").");
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(scriptFile)), source);
        }
    }
}
