/*
 * Shows a borderless splash form with a background image, two labels and a progress bar on a
 * thread of its own. Its state is kept in static fields, and Current hands out a single shared
 * instance. ShowSplashScreen starts the thread, which runs a message loop on that instance, and
 * waits until the form has loaded. The setters then use Invoke to apply info, status and progress
 * updates on that thread. Optional fading is driven by a timer that changes Opacity in steps.
 * CloseSplashScreen either fades the form out or disposes it at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace BrameLix
{
    public class SplashScreen : Form
    {
		public SplashScreen()
		{
			InitializeComponent();
		}
        #region Attributes
        /// <summary>
        /// Delegate types for passing the update and close methods to Invoke, so they run on the
        /// splash thread.
        /// </summary>
        private delegate void UpdateLabel();
        private delegate void UpdateProgressBar();
        private delegate void CloseSplash();
        private const double OpacityDecrement = 0.08;
        private const double OpacityIncrement = 0.05;
        private const int TimerInterval = 50;
        /// <summary>
        /// These fields are static, so every instance shares them; each setter stores its value
        /// here first, then updates the control.
        /// </summary>
        private static Image BGImage;
        private System.ComponentModel.IContainer components;
        private static  bool FadeInOut;
        private static bool FadeMode;
        private static string Information;
        private static int ProgressValue;
        private Label ProgramInfoLabel;
        private static SplashScreen SplashScreenForm;
        private static Thread SplashScreenThread;
        private System.Windows.Forms.Timer SplashTimer;
        private static string Status;
        private Label StatusLabel;
        private ProgressBar progressBar;
        private static Color TransparentKey;
        /// <summary>
        /// Set once the splash thread has loaded the form, so its handle exists for Invoke.
        /// </summary>
        private static readonly ManualResetEvent Loaded = new ManualResetEvent(false);
        #endregion


        /// <summary>
        /// Does nothing before Current has created the form; from another thread it blocks in
        /// Invoke until HideSplash has run on the splash thread.
        /// </summary>
        public void CloseSplashScreen()
        {
            if (SplashScreenForm != null)
            {
                if (InvokeRequired)
                {
                    CloseSplash d = HideSplash;
                    Invoke(d);
                }
                else
                {
                    this.HideSplash();
                }
            }
        }

        /// <summary>
        /// With fading on, the timer is switched to fade-out mode and SplashTimer_Tick disposes the
        /// form once Opacity reaches 0; otherwise the form is disposed at once.
        /// </summary>
        private void HideSplash()
        {
            if (this.SetFade)
            {
                FadeMode = false;
                this.SplashTimer.Start();
            }
            else
            {
                Dispose();
            }
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.ProgramInfoLabel = new System.Windows.Forms.Label();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.SplashTimer = new System.Windows.Forms.Timer(this.components);
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// ProgramInfoLabel
			// 
			this.ProgramInfoLabel.BackColor = System.Drawing.Color.Transparent;
			this.ProgramInfoLabel.Location = new System.Drawing.Point(184, 135);
			this.ProgramInfoLabel.Name = "ProgramInfoLabel";
			this.ProgramInfoLabel.Size = new System.Drawing.Size(172, 23);
			this.ProgramInfoLabel.TabIndex = 0;
			// 
			// StatusLabel
			// 
			this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.StatusLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StatusLabel.ForeColor = System.Drawing.Color.White;
			this.StatusLabel.Location = new System.Drawing.Point(202, 305);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(295, 18);
			this.StatusLabel.TabIndex = 1;
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SplashTimer
			// 
			this.SplashTimer.Tick += new System.EventHandler(this.SplashTimer_Tick);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(3, 304);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(180, 20);
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar.TabIndex = 2;
			// 
			// SplashScreen
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(616, 328);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.ProgramInfoLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.SplashScreen_Load);
			this.ResumeLayout(false);

        }

        /// <summary>
        /// Point.Empty keeps the current location. A width and height of both 0 turn on AutoSize;
        /// otherwise only positive values are applied. Example: (Point.Empty, 200, 0) sets only the
        /// width to 200. No Invoke is done, so call it before ShowSplashScreen or on the splash
        /// thread.
        /// </summary>
        public void SetInfoLabel(Point InfoLabelLocation, int InfoLabelWidth, int InfoLabelHeight)
        {
            if (InfoLabelLocation != Point.Empty)
            {
                ProgramInfoLabel.Location = InfoLabelLocation;
            }
            if ((InfoLabelWidth == 0) && (InfoLabelHeight == 0))
            {
                ProgramInfoLabel.AutoSize = true;
            }
            else
            {
                if (InfoLabelWidth > 0)
                {
                    ProgramInfoLabel.Width = InfoLabelWidth;
                }
                if (InfoLabelHeight > 0)
                {
                    ProgramInfoLabel.Height = InfoLabelHeight;
                }
            }
        }

        /// <summary>
        /// Same rules as SetInfoLabel, applied to StatusLabel.
        /// </summary>
        public void SetStatusLabel(Point StatusLabelLocation, int StatusLabelWidth, int StatusLabelHeight)
        {
            if (StatusLabelLocation != Point.Empty)
            {
                StatusLabel.Location = StatusLabelLocation;
            }
            if ((StatusLabelWidth == 0) && (StatusLabelHeight == 0))
            {
                StatusLabel.AutoSize = true;
            }
            else
            {
                if (StatusLabelWidth > 0)
                {
                    StatusLabel.Width = StatusLabelWidth;
                }
                if (StatusLabelHeight > 0)
                {
                    StatusLabel.Height = StatusLabelHeight;
                }
            }
        }

        /// <summary>
        /// Runs the message loop for the shared form on the splash thread; Application.Run returns
        /// only when that form closes.
        /// </summary>
        private static void ShowForm()
        {
            Application.Run(SplashScreenForm);
        }

        /// <summary>
        /// A background thread does not keep the process alive. Current must be read before this
        /// call, because ShowForm runs SplashScreenForm, which stays null until Current creates it.
        /// It returns once the form is loaded, so later calls from this thread go through Invoke.
        /// </summary>
        public void ShowSplashScreen()
        {
            SplashScreenThread = new Thread(ShowForm)
            {
                IsBackground = true,
                Name = "SplashScreenThread"
            };
            SplashScreenThread.Start();
            Loaded.WaitOne();
        }

        /// <summary>
        /// Releases the wait in ShowSplashScreen first, then starts the fade-in when SetFade was
        /// set beforehand.
        /// </summary>
        private void SplashScreen_Load(object sender, EventArgs e)
        {
            Loaded.Set();
            if (SetFade)
            {
                FadeMode = true;
                SplashTimer.Interval = TimerInterval;
                SplashTimer.Start();
            }
        }

        /// <summary>
        /// Fade-in adds 0.05 every 50 ms, about 20 ticks or one second from 0 to 1, then stops the
        /// timer. Fade-out subtracts 0.08 per tick, about 13 ticks, and the tick that finds Opacity
        /// at 0 disposes the form.
        /// </summary>
        private void SplashTimer_Tick(object sender, EventArgs e)
        {
            if (FadeMode)
            {
                if (base.Opacity < 1)
                {
                    base.Opacity += OpacityIncrement;
                }
                else
                {
                    SplashTimer.Stop();
                }
            }
            else if (base.Opacity > 0)
            {
                base.Opacity -= OpacityDecrement;
            }
            else
            {
                Dispose();
            }
        }

        /// <summary>
        /// Runs on the splash thread and reads the stored static value, so the setter must store
        /// the value before invoking this.
        /// </summary>
        private void UpdateInfo()
        {
            this.ProgramInfoLabel.Text = SetInfo;
        }

        private void UpdateStatus()
        {
            this.StatusLabel.Text = SetStatus;
        }

        private void UpdateProgress()
        {
            this.progressBar.Value = SetProgress;
        }

        /// <summary>
        /// Creates the form on first read and returns the same instance afterwards.
        /// </summary>
        public static SplashScreen Current
        {
            get
            {
                if (SplashScreenForm == null)
                {
                    SplashScreenForm = new SplashScreen();
                }
                return SplashScreenForm;
            }
        }
        /// <summary>
        /// A null value is stored but leaves the current background; a non-null image also resizes
        /// the client area to the image size.
        /// </summary>
        public Image SetBackgroundImage
        {
            get
            {
                return BGImage;
            }
            set
            {
                BGImage = value;
                if (value != null)
                {
                    BackgroundImage = BGImage;
                    ClientSize = BackgroundImage.Size;
                }
            }
        }

        /// <summary>
        /// Setting true drops Opacity to 0 so the form starts invisible for the fade-in; false
        /// makes it fully opaque.
        /// </summary>
        public bool SetFade
        {
            get
            {
                return FadeInOut;
            }
            set
            {
                FadeInOut = value;
                base.Opacity = value ? 0D : 1D;
            }
        }

        /// <summary>
        /// InvokeRequired is true off the splash thread once the handle exists; Invoke then blocks
        /// until UpdateInfo has run there.
        /// </summary>
        public string SetInfo
        {
            get
            {
                return Information;
            }
            set
            {
                Information = value;
                if (ProgramInfoLabel.InvokeRequired)
                {
                    UpdateLabel d = UpdateInfo;
                    Invoke(d);
                }
                else
                {
                    UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Stores the value before updating the bar; ProgressBar.Value throws for numbers outside
        /// its Minimum to Maximum range, 0 to 100 by default.
        /// </summary>
        public int SetProgress
        {
            get
            {
                return ProgressValue;
            }
            set
            {
                ProgressValue = value;
                if (this.progressBar.InvokeRequired)
                {
                    UpdateProgressBar d = UpdateProgress;
                    Invoke(d);
                }
                else
                {
                    UpdateProgress();
                }
            }
        }

        public string SetStatus
        {
            get
            {
                return Status;
            }
            set
            {
                Status = value;
                if (StatusLabel.InvokeRequired)
                {
                    UpdateLabel d = UpdateStatus;
                    Invoke(d);
                }
                else
                {
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Color.Empty is stored but leaves the form's TransparencyKey unchanged.
        /// </summary>
        public Color SetTransparentKey
        {
            get
            {
                return TransparentKey;
            }
            set
            {
                TransparentKey = value;
                if (value != Color.Empty)
                {
                    TransparencyKey = SetTransparentKey;
                }
            }
        }
    }
}
