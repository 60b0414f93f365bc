using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GalvaVik;
using Xunit;

// One MainForm at a time: Windows Forms under Mono wants one thread for its windows.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalvaVik.Tests
{
    /// <summary>
    /// Starts MainForm as Program does, reaches its private members the way its own handlers do,
    /// and writes the small green-screen sequences the tests key.
    /// </summary>
    public static class Harness
    {
        public static readonly Color Screen = Color.FromArgb(30, 200, 40);

        static Harness()
        {
            // The settings file goes to a folder of the tests' own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "galvavik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string SettingsFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "DordaNex", "DordaNex Keyer", "Settings.xml");
            }
        }

        public static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            Pump(form);
            return form;
        }

        /// <summary>
        /// Closes the form as the close box does, without the unsaved-changes question.
        /// </summary>
        public static void Close(MainForm form)
        {
            form.ProjectChanged = false;
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Waits for the keyer and lets the form take the preview it was handed.
        /// </summary>
        public static void Pump(MainForm form)
        {
            Keyer(form).WaitForCalculationThreadToFinish();
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static Keyer Keyer(MainForm form)
        {
            return Get<Keyer>(form, "keyer");
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (m.Name == method && m.GetParameters().Length == args.Length)
                    return m.Invoke(target, args);
            }
            throw new MissingMethodException(method);
        }

        public static void Click(MainForm form, string item)
        {
            Get<ToolStripItem>(form, item).PerformClick();
            Pump(form);
        }

        /// <summary>
        /// Moves the frame bar as the user's drag does.
        /// </summary>
        public static void Scroll(MainForm form, int frame)
        {
            TrackBar frames = Get<TrackBar>(form, "frameNumberTrackBar");
            frames.Value = frame;
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frames, new object[] { EventArgs.Empty });
            Pump(form);
        }

        /// <summary>
        /// Turns the colour difference module on from the toolbar, with a black threshold that
        /// keys the screen away (screen 200 - 40 = 160 over the threshold's 255 - 150).
        /// </summary>
        public static void KeyColourDifference(MainForm form)
        {
            KeyerModuleColorDifference module = Get<KeyerModuleColorDifference>(form, "keyerModuleColorDifference");
            Get<NumberUserControl>(module, "blackThresholdNumberUserControl").Value = 150;
            Click(form, "colDiffMatteToolStripButton");
        }

        /// <summary>
        /// Answers every modal window (message boxes) that opens while action runs, and presses
        /// Cancel in a render's status window at the first message it gets.
        /// </summary>
        public static void Answering(MainForm form, DialogResult result, Action action)
        {
            Answer answer = new Answer(form, result);
            Application.AddMessageFilter(answer);
            answer.Timer.Start();
            try
            {
                action();
            }
            finally
            {
                Application.RemoveMessageFilter(answer);
                answer.Timer.Dispose();
            }
        }

        private class Answer : IMessageFilter
        {
            public readonly Timer Timer = new Timer();
            private readonly MainForm form;
            private readonly DialogResult result;

            public Answer(MainForm form, DialogResult result)
            {
                this.form = form;
                this.result = result;
                Timer.Interval = 5;
                Timer.Tick += delegate { PreFilterMessage(ref dummy); };
            }

            private Message dummy;

            public bool PreFilterMessage(ref Message m)
            {
                foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (open is RenderStatusForm && !((RenderStatusForm)open).CancelPressed)
                        Call(open, "CancelButtonClick", open, EventArgs.Empty);
                    else if (open != form && open.Modal)
                        open.DialogResult = result;
                }
                return false;
            }
        }

        /// <summary>
        /// Opens a video as Import video does with the chosen file.
        /// </summary>
        public static void Import(MainForm form, string fileName)
        {
            Call(form, "OpenProjectVideo", fileName, false, true);
            Pump(form);
        }

        /// <summary>
        /// Writes shot0001.png.. : the screen colour with a subject square at 10..21 x 8..15 whose
        /// red grows with the frame number (100 + 40 * frame).
        /// </summary>
        public static string WriteSequence(string folder, int frames)
        {
            for (int frame = 1; frame <= frames; frame++)
            {
                using (Bitmap bmp = Frame(frame))
                    bmp.Save(Path.Combine(folder, "shot" + frame.ToString("D4") + ".png"), ImageFormat.Png);
            }
            return Path.Combine(folder, "shot0001.png");
        }

        public static Bitmap Frame(int frame)
        {
            Bitmap bmp = new Bitmap(32, 24, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Screen);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(100 + 40 * frame, 90, 120)))
                    g.FillRectangle(brush, 10, 8, 12, 8);
            }
            return bmp;
        }

        /// <summary>
        /// The preview as View > Matte shows it: white where the subject is kept.
        /// </summary>
        public static Bitmap Matte(MainForm form)
        {
            Click(form, "matteToolStripMenuItem");
            return Preview(form);
        }

        public static Bitmap Preview(MainForm form)
        {
            Pump(form);
            return (Bitmap)Get<PreviewUserControl>(form, "previewUserControl").PreviewBitmap.Clone();
        }
    }
}
