/*
 * Each test starts its own MainForm through Harness, imports a small generated sequence or a set
 * of hand-made frames, changes private controls by reflection, switches keyer modules with their
 * toolbar buttons, and reads pixels back from the preview or the keyer's frames. Pixel (2, 2)
 * always lies on the green screen and (15, 11) inside the subject square, so each assertion checks
 * one side of the key. Every form is closed in a finally block, so a failed assertion still clears
 * the unsaved-changes flag and disposes the window before the next test starts one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GalvaVik.Tests
{
    /// <summary>
    /// The matte and the colour as the preview shows them, with the settings changed through the
    /// controls of MainForm.
    /// </summary>
    public class KeyingTests
    {
        [Fact]
        public void ColourDifferenceKeysTheScreenAwayAndKeepsTheSubject()
        {
            // Without a module switched on, the matte keeps every pixel, so the screen reads 255
            // before any keying.
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                // With no module on, everything is kept.
                Assert.Equal(255, Harness.Matte(form).GetPixel(2, 2).R);

                // The threshold shows the module's adjustment preview: what it keys in yellow,
                // the rest as the grey of 255 - 150 less the colour difference.
                KeyerModuleColorDifference module = Harness.Get<KeyerModuleColorDifference>(form, "keyerModuleColorDifference");
                // Setting the threshold alone, without the toolbar button, switches the preview to
                // the module's adjustment view rather than the matte.
                Harness.Get<NumberUserControl>(module, "blackThresholdNumberUserControl").Value = 150;
                Bitmap adjustment = Harness.Preview(form);
                Assert.Equal(Color.FromArgb(255, 255, 0), adjustment.GetPixel(2, 2));
                // The subject pixel of frame 1 is (140, 90, 120), and the expected 105 is the full
                // 255 - 150 with nothing taken off.
                Assert.Equal(Color.FromArgb(105, 105, 105), adjustment.GetPixel(15, 11));

                // The button switches the module into the key, and the matte then drops the screen
                // (0) while keeping the subject (255).
                Harness.Click(form, "colDiffMatteToolStripButton");
                Bitmap matte = Harness.Matte(form);
                Assert.Equal(0, matte.GetPixel(2, 2).R);
                Assert.Equal(255, matte.GetPixel(15, 11).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void HueModuleKeysTheScreenHueAndDifferenceKeyingChangesIt()
        {
            MainForm form = Harness.Start();
            try
            {
                string folder = Harness.NewFolder();
                Harness.Import(form, Harness.WriteSequence(folder, 3));
                KeyerModuleHue hueModule = Harness.Get<KeyerModuleHue>(form, "keyerModuleHue");
                // A hue width of 60 is wide enough that the screen reads below 10 and not only as
                // exactly 0, while the subject's hue falls outside it.
                Harness.Get<NumberUserControl>(hueModule, "hueWidthNumberUserControl").Value = 60;
                Harness.Click(form, "hueMatteToolStripButton");
                Bitmap matte = Harness.Matte(form);
                Assert.True(matte.GetPixel(2, 2).R < 10);
                Assert.Equal(255, matte.GetPixel(15, 11).R);

                // The empty frame is the frame shown, so the subject's own hue is keyed away too.
                Harness.Get<NumberUserControl>(form, "diffFramesNumberUserControl").Value = 1;
                // Choosing index 1 turns on difference keying against frame 1, which is also the
                // frame on show, so the subject pixel matches its own empty frame and keys to 0.
                Harness.Get<ComboBox>(form, "diffKeyingComboBox").SelectedIndex = 1;
                Assert.Equal(0, Harness.Preview(form).GetPixel(15, 11).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void DifferenceKeyingAveragesTheEmptyFramesTheGeneralTabStartsWith()
        {
            // The square is red in frame 1 and blue in frames 2 and 3; frame 4's is their average,
            // whose hue is far from frame 1's alone.
            string folder = Harness.NewFolder();
            // Frame 4's square (85, 0, 170) is the exact mean of red (255, 0, 0) and two blues (0,
            // 0, 255): 255 / 3 = 85 and 510 / 3 = 170.
            Color[] squares = { Color.Red, Color.Blue, Color.Blue, Color.FromArgb(85, 0, 170) };
            for (int frame = 1; frame <= squares.Length; frame++)
            {
                using (Bitmap bmp = new Bitmap(32, 24, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Harness.Screen);
                        using (SolidBrush brush = new SolidBrush(squares[frame - 1]))
                            g.FillRectangle(brush, 10, 8, 12, 8);
                    }
                    bmp.Save(Path.Combine(folder, "empty" + frame.ToString("D4") + ".png"), ImageFormat.Png);
                }
            }
            MainForm form = Harness.Start();
            try
            {
                // Importing the first file brings in all four frames, so the sequence serves both
                // as the empty frames and as the frame that gets keyed.
                Harness.Import(form, Path.Combine(folder, "empty0001.png"));
                KeyerModuleHue hueModule = Harness.Get<KeyerModuleHue>(form, "keyerModuleHue");
                Harness.Get<NumberUserControl>(hueModule, "hueWidthNumberUserControl").Value = 60;
                Harness.Click(form, "hueMatteToolStripButton");
                Harness.Get<ComboBox>(form, "diffKeyingComboBox").SelectedIndex = 1;
                // Keying frame 4 to 0 at the subject only holds if frames 1 to 3 are averaged;
                // pure red from frame 1 alone has a different hue.
                Harness.Scroll(form, 4);
                Assert.Equal(0, Harness.Matte(form).GetPixel(15, 11).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void ScreenTypeDecidesWhichColourIsKeyed()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                // The threshold of 150 keys the green screen away, because its difference of 160
                // exceeds the 105 the threshold leaves.
                Harness.KeyColourDifference(form);
                Assert.Equal(0, Harness.Matte(form).GetPixel(2, 2).R);

                // With index 1 the keyer looks for another screen colour, so the green background
                // is kept at 255.
                Harness.Get<ComboBox>(form, "screenTypeComboBox").SelectedIndex = 1;
                Assert.Equal(255, Harness.Preview(form).GetPixel(2, 2).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void DetailShadowAndHighlightKeyFromTheirToggles()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                // Detail thresholds above the screen's own channels (30, 255 - 200, 40) key it.
                KeyerModuleDetail detail = Harness.Get<KeyerModuleDetail>(form, "keyerModuleDetail");
                // A threshold of 60 lies above each of the screen's channel levels (30, 55 and
                // 40), so detail keying removes the screen.
                foreach (string channel in new[] { "red", "green", "blue" })
                    Harness.Get<NumberUserControl>(detail, channel + "ThresholdNumberUserControl").Value = 60;
                // The shadow threshold lies above the frame's lightness (0.45); the highlight
                // module keeps only what is brighter than the General tab's lightness (0.5).
                KeyerModuleShadow shadow = Harness.Get<KeyerModuleShadow>(form, "keyerModuleShadow");
                Harness.Get<NumberUserControl>(shadow, "thresholdNumberUserControl").Value = 0.5m;

                // Each toggle is pressed twice: first to check that its module alone keys the
                // screen to 0, then to check that switching it off restores 255 before the next
                // module is tried.
                foreach (string toggle in new[] { "detailMatteToolStripButton", "shadowMatteToolStripButton", "highLightMatteToolStripButton" })
                {
                    Harness.Click(form, toggle);
                    Assert.Equal(0, Harness.Matte(form).GetPixel(2, 2).R);
                    Harness.Click(form, toggle);
                    Assert.Equal(255, Harness.Preview(form).GetPixel(2, 2).R);
                }
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void ChromaBlurSoftensThePreKeyedColourOnly()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                Keyer keyer = Harness.Keyer(form);
                // Column 10 is the square's left edge, where a blur would mix in the screen
                // colour; before any blur the pre-keyed colour equals the image there.
                Assert.Equal(keyer.Frames.ImageBitmap.GetPixel(10, 11), keyer.Frames.MatteBitmap.GetPixel(10, 11));

                Harness.Get<NumberUserControl>(form, "preKeyChromaBlurNumberUserControl").Value = 3;
                // Pump is needed here because no Preview call follows to wait for the keyer.
                Harness.Pump(form);
                Assert.NotEqual(keyer.Frames.ImageBitmap.GetPixel(10, 11), keyer.Frames.MatteBitmap.GetPixel(10, 11));
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void SpillSuppressionLimitsTheScreenChannelByTheChosenAlgorithm()
        {
            MainForm form = Harness.Start();
            try
            {
                // With no module on, the final result is the colour itself: the screen pixel is
                // (30, 200, 40).
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                // The screen's green is 200 before any spill suppression.
                Assert.Equal(200, Harness.Preview(form).GetPixel(2, 2).G);

                Harness.Click(form, "spillSuppressionToolStripButton");
                ComboBox algorithm = Harness.Get<ComboBox>(form, "spillSuppressionTypeComboBox");
                algorithm.SelectedIndex = 1;
                // Index 1 limits green to the mean of red and blue: (30 + 40) / 2 = 35.
                Assert.Equal(Color.FromArgb(30, 35, 40), Opaque(Harness.Preview(form).GetPixel(2, 2)));
                algorithm.SelectedIndex = 2;
                // Index 2 limits green to the larger of red and blue, 40.
                Assert.Equal(Color.FromArgb(30, 40, 40), Opaque(Harness.Preview(form).GetPixel(2, 2)));
                // The removed 165 goes back to the brightness, a third to each channel.
                algorithm.SelectedIndex = 0;
                // Index 0 first limits green to 35 as index 1 does, then adds back a third of the
                // 200 - 35 = 165 removed: 30 + 55, 35 + 55, 40 + 55.
                Assert.Equal(Color.FromArgb(85, 90, 95), Opaque(Harness.Preview(form).GetPixel(2, 2)));
                // Half the level, half the suppression.
                Harness.Get<NumberUserControl>(form, "spillSuppressionLevelNumberUserControl").Value = 50;
                algorithm.SelectedIndex = 1;
                // At level 50, half of the 165 is removed: 200 - 82.5 = 117.5, read back as 118.
                Assert.Equal(118, Harness.Preview(form).GetPixel(2, 2).G);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void TheAlphaChannelButtonUsesTheInputsOwnAlpha()
        {
            string folder = Harness.NewFolder();
            for (int frame = 1; frame <= 2; frame++)
            {
                using (Bitmap bmp = new Bitmap(32, 24, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        g.Clear(Color.FromArgb(255, 100, 100, 100));
                    // Only (2, 2) is fully transparent; the RGB stays the same as its neighbours,
                    // so any keying there can come only from the alpha channel.
                    bmp.SetPixel(2, 2, Color.FromArgb(0, 100, 100, 100));
                    // 300 dpi is written into the file, so the import can be checked for reading
                    // the resolution as well as the alpha.
                    SavePng(bmp, Path.Combine(folder, "alpha" + frame.ToString("D4") + ".png"), 300);
                }
            }
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Path.Combine(folder, "alpha0001.png"));
                Assert.Equal(300, Math.Round(Harness.Get<NumberUserControl>(form, "inputDPINumberUserControl").Value));
                // The input alpha is ignored until the button is pressed, so the transparent pixel
                // is still kept.
                Assert.Equal(255, Harness.Matte(form).GetPixel(2, 2).R);
                Harness.Click(form, "alphaChannelToolStripButton");
                Assert.Equal(0, Harness.Preview(form).GetPixel(2, 2).R);
                Assert.Equal(255, Harness.Preview(form).GetPixel(3, 3).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void PaletteFramesKeyLikeOthers()
        {
            string folder = Harness.NewFolder();
            for (int frame = 1; frame <= 2; frame++)
            {
                // A new 8-bit indexed bitmap holds index 0 at every pixel, so setting palette
                // entry 0 to the screen colour makes the whole frame screen.
                using (Bitmap bmp = new Bitmap(32, 24, PixelFormat.Format8bppIndexed))
                {
                    ColorPalette palette = bmp.Palette;
                    palette.Entries[0] = Harness.Screen;
                    bmp.Palette = palette;
                    bmp.Save(Path.Combine(folder, "palette" + frame.ToString("D4") + ".png"), ImageFormat.Png);
                    bmp.Save(Path.Combine(folder, "palette" + frame.ToString("D4") + ".bmp"), ImageFormat.Bmp);
                }
                // libgdiplus writes and reads BMPs at 0 dpi.
                using (Bitmap bmp = new Bitmap(32, 24, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        g.Clear(Harness.Screen);
                    bmp.Save(Path.Combine(folder, "argb" + frame.ToString("D4") + ".bmp"), ImageFormat.Bmp);
                }
            }
            // Each file type gets a fresh form, so one import cannot affect the next.
            foreach (string fileName in new[] { "palette0001.png", "palette0001.bmp", "argb0001.bmp" })
            {
                MainForm form = Harness.Start();
                try
                {
                    Harness.Import(form, Path.Combine(folder, fileName));
                    Harness.KeyColourDifference(form);
                    Assert.Equal(0, Harness.Matte(form).GetPixel(2, 2).R);
                }
                finally
                {
                    Harness.Close(form);
                }
            }
        }

        /// <summary>
        /// Saves a PNG with a pHYs chunk of the given resolution, which libgdiplus reads but does
        /// not write.
        /// </summary>
        private static void SavePng(Bitmap bmp, string fileName, double dpi)
        {
            byte[] png;
            using (MemoryStream stream = new MemoryStream())
            {
                bmp.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            // Resolution in pHYs is stored in pixels per metre: 300 / 0.0254 = 11811.02, rounded
            // to 11811.
            int perMetre = (int)Math.Round(dpi / 0.0254);
            // The chunk holds a 4-byte length of 9, the type, X and Y pixels per unit as
            // big-endian integers, a unit byte of 1 (metre), and four bytes left for the CRC.
            byte[] chunk = { 0, 0, 0, 9, (byte)'p', (byte)'H', (byte)'Y', (byte)'s',
                (byte)(perMetre >> 24), (byte)(perMetre >> 16), (byte)(perMetre >> 8), (byte)perMetre,
                (byte)(perMetre >> 24), (byte)(perMetre >> 16), (byte)(perMetre >> 8), (byte)perMetre, 1, 0, 0, 0, 0 };
            // The CRC-32 that PNG requires is computed over bytes 4 to 16, that is, the 4-byte
            // type and 9 data bytes, and not over the length.
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 17; i++)
            {
                crc ^= chunk[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc = ~crc;
            for (int i = 0; i < 4; i++)
                chunk[17 + i] = (byte)(crc >> (24 - 8 * i));

            // The chunk goes after the signature (8 bytes) and the header chunk (25 bytes).
            using (FileStream file = File.Create(fileName))
            {
                // The first 33 bytes are the signature and IHDR chunk; pHYs must come before the
                // image data, so it is placed right after them.
                file.Write(png, 0, 33);
                file.Write(chunk, 0, chunk.Length);
                file.Write(png, 33, png.Length - 33);
            }
        }

        /// <summary>
        /// Color equality compares alpha as well, so the preview pixel is made opaque before it is
        /// compared with an expected colour built from RGB alone.
        /// </summary>
        private static Color Opaque(Color c)
        {
            return Color.FromArgb(c.R, c.G, c.B);
        }
    }
}
