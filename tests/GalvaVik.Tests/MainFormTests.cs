/*
 * These tests check the application window's startup, its settings file, projects, the frame bar
 * and playback. The settings file lives in the tests' own configuration folder, and every test
 * shares it: closing a form writes the file and the next Start reads it, so the restart tests
 * depend on Close coming first. Project tests save to a temporary folder and reopen the project
 * through the recent-projects menu of a new form. Playback is tested by calling the timer's tick
 * directly instead of waiting for real time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GalvaVik.Tests
{
    /// <summary>
    /// Start, close, projects, settings, frames and playback of MainForm as Program creates it.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void StartShowsTheWindowAndClosingWritesTheSettings()
        {
            // Deleting the file first means that File.Exists afterwards proves the close wrote it.
            File.Delete(Harness.SettingsFile);
            MainForm form = Harness.Start();
            Assert.True(form.Visible);
            Assert.Equal(12, Harness.Get<TabControl>(form, "mainTabControl").TabPages.Count);
            Assert.Equal(5, Harness.Get<MenuStrip>(form, "mainMenuStrip").Items.Count);
            Assert.Equal("DordaNex Keyer", form.Text);

            Harness.Close(form);
            Assert.True(File.Exists(Harness.SettingsFile));
        }

        [Fact]
        public void WindowBoundsAndOptionsSurviveARestart()
        {
            MainForm form = Harness.Start();
            // The bounds are set while the window is shown, so the close stores them and the next
            // start restores them.
            form.SetBounds(40, 50, 900, 700);
            OptionsForm options = Harness.Get<OptionsForm>(form, "optionsForm");
            options.JpegQuality = 55;
            options.FileNumbering = 1;
            Harness.Close(form);

            form = Harness.Start();
            try
            {
                Assert.Equal(new Rectangle(40, 50, 900, 700), form.Bounds);
                options = Harness.Get<OptionsForm>(form, "optionsForm");
                Assert.Equal(55, options.JpegQuality);
                Assert.Equal(1, options.FileNumbering);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void NewProjectResetsAChangedSetting()
        {
            MainForm form = Harness.Start();
            try
            {
                ComboBox screenType = Harness.Get<ComboBox>(form, "screenTypeComboBox");
                // Any control change sets the unsaved-changes flag.
                screenType.SelectedIndex = 1;
                Assert.True(form.ProjectChanged);

                // The flag is cleared so New does not stop to ask about unsaved changes.
                form.ProjectChanged = false;
                Harness.Click(form, "newProjectToolStripMenuItem");
                // New goes back to the default screen type, index 0.
                Assert.Equal(0, screenType.SelectedIndex);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void ProjectKeepsSettingsAndRotoKeyframesAndOpensFromTheRecentMenu()
        {
            string folder = Harness.NewFolder();
            string project = Path.Combine(folder, "project.xml");
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(folder, 3));
                Harness.Get<ComboBox>(form, "screenTypeComboBox").SelectedIndex = 2;
                Harness.Click(form, "colDiffMatteToolStripButton");
                Harness.Click(form, "addMaskToolStripMenuItem");
                RotoMask mask = Harness.Get<PreviewUserControl>(form, "previewUserControl").CurrentRotoMask;
                mask.Add(new RotoPoint(4, 4));
                mask.Add(new RotoPoint(20, 4));
                // The three points form a triangle; the second point's X of 20 is checked after
                // the reload.
                mask.Add(new RotoPoint(12, 18));
                mask.RotoFrame.CurveClosed = true;
                // The test expects frame 0 and frame 2 to be keyframes after the reload.
                mask.CreateKeyFrame(2);
                Assert.True((bool)Harness.Call(form, "SaveProjectXml", project));
                form.ProjectChanged = false;
                // The project is cleared and the form closed, so the next form's state can only
                // come from opening the project again.
                Harness.Click(form, "newProjectToolStripMenuItem");
                Harness.Close(form);

                form = Harness.Start();
                ToolStripMenuItem recent = Harness.Get<ToolStripMenuItem>(form, "recentProjectsToolStripMenuItem");
                // The first recent entry is the project just saved; EndsWith allows text shown
                // ahead of the path.
                Assert.EndsWith(project, recent.DropDownItems[0].Text);
                recent.DropDownItems[0].PerformClick();
                Harness.Pump(form);

                Assert.Equal(2, Harness.Get<ComboBox>(form, "screenTypeComboBox").SelectedIndex);
                Assert.True(Harness.Get<KeyerModuleColorDifference>(form, "keyerModuleColorDifference").KeyerEnabled);
                Assert.Equal(3, Harness.Keyer(form).Frames.TotalFrames);
                RotoMask loaded = Harness.Get<System.Collections.Generic.List<RotoMask>>(form, "rotoMasks")[0];
                Assert.True(loaded.KeyFramed(0));
                Assert.True(loaded.KeyFramed(2));
                Assert.True(loaded.RotoFrames[0].CurveClosed);
                Assert.Equal(20, loaded.RotoFrames[2].RotoPoints[1].X);
                Assert.Equal("project.xml - DordaNex Keyer", form.Text);

                // A project that fails to load is not saved over by the next Save.
                string broken = Path.Combine(folder, "broken.xml");
                // "maybe" is not a valid value for a bool, so this project fails to load.
                File.WriteAllText(broken, "<GalvaVik><Input><RenderAlpha>maybe</RenderAlpha></Input></GalvaVik>");
                Harness.Answering(form, DialogResult.OK, delegate { Harness.Call(form, "OpenProject", broken); });
                // Cancel answers any question Save asks; the broken file must still hold its text
                // afterwards.
                Harness.Answering(form, DialogResult.Cancel, delegate { Harness.Call(form, "SaveProject"); });
                Assert.Contains("maybe", File.ReadAllText(broken));
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void TheFrameBarShowsTheChosenFrame()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                // Frames are numbered from 1, so three frames give a maximum of 3.
                Assert.Equal(3, Harness.Get<TrackBar>(form, "frameNumberTrackBar").Maximum);

                Harness.Scroll(form, 3);
                Assert.Equal(3, Harness.Keyer(form).Frames.CurrentFrame);
                // The subject's red in frame 3 is 100 + 40 * 3 = 220.
                Assert.Equal(220, Harness.Preview(form).GetPixel(15, 11).R);
            }
            finally
            {
                Harness.Close(form);
            }
        }

        [Fact]
        public void PlayingLoopsTheOutputRangeOrStopsAtTheLastFrame()
        {
            MainForm form = Harness.Start();
            try
            {
                Harness.Import(form, Harness.WriteSequence(Harness.NewFolder(), 3));
                Timer timer = Harness.Get<Timer>(form, "videoPlayTimer");
                TrackBar frames = Harness.Get<TrackBar>(form, "frameNumberTrackBar");
                MethodInfo tick = typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic);

                Harness.Click(form, "palToolStripMenuItem");
                // Timer intervals are in milliseconds: 40 per frame for PAL and 41 for film.
                Assert.Equal(40, timer.Interval);
                Harness.Click(form, "filmToolStripMenuItem");
                Assert.Equal(41, timer.Interval);

                Harness.Call(form, "PlayButtonClick", form, EventArgs.Empty);
                Assert.True(timer.Enabled);
                // The timer is stopped and its tick invoked by hand, so exactly one step runs:
                // frame 1 moves to 2.
                timer.Stop();
                tick.Invoke(timer, new object[] { EventArgs.Empty });
                Assert.Equal(2, frames.Value);

                Harness.Get<NumberUserControl>(form, "outputToFrameNumberUserControl").Value = 2;
                Harness.Get<ToolStripMenuItem>(form, "loopOutputRangeToolStripMenuItem").Checked = true;
                tick.Invoke(timer, new object[] { EventArgs.Empty });
                // With the output range ending at frame 2 and looping on, a tick on frame 2 wraps
                // round to frame 1.
                Assert.Equal(1, frames.Value);

                Harness.Get<ToolStripMenuItem>(form, "loopOutputRangeToolStripMenuItem").Checked = false;
                frames.Value = 3;
                // The timer is started again so the test can see the tick at the last frame switch
                // it off.
                timer.Start();
                tick.Invoke(timer, new object[] { EventArgs.Empty });
                Assert.False(timer.Enabled);
                Assert.Equal(3, frames.Value);
                // Pumping lets the keyer finish before the form is closed.
                Harness.Pump(form);
            }
            finally
            {
                Harness.Close(form);
            }
        }
    }
}
