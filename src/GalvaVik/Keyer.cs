/*
 * Turns a loaded video into a keyed picture. Settings arrive through write-only properties, and
 * many of them ask for the current frame to be rendered again. Requests go into a single waiting
 * slot guarded by taskLock, and one background thread, created on the first request, takes the
 * newest one and runs either a module's adjustment preview or a full render. A full render loads
 * the frame, builds the roto mattes, lets each enabled module compute its matte, combines them per
 * pixel into one alpha array and composes the bitmap for the chosen render mode, which is then
 * posted to the preview control. The settings, the empty-frame colour arrays and the cached
 * preview background are plain fields shared by the caller's thread and the calculation thread,
 * and Initialize is meant to follow each opened video so module mattes match its size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using IxvoLor;

namespace GalvaVik
{
    /// <summary>
    /// The keying engine. MainForm hands it the video, the keyer modules, the roto masks and
    /// every setting; one background thread works the newest request and hands the preview
    /// bitmap to the PreviewUserControl.
    /// </summary>
    public class Keyer
    {
        /// <summary>
        /// Signature of the modules' CalculationRequested and AdjustmentCalculationRequested
        /// events; for adjustments, e.Parameter names the threshold control that asked and is
        /// passed on to the module's CalculateAdjustments.
        /// </summary>
        public delegate void CalculationEventHandler(object sender, KeyerModuleEventArgs e);

        public delegate void CalculationCompleteEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised on the calculation thread after every task.
        /// </summary>
        public event CalculationCompleteEventHandler CalculationComplete;

        #region Member Variables

        /// <summary>
        /// May stay null; ShowPreview then drops every finished bitmap.
        /// </summary>
        private PreviewUserControl previewUserControl;
        private IKeyerModuleInterface keyerColorDifference;
        private IKeyerModuleInterface keyerDetail;
        private IKeyerModuleInterface keyerHue;
        private IKeyerModuleInterface keyerShadow;
        private IKeyerModuleInterface keyerHighLight;

        /// <summary>
        /// The frame server of the video being keyed. It is passed by ref to OpenFrameServerVideo
        /// so that call can replace it, and ClearFrameServer swaps in an empty one, so it is never
        /// null.
        /// </summary>
        private FrameServer frames = new FrameServer();
        /// <summary>
        /// A separate server for the preview background, opened with its own affix so the two never
        /// share an AviSynth script.
        /// </summary>
        private FrameServer backgroundFrames = new FrameServer();
        private string videoFileName = "";

        // The calculation thread and the one request waiting for it
        private Thread calculationThread;
        /// <summary>
        /// Guards the waiting slot, working, suspended and calculationThread; every Monitor.Wait
        /// and PulseAll in this class uses this object, and CalculateEmptyFrames also clears its
        /// mark under it.
        /// </summary>
        private readonly object taskLock = new object();
        /// <summary>
        /// The single waiting request. Idle means nothing is waiting, and Stop ends the calculation
        /// thread instead of running anything.
        /// </summary>
        private CalcTypes waitingTask = CalcTypes.Idle;
        private int waitingFrame;
        private int waitingParameter;
        /// <summary>
        /// True only while the calculation thread runs a task outside the lock, so
        /// WaitForCalculationThreadToFinish can wait for a task already taken out of the slot.
        /// </summary>
        private bool working;
        private bool suspended;

        private ScreenTypes screen = ScreenTypes.Green;
        private bool alphaChannelEnabled;
        private bool rotoscopingEnabled;
        private RotoMask[] allRotoMasks = new RotoMask[0];
        private bool renderSpillSuppression;
        private int spillSuppressionType;
        /// <summary>
        /// Percent; 100 removes the whole excess of the screen channel in SuppressSpill, 50 removes
        /// half of it.
        /// </summary>
        private float spillSuppressionLevel = 100;
        private int outputChannels;
        private int outputTypeGUIIndex;
        private int outputWidth;
        private int outputHeight;

        private PreviewModes previewMode = PreviewModes.Result;
        private PreviewBackgrounds previewBackground = PreviewBackgrounds.CheckerMedium;
        private Color previewColor1 = Color.Gray;
        private Color previewColor2 = Color.White;
        private Bitmap backgroundBitmap;
        private bool renderBackground = true;

        private bool exactColor;
        /// <summary>
        /// Degrees as in Conversions.RgbToHsl; 120 is green. Handed to every module only when
        /// exactColor is set.
        /// </summary>
        private float hue = 120;
        private float saturation = 0.5f;
        private float lightness = 0.5f;

        private bool differenceKeyingEnabled;
        /// <summary>
        /// A 1-based frame number; with the defaults 1 and 3, frames 1, 2 and 3 are averaged into
        /// the empty plate.
        /// </summary>
        private int firstEmptyFrame = 1;
        private int numberOfEmptyFrames = 3;
        /// <summary>
        /// Starts true so the first render with difference keying builds the empty-frame data.
        /// </summary>
        private bool reCalculateEmptyFrames = true;
        private float emptyBlur;
        /// <summary>
        /// Per-pixel hue, saturation and lightness of the averaged empty frames, width * height
        /// long in row order; null until built and again after Initialize.
        /// </summary>
        private float[] emptyHue;
        private float[] emptySaturation;
        private float[] emptyLightness;

        #endregion

        #region Modules and preview

        public PreviewUserControl PreviewUserControl
        {
            set { previewUserControl = value; }
        }

        public IKeyerModuleInterface KeyerColorDifference
        {
            set { keyerColorDifference = AttachModule(value); }
        }

        public IKeyerModuleInterface KeyerDetail
        {
            set { keyerDetail = AttachModule(value); }
        }

        public IKeyerModuleInterface KeyerHue
        {
            set { keyerHue = AttachModule(value); }
        }

        public IKeyerModuleInterface KeyerShadow
        {
            set { keyerShadow = AttachModule(value); }
        }

        public IKeyerModuleInterface KeyerHighLight
        {
            set { keyerHighLight = AttachModule(value); }
        }

        /// <summary>
        /// Built fresh on each call, so a module replaced through its setter is used at once; the
        /// order does not change the combined matte, which takes the maximum.
        /// </summary>
        private IKeyerModuleInterface[] Modules
        {
            get { return new IKeyerModuleInterface[] { keyerColorDifference, keyerDetail, keyerHue, keyerShadow, keyerHighLight }; }
        }

        /// <summary>
        /// Subscribes the keyer to both module events and returns the module so each setter can
        /// store it in one statement.
        /// </summary>
        private IKeyerModuleInterface AttachModule(IKeyerModuleInterface module)
        {
            module.CalculationRequested += new CalculationEventHandler(ModuleCalculationRequested);
            module.AdjustmentCalculationRequested += new CalculationEventHandler(ModuleAdjustmentCalculationRequested);
            return module;
        }

        /// <summary>
        /// Any ordinary module change re-renders the current frame; sender and parameter are not
        /// needed.
        /// </summary>
        private void ModuleCalculationRequested(object sender, KeyerModuleEventArgs e)
        {
            RequestRender();
        }

        // Each module's threshold controls show that module's adjustment preview
        private void ModuleAdjustmentCalculationRequested(object sender, KeyerModuleEventArgs e)
        {
            // Without a video there is no frame to preview, so the request is dropped.
            if (!frames.VideoLoaded)
                return;

            // DiffSubtract is the default for the colour difference module and for any sender not
            // matched below. For the detail module the parameter picks the channel: GreenThreshold
            // gives GreenSubtract, BlueThreshold gives BlueSubtract, and every other value gives
            // RedSubtract.
            CalcTypes task = CalcTypes.DiffSubtract;
            if (sender == keyerDetail)
            {
                switch ((ModuleIFParameters)e.Parameter)
                {
                    case ModuleIFParameters.GreenThreshold: task = CalcTypes.GreenSubtract; break;
                    case ModuleIFParameters.BlueThreshold: task = CalcTypes.BlueSubtract; break;
                    default: task = CalcTypes.RedSubtract; break;
                }
            }
            else if (sender == keyerHue)
                task = CalcTypes.HueAdjust;
            else if (sender == keyerShadow)
                task = CalcTypes.ShadowAdjust;
            else if (sender == keyerHighLight)
                task = CalcTypes.HighLightAdjust;

            // Queued for the current frame together with the parameter, which Adjustment hands to
            // the module.
            Request(task, frames.CurrentFrame, e.Parameter);
        }

        #endregion

        #region Video

        /// <summary>
        /// Never null: an empty FrameServer while no video is open.
        /// </summary>
        public FrameServer Frames
        {
            get { return frames; }
        }

        public string VideoFileName
        {
            get { return videoFileName; }
        }

        /// <summary>
        /// The file name is kept only on success, so VideoFileName is empty after a failed open.
        /// </summary>
        public bool OpenVideo(string fileName, bool useAviSynth, bool freeImageJpeg)
        {
            bool loaded = VideoTools.OpenFrameServerVideo(fileName, useAviSynth, true, false, true, freeImageJpeg, "", ref frames);
            videoFileName = loaded ? fileName : "";
            return loaded;
        }

        /// <summary>
        /// Closing and replacing the server keeps Frames non-null; the new server has no video, so
        /// RequestRender does nothing until another video is opened.
        /// </summary>
        public void ClearFrameServer()
        {
            frames.Close();
            frames = new FrameServer();
            videoFileName = "";
        }

        /// <summary>
        /// Opens the preview background "Image". It has its own file-name affix, so its AviSynth
        /// script does not overwrite the main one.
        /// </summary>
        public void OpenBackgroundVideo(string fileName, bool useAviSynth, int deinterlaceAlgorithm, bool freeImageJpeg)
        {
            // The open's result is not checked; the deinterlace choice is applied after it, and
            // RenderBackground forces the cached background to be rebuilt and the frame
            // re-rendered.
            VideoTools.OpenFrameServerVideo(fileName, useAviSynth, false, true, false, freeImageJpeg, "Background", ref backgroundFrames);
            backgroundFrames.CurrentDeinterlaceAlgorithm = deinterlaceAlgorithm;
            RenderBackground = true;
        }

        /// <summary>
        /// Leaves an empty background server, so the Video background choice falls back to the
        /// checker or solid background in PreviewBackgroundBitmap.
        /// </summary>
        public void ClearBackgroundFrameServer()
        {
            backgroundFrames.Close();
            backgroundFrames = new FrameServer();
            RenderBackground = true;
        }

        /// <summary>
        /// Sizes every module's matte for the video just opened and drops the data of the previous
        /// one.
        /// </summary>
        public void Initialize()
        {
            // Uses the size of the video in frames, so it must run after OpenVideo; RenderFrame
            // also re-sizes a module's matte when it finds a different size.
            foreach (IKeyerModuleInterface module in Modules)
                module.InitializeMatte(frames.Width, frames.Height);

            // Clearing the arrays turns difference keying off in the modules through HandColour
            // until LoadFrame rebuilds them.
            emptyHue = emptySaturation = emptyLightness = null;
            reCalculateEmptyFrames = true;
            renderBackground = true;
        }

        #endregion

        #region Calculation thread

        /// <summary>
        /// While suspended, requests are held; the newest runs when the thread is resumed.
        /// </summary>
        public bool CalculationThreadSuspended
        {
            get { return suspended; }
            set
            {
                // PulseAll wakes a calculation loop held by the suspension once it is lifted, and
                // lets WaitForCalculationThreadToFinish re-check its condition.
                lock (taskLock)
                {
                    suspended = value;
                    Monitor.PulseAll(taskLock);
                }
            }
        }

        /// <summary>
        /// Queues any task for the given frame without a module parameter.
        /// </summary>
        public void StartTask(CalcTypes task, int frame)
        {
            Request(task, frame, (int)ModuleIFParameters.Null);
        }

        /// <summary>
        /// LoadAndRender falls to the default branch of Calculate, a full preview render of that
        /// frame.
        /// </summary>
        public void ShowFrame(int frame)
        {
            Request(CalcTypes.LoadAndRender, frame, (int)ModuleIFParameters.Null);
        }

        /// <summary>
        /// Returns once no task is running and none is waiting to run. A request held by a
        /// suspended thread is not waited for.
        /// </summary>
        public void WaitForCalculationThreadToFinish()
        {
            lock (taskLock)
            {
                // A waiting request counts only while the thread exists and is not suspended; a
                // held request is never taken out of the slot while suspended, so waiting for it
                // would never end.
                while (working || (waitingTask != CalcTypes.Idle && !suspended && calculationThread != null))
                    Monitor.Wait(taskLock);
            }
        }

        private void RequestRender()
        {
            // Always renders the current frame of the loaded video; with no video nothing is
            // queued.
            if (frames.VideoLoaded)
                Request(CalcTypes.Render, frames.CurrentFrame, (int)ModuleIFParameters.Null);
        }

        // A newer request replaces one still waiting
        private void Request(CalcTypes task, int frame, int parameter)
        {
            // The slot holds one request: if three slider moves arrive while a render runs, only
            // the third is run next. A Stop with no thread returns at once rather than starting a
            // thread only to end it.
            lock (taskLock)
            {
                if (task == CalcTypes.Stop && calculationThread == null)
                    return;

                waitingTask = task;
                waitingFrame = frame;
                waitingParameter = parameter;

                if (calculationThread == null)
                {
                    // The thread is created lazily by the first request and marked as a background
                    // thread, so it does not keep the process alive.
                    calculationThread = new Thread(new ThreadStart(CalculationLoop));
                    calculationThread.IsBackground = true;
                    calculationThread.Name = "Keyer";
                    calculationThread.Start();
                }
                // Wakes the loop if it is waiting for work.
                Monitor.PulseAll(taskLock);
            }
        }

        private void CalculationLoop()
        {
            while (true)
            {
                CalcTypes task;
                int frame, parameter;
                lock (taskLock)
                {
                    // Sleeps while the slot is empty, or while suspended unless the request is
                    // Stop, which passes through the suspension so the thread can still end.
                    while (waitingTask == CalcTypes.Idle || (suspended && waitingTask != CalcTypes.Stop))
                        Monitor.Wait(taskLock);

                    task = waitingTask;
                    frame = waitingFrame;
                    parameter = waitingParameter;
                    // The slot is emptied before the task runs, so a request arriving during the
                    // calculation is kept and runs next.
                    waitingTask = CalcTypes.Idle;

                    if (task == CalcTypes.Stop)
                    {
                        // Clearing the field lets the next Request start a new thread; the pulse
                        // wakes callers waiting in WaitForCalculationThreadToFinish.
                        calculationThread = null;
                        Monitor.PulseAll(taskLock);
                        return;
                    }
                    working = true;
                }

                try
                {
                    // Exceptions are written to standard error and the loop carries on, so one
                    // failing frame does not end the thread.
                    if (frames.VideoLoaded)
                        Calculate(task, frame, parameter);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Keyer: " + ex);
                }

                lock (taskLock)
                {
                    // Cleared under the lock with a pulse so waiters see the task as finished.
                    working = false;
                    Monitor.PulseAll(taskLock);
                }

                // Raised on the calculation thread outside the lock after every task, also when no
                // video was loaded or the task threw.
                if (CalculationComplete != null)
                    CalculationComplete(this, new EventArgs());
            }
        }

        private void Calculate(CalcTypes task, int frame, int parameter)
        {
            Bitmap bmp;
            // Adjustment tasks go to their module; Render, LoadAndRender and any other task fall
            // to the default full preview render.
            switch (task)
            {
                case CalcTypes.DiffSubtract:
                    bmp = Adjustment(keyerColorDifference, frame, parameter);
                    break;
                case CalcTypes.RedSubtract:
                case CalcTypes.GreenSubtract:
                case CalcTypes.BlueSubtract:
                    bmp = Adjustment(keyerDetail, frame, parameter);
                    break;
                case CalcTypes.HueAdjust:
                    bmp = Adjustment(keyerHue, frame, parameter);
                    break;
                case CalcTypes.ShadowAdjust:
                    bmp = Adjustment(keyerShadow, frame, parameter);
                    break;
                case CalcTypes.HighLightAdjust:
                    bmp = Adjustment(keyerHighLight, frame, parameter);
                    break;
                default:
                    bmp = RenderFrame(frame, RenderModes.Preview);
                    break;
            }
            ShowPreview(bmp);
        }

        /// <summary>
        /// The module draws its adjustment view on a clone of the frame's matte bitmap, so the
        /// frame server's own bitmap is left as it was.
        /// </summary>
        private Bitmap Adjustment(IKeyerModuleInterface module, int frame, int parameter)
        {
            LoadFrame(frame);
            HandColour(module);
            Bitmap bmp = (Bitmap)frames.MatteBitmap.Clone();
            module.CalculateAdjustments(bmp, parameter);
            return bmp;
        }

        // The preview bitmap is handed over on the control's UI thread
        private void ShowPreview(Bitmap bmp)
        {
            // Without a preview control the bitmap is discarded.
            if (previewUserControl == null)
                return;

            // BeginInvoke does not wait, so the calculation thread can take the next request while
            // the UI thread assigns the bitmap.
            if (previewUserControl.InvokeRequired)
                previewUserControl.BeginInvoke(new MethodInvoker(delegate { previewUserControl.PreviewBitmap = bmp; }));
            else
                previewUserControl.PreviewBitmap = bmp;
        }

        #endregion

        #region Settings

        /// <summary>
        /// Marks that a setting changed the picture: the current frame is rendered again.
        /// </summary>
        public ScreenTypes Screen
        {
            set
            {
                // Every module is told the screen type here, and HandColour sets it again before
                // each calculation.
                screen = value;
                foreach (IKeyerModuleInterface module in Modules)
                    module.ScreenType = value;
                RequestRender();
            }
        }

        public int DeinterlaceAlgorithm
        {
            set
            {
                // Deinterlacing and chroma blur change the frame pixels, so the averaged empty
                // plate must be rebuilt as well.
                frames.CurrentDeinterlaceAlgorithm = value;
                reCalculateEmptyFrames = true;
                RequestRender();
            }
        }

        public float ChromaBlurAmount
        {
            set
            {
                frames.ChromaBlurAmount = value;
                reCalculateEmptyFrames = true;
                RequestRender();
            }
        }

        public bool AlphaChannelEnabled
        {
            set { alphaChannelEnabled = value; RequestRender(); }
        }

        public bool RotoscopingEnabled
        {
            get { return rotoscopingEnabled; }
            set { rotoscopingEnabled = value; RequestRender(); }
        }

        public RotoMask[] AllRotoMasks
        {
            // Only stored; the masks are read at the next render.
            set { allRotoMasks = value; }
        }

        public bool RenderSpillSuppression
        {
            set { renderSpillSuppression = value; RequestRender(); }
        }

        /// <summary>
        /// Index into MainForm's spillAlgoStrings.
        /// </summary>
        public int SpillSuppressionType
        {
            set { spillSuppressionType = value; RequestRender(); }
        }

        /// <summary>
        /// 0..100 %.
        /// </summary>
        public float SpillSuppressionLevel
        {
            set { spillSuppressionLevel = value; RequestRender(); }
        }

        public int OutputChannels
        {
            // The output settings are only stored here and trigger no render.
            set { outputChannels = value; }
        }

        public int OutputTypeGUIIndex
        {
            set { outputTypeGUIIndex = value; }
        }

        public int OutputWidth
        {
            set { outputWidth = value; }
        }

        public int OutputHeight
        {
            set { outputHeight = value; }
        }

        public Color PreviewColor1
        {
            set { previewColor1 = value; }
        }

        public Color PreviewColor2
        {
            set { previewColor2 = value; }
        }

        public PreviewModes PreviewMode
        {
            set { previewMode = value; RequestRender(); }
        }

        public PreviewBackgrounds PreviewBackground
        {
            // Goes through RenderBackground so the cached background is rebuilt and the frame
            // rendered again.
            set { previewBackground = value; RenderBackground = true; }
        }

        /// <summary>
        /// Rebuilds the cached preview background.
        /// </summary>
        public bool RenderBackground
        {
            set
            {
                // Setting false only clears the flag and queues nothing.
                renderBackground = value;
                if (value)
                    RequestRender();
            }
        }

        /// <summary>
        /// Colour type: false = Primary (the screen's own hue), true = Exact (Hue below).
        /// </summary>
        public bool ExactColor
        {
            set { exactColor = value; RequestRender(); }
        }

        public float Hue
        {
            set { hue = value; RequestRender(); }
        }

        public float Saturation
        {
            set { saturation = value; RequestRender(); }
        }

        public float Lightness
        {
            set { lightness = value; RequestRender(); }
        }

        public bool DifferenceKeyingEnabled
        {
            set { differenceKeyingEnabled = value; RequestRender(); }
        }

        public int FirstEmptyFrame
        {
            set { firstEmptyFrame = value; reCalculateEmptyFrames = true; RequestRender(); }
        }

        public int NumberOfEmptyFrames
        {
            set { numberOfEmptyFrames = value; reCalculateEmptyFrames = true; RequestRender(); }
        }

        /// <summary>
        /// Rebuilds the empty-frame data at the next render.
        /// </summary>
        public bool ReCalculateEmptyFrames
        {
            // Unlike FirstEmptyFrame and the other empty-frame settings, this setter queues no
            // render.
            set { reCalculateEmptyFrames = value; }
        }

        public float EmptyBlur
        {
            get { return emptyBlur; }
            set { emptyBlur = value; reCalculateEmptyFrames = true; RequestRender(); }
        }

        #endregion

        #region Render

        /// <summary>
        /// Renders the given frame (1-based) in the given mode and returns the bitmap.
        /// </summary>
        public Bitmap RenderFrame(int frame, RenderModes mode)
        {
            // LoadFrame first, so width and height come from the loaded video and the empty plate
            // is ready before the modules run.
            LoadFrame(frame);
            int width = frames.Width;
            int height = frames.Height;

            // Both stay null with rotoscoping off, and the combining loop then skips them.
            Matte garbage = null, additive = null;
            if (rotoscopingEnabled)
                RotoMattes(frame, width, height, out garbage, out additive);

            List<Matte> mattes = new List<Matte>();
            foreach (IKeyerModuleInterface module in Modules)
            {
                if (!module.KeyerEnabled)
                    continue;
                // A missing matte, or one of another size, is re-created so module matte indices
                // line up with the alpha array.
                if (module.Matte == null || module.Matte.Width != width || module.Matte.Height != height)
                    module.InitializeMatte(width, height);

                HandColour(module);
                // Every enabled module gets the same garbage and additive mattes.
                module.GarbageMatte = garbage;
                module.AdditiveMatte = additive;

                module.PrepareForCalculation();
                // Each module gets its own clone of the matte bitmap, so one module's work cannot
                // show up in the next module's input.
                module.CalculateMatte((Bitmap)frames.MatteBitmap.Clone());
                mattes.Add(module.Matte);
            }

            // the matte: the maximum of the enabled modules
            float[] alpha = new float[width * height];
            // Example for one pixel: module mattes 0.2 and 0.7 give 0.7; a garbage value of 0.5
            // makes it 0.35; an additive 0.9 raises it to 0.9; an alpha-channel value of 0.5 gives
            // 0.45; the result is then clamped to 0..1.
            for (int i = 0; i < alpha.Length; i++)
            {
                // With no enabled module every pixel starts opaque, so the frame shows unkeyed
                // apart from the roto and alpha-channel mattes.
                float a = mattes.Count == 0 ? 1 : 0;
                foreach (Matte m in mattes)
                    a = Math.Max(a, m.matte[i]);
                if (garbage != null)
                    a *= garbage.matte[i];
                if (additive != null)
                    a = Math.Max(a, additive.matte[i]);
                if (alphaChannelEnabled && frames.AlphaChannel && frames.AlphaMatte != null)
                    a *= frames.AlphaMatte.matte[i];
                alpha[i] = Math.Min(1, Math.Max(0, a));
            }

            return Compose(mode, frame, alpha, width, height);
        }

        /// <summary>
        /// The screen colour and the difference-keying data for a module. With colour type
        /// Primary, colour difference and detail get no hue (their negative hue means no hue
        /// rotation) and the hue module gets the screen's own hue.
        /// </summary>
        private void HandColour(IKeyerModuleInterface module)
        {
            // With Exact every module gets the chosen hue. With Primary the hue module gets 240
            // for a blue screen, 0 for red and 120 for any other type; the other modules get -1.
            if (exactColor)
                module.Hue = hue;
            else if (module == keyerHue)
                module.Hue = screen == ScreenTypes.Blue ? 240 : screen == ScreenTypes.Red ? 0 : 120;
            else
                module.Hue = -1;
            module.Saturation = saturation;
            module.Lightness = lightness;
            module.ScreenType = screen;
            // Difference keying reaches a module only when it is enabled and the empty-frame
            // arrays exist.
            module.DifferenceKeyingEnabled = differenceKeyingEnabled && emptyHue != null;
            module.EmptyHue = emptyHue;
            module.EmptySaturation = emptySaturation;
            module.EmptyLightness = emptyLightness;
        }

        private void LoadFrame(int frame)
        {
            // Rebuilds when a setting marked the data stale, or when it was never built, as after
            // Initialize.
            if (differenceKeyingEnabled && (reCalculateEmptyFrames || emptyHue == null))
            {
                CalculateEmptyFrames();
                // Loading the empty frames replaced the frame's bitmaps: re-setting a processing
                // setting marks the frame dirty, so it is loaded again below.
                frames.CurrentDeinterlaceAlgorithm = frames.CurrentDeinterlaceAlgorithm;
            }
            // Set last, so the requested frame is the one loaded when the modules read the frame
            // server.
            frames.CurrentFrame = frame;
        }

        /// <summary>
        /// Averages the empty frames, blurs them with EmptyBlur and hands their hue, saturation and
        /// lightness to the modules.
        /// </summary>
        private unsafe void CalculateEmptyFrames()
        {
            // The mark is taken before the values are read, so a change during the rebuild
            // marks it again.
            lock (taskLock)
                reCalculateEmptyFrames = false;

            int width = frames.Width;
            int height = frames.Height;
            // Three Matte buffers serve as per-channel sums and then averages of the empty frames.
            Matte red = new Matte(width, height);
            Matte green = new Matte(width, height);
            Matte blue = new Matte(width, height);
            int count = 0;

            // Frames firstEmptyFrame up to firstEmptyFrame + numberOfEmptyFrames - 1, stopping at
            // TotalFrames: first 99, three frames and 100 in total gives frames 99 and 100 and a
            // count of 2.
            for (int f = firstEmptyFrame; f < firstEmptyFrame + numberOfEmptyFrames && f <= frames.TotalFrames; f++)
            {
                frames.LoadWithoutSettingAsCurrentFrame(f);
                using (RawBitmapRgb24 raw = new RawBitmapRgb24(frames.MatteBitmap))
                {
                    for (int y = 0; y < height; y++)
                    {
                        // Each row's bytes run blue, green, red per pixel, which is why p[2] goes
                        // to red and p[0] to blue.
                        byte* p = raw[0, y];
                        for (int x = 0; x < width; x++, p += 3)
                        {
                            int i = y * width + x;
                            red.matte[i] += p[2];
                            green.matte[i] += p[1];
                            blue.matte[i] += p[0];
                        }
                    }
                }
                count++;
            }

            // With no frame in range the sums stay 0 and are not divided, so the plate is black.
            if (count > 0)
            {
                for (int i = 0; i < width * height; i++)
                {
                    red.matte[i] /= count;
                    green.matte[i] /= count;
                    blue.matte[i] /= count;
                }
            }
            // Each channel is blurred in place before the conversion to HSL.
            if (emptyBlur > 0)
            {
                red.Gaussian1DBlur(emptyBlur);
                green.Gaussian1DBlur(emptyBlur);
                blue.Gaussian1DBlur(emptyBlur);
            }

            emptyHue = new float[width * height];
            emptySaturation = new float[width * height];
            emptyLightness = new float[width * height];
            for (int i = 0; i < width * height; i++)
            {
                // Adding 0.5 before the cast rounds the non-negative averages to the nearest
                // integer: 127.6 becomes 128 and 127.4 becomes 127.
                Conversions.RgbToHsl((int)(red.matte[i] + 0.5f), (int)(green.matte[i] + 0.5f), (int)(blue.matte[i] + 0.5f),
                    out emptyHue[i], out emptySaturation[i], out emptyLightness[i]);
            }
        }

        /// <summary>
        /// Fills every active mask's closed curve at this frame, expands and blurs it, and adds
        /// (Positive) or cuts (Negative) it into the garbage or additive matte by its type.
        /// </summary>
        private void RotoMattes(int frame, int width, int height, out Matte garbage, out Matte additive)
        {
            garbage = null;
            additive = null;
            // Masks are applied in array order, and each one works on the result of those before
            // it.
            foreach (RotoMask mask in allRotoMasks)
            {
                if (mask.Mode == RotoMaskMode.Disabled)
                    continue;
                // The roto data is looked up with frame - 1, one less than the 1-based frame
                // number.
                Matte maskMatte = FillCurve(mask.KeyFramedFrame(frame - 1), width, height);
                // FillCurve gives null for an open curve or fewer than two enabled points, and
                // that mask then adds nothing.
                if (maskMatte == null)
                    continue;

                // Expansion is a diameter and blur a standard deviation, both in percent of the
                // frame height; one dilation widens the mask by a pixel on each side.
                float expansion = (float)mask.Expansion * height / 200;
                // Example: Expansion 2 on a 1080-pixel-high frame gives 2 * 1080 / 200 = 10.8; any
                // non-zero value, negative ones included, is passed to Expand.
                if (expansion != 0)
                    maskMatte.Expand(expansion);
                // Example: BlurStdDev 0.5 on a 1080-pixel-high frame gives a standard deviation of
                // 5.4 pixels.
                double blur = (double)mask.BlurStdDev * height / 100;
                if (blur > 0)
                    maskMatte.Gaussian1DBlur(blur);

                bool positive = mask.Mode == RotoMaskMode.Positive;
                // The first mask of each type finds a null target and creates it.
                Matte target = mask.Type == RotoMaskType.Garbage ? garbage : additive;
                if (target == null)
                {
                    // A garbage matte made of cuts alone starts fully open
                    target = new Matte(width, height);
                    // A new matte starts at 0, which a positive mask can raise; a garbage matte
                    // begun by a negative mask starts at 1 instead, so the cut has something to
                    // remove.
                    if (!positive && mask.Type == RotoMaskType.Garbage)
                        for (int i = 0; i < target.matte.Length; i++)
                            target.matte[i] = 1;
                }
                for (int i = 0; i < target.matte.Length; i++)
                {
                    // Example with target 0.8 and mask 0.3: a positive mask keeps max(0.8, 0.3) =
                    // 0.8, and a negative mask gives min(0.8, 0.7) = 0.7.
                    float m = Math.Min(1, Math.Max(0, maskMatte.matte[i]));
                    target.matte[i] = positive ? Math.Max(target.matte[i], m) : Math.Min(target.matte[i], 1 - m);
                }

                // Stored back so later masks build on it; a positive mask after a negative one can
                // open again what the negative one cut.
                if (mask.Type == RotoMaskType.Garbage)
                    garbage = target;
                else
                    additive = target;
            }
        }

        // The curve runs from each enabled point through its second handle and the next point's
        // first handle, the same cubic Bezier as RotoMask.Bezier
        private unsafe Matte FillCurve(RotoFrame rotoFrame, int width, int height)
        {
            if (rotoFrame == null || !rotoFrame.CurveClosed)
                return null;
            // Disabled points are left out entirely, so the curve joins the neighbouring enabled
            // points.
            List<RotoPoint> points = rotoFrame.RotoPoints.FindAll(delegate(RotoPoint p) { return p.Enabled; });
            if (points.Count < 2)
                return null;

            Matte result = new Matte(width, height);
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (GraphicsPath path = new GraphicsPath())
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        RotoPoint p = points[i];
                        // The modulo joins the last point back to the first, closing the shape.
                        RotoPoint q = points[(i + 1) % points.Count];
                        path.AddBezier(p.X, p.Y, p.AbsB2X, p.AbsB2Y, q.AbsB1X, q.AbsB1Y, q.X, q.Y);
                    }
                    path.CloseFigure();
                    // White on black with antialiasing gives edge pixels partial grey levels,
                    // which become fractional matte values.
                    g.Clear(Color.Black);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(Brushes.White, path);
                }
                using (RawBitmapRgb24 raw = new RawBitmapRgb24(bmp))
                {
                    for (int y = 0; y < height; y++)
                    {
                        byte* p = raw[0, y];
                        // The fill is grey, so the blue byte alone gives the coverage, 0..255
                        // scaled to 0..1.
                        for (int x = 0; x < width; x++, p += 3)
                            result.matte[y * width + x] = p[0] / 255.0f;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Suppresses the spill of the screen's channel P against the other two, A and B, in
        /// place. The level blends the original (0 %) and the suppressed colour (100 %).
        /// </summary>
        private void SuppressSpill(ref int r, ref int g, ref int b)
        {
            int p, a, c;
            // Any screen type other than green, blue or red leaves the colour unchanged.
            switch (screen)
            {
                case ScreenTypes.Green: p = g; a = r; c = b; break;
                case ScreenTypes.Blue: p = b; a = r; c = g; break;
                case ScreenTypes.Red: p = r; a = g; c = b; break;
                default: return;
            }

            // Example on green with r 100, g 200, b 60 at level 100: type 1 limits green to the
            // average 80, so 120 is removed and green becomes 80; type 2 limits it to the maximum
            // 100; type 0 uses the average and then adds 40 to each channel, giving r 140, g 120,
            // b 100.
            float limit = spillSuppressionType == 2 ? Math.Max(a, c) : (a + c) / 2.0f;
            // A screen channel at or below the limit has no spill, and the pixel is left as it is.
            if (p <= limit)
                return;
            float removed = (p - limit) * spillSuppressionLevel / 100;
            float newP = p - removed;
            float newA = a, newC = c;
            if (spillSuppressionType == 0)
            {
                // brightness compensation: the removed amount goes back to every channel
                newP += removed / 3;
                newA += removed / 3;
                newC += removed / 3;
            }

            // The results are rounded and limited to 0..255 before going back into the screen's
            // channel order.
            int np = Clamp(newP), na = Clamp(newA), nc = Clamp(newC);
            switch (screen)
            {
                case ScreenTypes.Green: g = np; r = na; b = nc; break;
                case ScreenTypes.Blue: b = np; r = na; g = nc; break;
                case ScreenTypes.Red: r = np; g = na; b = nc; break;
            }
        }

        private static int Clamp(float value)
        {
            // Rounds halves up, so 127.5 gives 128; values below 0 give 0 and values above 255
            // give 255.
            return value < 0 ? 0 : value > 255 ? 255 : (int)(value + 0.5f);
        }

        /// <summary>
        /// Builds the result bitmap of a render mode from the frame's colour and the matte.
        /// </summary>
        private unsafe Bitmap Compose(RenderModes mode, int frame, float[] alpha, int width, int height)
        {
            // Only the two modes with alpha get a 32-bit ARGB bitmap with 4 bytes per pixel; all
            // others are 24-bit RGB with 3.
            bool withAlpha = mode == RenderModes.FinalWithAlpha || mode == RenderModes.FinalPremultWithAlpha;
            bool premultiplied = mode == RenderModes.FinalPremultWithAlpha || mode == RenderModes.PremultRGBOnly;
            int pixelSize = withAlpha ? 4 : 3;
            Bitmap result = new Bitmap(width, height, withAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);

            Bitmap background = null;
            // A background is needed only for the preview modes Result and Empty, the only
            // branches below that read bg.
            if (mode == RenderModes.Preview && (previewMode == PreviewModes.Result || previewMode == PreviewModes.Empty))
                background = PreviewBackgroundBitmap(frame, width, height);

            BitmapData resultData = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, result.PixelFormat);
            // The colour is read from a clone, so the frame server's own bitmap is not locked
            // during composition.
            Bitmap source = (Bitmap)frames.ImageBitmap.Clone();
            try
            {
                using (RawBitmapRgb24 colour = new RawBitmapRgb24(source))
                using (RawBitmapRgb24 back = background == null ? null : new RawBitmapRgb24(background))
                {
                    for (int y = 0; y < height; y++)
                    {
                        byte* s = colour[0, y];
                        byte* d = (byte*)resultData.Scan0 + y * resultData.Stride;
                        byte* bg = back == null ? null : back[0, y];
                        for (int x = 0; x < width; x++, s += 3, d += pixelSize)
                        {
                            float a = alpha[y * width + x];
                            int r = s[2], g = s[1], b = s[0];
                            if (renderSpillSuppression)
                                SuppressSpill(ref r, ref g, ref b);
                            // Premultiplying happens before the mode branches, so the plain colour
                            // and alpha outputs use the scaled values.
                            if (premultiplied)
                            {
                                r = Clamp(r * a);
                                g = Clamp(g * a);
                                b = Clamp(b * a);
                            }

                            // The matte views show alpha as grey and ignore the colour entirely.
                            if (mode == RenderModes.AlphaOnly || (mode == RenderModes.Preview && previewMode == PreviewModes.Matte))
                            {
                                r = g = b = Clamp(a * 255);
                            }
                            else if (mode == RenderModes.Preview && previewMode == PreviewModes.Diagnostics)
                            {
                                // the pixels neither fully transparent nor fully opaque are marked
                                r = g = b = Clamp(a * 255);
                                if (a > 0 && a < 1)
                                {
                                    r = 255;
                                    g = 0;
                                    b = 0;
                                }
                            }
                            else if (mode == RenderModes.Preview && previewMode == PreviewModes.Empty)
                            {
                                r = bg[2];
                                g = bg[1];
                                b = bg[0];
                            }
                            else if (mode == RenderModes.Preview)
                            {
                                // Example with alpha 0.25, red 200 and background red 40: 200 *
                                // 0.25 + 40 * 0.75 = 80.
                                r = Clamp(r * a + bg[2] * (1 - a));
                                g = Clamp(g * a + bg[1] * (1 - a));
                                b = Clamp(b * a + bg[0] * (1 - a));
                            }
                            // The background pointer moves once per pixel whichever branch ran,
                            // keeping it in step with the source pointer.
                            if (bg != null)
                                bg += 3;

                            // Written blue, green, red and then alpha, the byte order of these
                            // GDI+ pixel formats.
                            d[0] = (byte)b;
                            d[1] = (byte)g;
                            d[2] = (byte)r;
                            if (withAlpha)
                                d[3] = (byte)Clamp(a * 255);
                        }
                    }
                }
            }
            finally
            {
                result.UnlockBits(resultData);
                source.Dispose();
            }
            return result;
        }

        /// <summary>
        /// The cached preview background: colour 1, checkers of colours 1 and 2, or the background
        /// frame server's frame for this frame number.
        /// </summary>
        private Bitmap PreviewBackgroundBitmap(int frame, int width, int height)
        {
            // A video background changes with every frame, so it is never taken from the cache; a
            // cached bitmap is reused only when nothing was marked and its size still matches.
            bool video = previewBackground == PreviewBackgrounds.Video && backgroundFrames.VideoLoaded;
            if (!renderBackground && !video && backgroundBitmap != null
                && backgroundBitmap.Width == width && backgroundBitmap.Height == height)
                return backgroundBitmap;

            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Colour 1 fills the bitmap first, and the video frame or the checkers are drawn
                // over it.
                g.Clear(previewColor1);
                if (video)
                {
                    backgroundFrames.CurrentFrame = frame;
                    g.DrawImage(backgroundFrames.ImageBitmap, 0, 0, width, height);
                }
                else if (previewBackground != PreviewBackgrounds.SolidColor)
                {
                    // Squares are 8, 16 or 32 pixels. With 16, the first row of squares starts at
                    // x 0 and the next at x 16, each stepping 32, which gives the checker pattern.
                    int size = previewBackground == PreviewBackgrounds.CheckerSmall ? 8
                        : previewBackground == PreviewBackgrounds.CheckerMedium ? 16 : 32;
                    using (SolidBrush brush = new SolidBrush(previewColor2))
                    {
                        for (int y = 0; y < height; y += size)
                            for (int x = (y / size) % 2 * size; x < width; x += 2 * size)
                                g.FillRectangle(brush, x, y, size, size);
                    }
                }
            }
            // Kept as the cache and the mark cleared, so later renders reuse it until a setting
            // marks it again or the size changes.
            backgroundBitmap = bmp;
            renderBackground = false;
            return bmp;
        }

        #endregion
    }
}
