/*
 * Exercises the main form's output render end to end. Each test builds a form holding an imported
 * three-frame sequence keyed by colour difference and picks an output type and channel setting. It
 * then calls the private RenderOutput through the harness and reads the written files back with
 * Bitmap or the app's own frame servers to check pixels, alpha and frame counts. Every test closes
 * its form in a finally block, so a failed assertion does not leave the form open.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using IxvoLor;
using Xunit;

namespace GalvaVik.Tests
{
    /// <summary>
    /// Rendering the output: MainForm's render of the output range with the chosen type and channels.
    /// </summary>
    public class RenderTests
    {
        /// <summary>
        /// A keyed 3-frame sequence with the output type and channels chosen in the Output tab.
        /// </summary>
        private static MainForm Keyed(int outputType, int channels)
        {
            // Imports a fresh three-frame sequence and keys it before the Output tab combos are
            // set. Callers pass OutputTypes values cast to int as the type index, so the combo's
            // item order has to match that enum.
            MainForm form = Harness.Start();
            Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
            Harness.KeyColourDifference(form);
            Harness.Get<ComboBox>(form, "outputTypeComboBox").SelectedIndex = outputType;
            Harness.Get<ComboBox>(form, "outputChannelsComboBox").SelectedIndex = channels;
            return form;
        }

        [Fact]
        public void PngGivesThreeFramesWithAlphaZeroOnTheScreen()
        {
            MainForm form = Keyed((int)OutputTypes.PNGSingle, 0);
            string folder = Harness.NewFolder();
            try
            {
                // RenderOutput is given one path and numbers the frames itself: out.png becomes
                // out0001.png to out0003.png, which is why the folder holds exactly three files.
                Harness.Call(form, "RenderOutput", Path.Combine(folder, "out.png"));
                Assert.Equal(3, Directory.GetFiles(folder).Length);
                using (Bitmap last = new Bitmap(Path.Combine(folder, "out0003.png")))
                {
                    // At (2, 2) the keyed source gives alpha 0 in the single PNG, while (15, 11)
                    // stays fully opaque and keeps its colour.
                    Assert.Equal(0, last.GetPixel(2, 2).A);
                    Assert.Equal(Color.FromArgb(255, 220, 90, 120), last.GetPixel(15, 11));
                }
                // The preview is back on the frame shown before.
                Harness.Pump(form);
                // Pumping lets queued UI work run before the keyer's current frame is checked, so
                // a render that left the keyer on frame 3 would fail here.
                Assert.Equal(1, Harness.Keyer(form).Frames.CurrentFrame);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void SeparateTypesWriteTheColourAndTheMatteSideBySide()
        {
            MainForm form = Keyed((int)OutputTypes.PNGSplit, 0);
            string folder = Harness.NewFolder();
            try
            {
                Harness.Call(form, "RenderOutput", Path.Combine(folder, "out.png"));
                // Split output writes two files per frame, a colour image and a matte with _matte
                // before the number, so three frames give six files.
                Assert.Equal(6, Directory.GetFiles(folder).Length);
                using (Bitmap colour = new Bitmap(Path.Combine(folder, "out0001.png")))
                using (Bitmap matte = new Bitmap(Path.Combine(folder, "out_matte0001.png")))
                {
                    // In split mode the colour file carries no transparency, so (2, 2) keeps its
                    // opaque colour. The matte holds coverage as grey: black where keyed out and
                    // white where kept.
                    Assert.Equal(Color.FromArgb(255, 30, 200, 40), colour.GetPixel(2, 2));
                    Assert.Equal(Color.FromArgb(255, 0, 0, 0), matte.GetPixel(2, 2));
                    Assert.Equal(Color.FromArgb(255, 255, 255, 255), matte.GetPixel(15, 11));
                }
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void FileNumberingStartsAtTheFirstFrameOrAtOne()
        {
            MainForm form = Keyed((int)OutputTypes.TGASingle, 0);
            string folder = Harness.NewFolder();
            try
            {
                // Rendering starts at frame 2. With FileNumbering 0 the files take the source
                // frame numbers (0002, 0003), and with 1 they restart at 0001.
                Harness.Get<NumberUserControl>(form, "outputFromFrameNumberUserControl").Value = 2;
                Harness.Get<OptionsForm>(form, "optionsForm").FileNumbering = 0;
                Harness.Call(form, "RenderOutput", Path.Combine(folder, "actual.tga"));
                Harness.Get<OptionsForm>(form, "optionsForm").FileNumbering = 1;
                Harness.Call(form, "RenderOutput", Path.Combine(folder, "one.tga"));

                // Sorted ordinally because Directory.GetFiles gives no fixed order; the expected
                // names are two renders of frames 2 and 3 each.
                Assert.Equal("actual0002.tga actual0003.tga one0001.tga one0002.tga",
                    string.Join(" ", Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName).SortOrdinal()));
                // The TGA keeps the colour and the alpha.
                FrameServerFreeImageSequence frames = new FrameServerFreeImageSequence(Path.Combine(folder, "one0001.tga"), true, false, false, "");
                // Opening one0001.tga as a sequence finds both files written by the second render,
                // so the reader sees them as one two-frame clip.
                Assert.Equal(2, frames.TotalFrames);
                // This reads 180,90,120 rather than the 220,90,120 of out0003.png in the PNG test,
                // because one0001 holds source frame 2.
                Assert.Equal(Color.FromArgb(255, 180, 90, 120), frames.ImageBitmap.GetPixel(15, 11));
                // The matte is read as floats from 0 to 1: 0 where keyed out, 1 where kept.
                Assert.Equal(0f, frames.AlphaMatte.GetElement(2, 2));
                Assert.Equal(1f, frames.AlphaMatte.GetElement(15, 11));

                // A frame that cannot be written is reported, not counted as saved.
                EvviTec.ExportVideo export = (EvviTec.ExportVideo)Harness.Call(form, "CreateExport", OutputTypes.TGASingle, Path.Combine(folder, "missing", "out.tga"), 1, 1);
                // The export points into a subfolder that was never created, so Add returns false
                // for the frame, and the OK answer dismisses the dialog that reports it.
                Harness.Answering(form, DialogResult.OK, delegate { Assert.False(export.Add(Harness.Frame(1))); });
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void AviOpensAgainThroughTheAviReaderAndTheAviSynthStandIn()
        {
            MainForm form = Keyed((int)OutputTypes.AVISingle, 0);
            string avi = Path.Combine(Harness.NewFolder(), "out.avi");
            try
            {
                Harness.Call(form, "RenderOutput", avi);

                // The AVI is read back directly through the AVI frame server: three frames at 25
                // fps, compared to three decimal places.
                FrameServerAviVideo video = new FrameServerAviVideo(avi, true, false, false, "");
                Assert.Equal(3, video.TotalFrames);
                Assert.Equal(25, video.FrameRate, 3);
                // Frames count from 1, so 3 is the last frame and matches out0003.png in the PNG
                // test.
                video.CurrentFrame = 3;
                Assert.Equal(Color.FromArgb(255, 220, 90, 120), video.ImageBitmap.GetPixel(15, 11));
                // 32-bit frames keep their alpha.
                Assert.Equal(0f, video.AlphaMatte.GetElement(2, 2));
                // Closed before the form opens the same file again below.
                video.Close();

                // The same file imported with AviSynth.
                Harness.Call(form, "OpenProjectVideo", avi, true, true);
                // After OpenProjectVideo, pumping lets the load settle. The keyer's frames then
                // come from the AviSynth frame server and give the same frame 3 colour as the
                // direct read.
                Harness.Pump(form);
                Assert.IsType<FrameServerAviSynth>(Harness.Keyer(form).Frames);
                Assert.Equal(3, Harness.Keyer(form).Frames.TotalFrames);
                Harness.Keyer(form).Frames.CurrentFrame = 3;
                Assert.Equal(Color.FromArgb(255, 220, 90, 120), Harness.Keyer(form).Frames.ImageBitmap.GetPixel(15, 11));
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void CancelStopsAfterTheFrameBeingWritten()
        {
            MainForm form = Keyed((int)OutputTypes.PNGSingle, 0);
            string folder = Harness.NewFolder();
            try
            {
                // The status window's Cancel is pressed as soon as it shows.
                Harness.Answering(form, DialogResult.OK, delegate { Harness.Call(form, "RenderOutput", Path.Combine(folder, "out.png")); });
                // Cancel takes effect only after the frame in progress is written, so exactly one
                // file exists, and the form is enabled again afterwards.
                Assert.Single(Directory.GetFiles(folder));
                Assert.True(form.Enabled);
            }
            finally
            {
                Harness.Close(form);
            }
        }
    }

    /// <summary>
    /// Sorts the array in place and returns it, so the call can sit inside string.Join. Ordinal
    /// comparison keeps the order independent of culture.
    /// </summary>
    internal static class Sorting
    {
        public static string[] SortOrdinal(this string[] names)
        {
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }
}
