using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DALMEVIA.WebContent
{
    /// <summary>
    /// The frame that hosts the web content dialog's browser. It reports the user's close, its
    /// own destruction, a load timer and posted close requests as events, and leaves closing to
    /// the dialog, which destroys it once the outcome is settled.
    /// </summary>
    internal sealed class WebContentWindow : Form
    {
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
        private const int DWMWA_CAPTION_COLOR = 35;

        private readonly Timer timer = new Timer();
        private bool destroying;

        /// <summary>Raised when the user asks the frame to close.</summary>
        public event Action CloseRequested;

        /// <summary>Raised once the frame's window is gone.</summary>
        public event Action Destroyed;

        /// <summary>Raised when the load timer elapses.</summary>
        public event Action TimerElapsed;

        /// <summary>Raised when a <see cref="Post"/> is handled by the frame's message loop.</summary>
        public event Action Posted;

        public WebContentWindow(string title, int width, int height, IntPtr owner, bool darkMode, Color? captionColor)
        {
            Text = title;
            ClientSize = new Size(width, height);
            StartPosition = owner == IntPtr.Zero ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = owner == IntPtr.Zero;

            if (Control.FromHandle(owner) is Form ownerForm)
            {
                Owner = ownerForm;
            }

            if (darkMode)
            {
                BackColor = Color.FromArgb(32, 32, 32);
                ForeColor = Color.White;
            }

            timer.Tick += (s, e) => TimerElapsed?.Invoke();
            HandleCreated += (s, e) => ApplyFrameColors(darkMode, captionColor);
            HandleDestroyed += (s, e) => Destroyed?.Invoke();
        }

        /// <summary>The client area, where the browser is placed.</summary>
        public Rectangle ClientBounds => ClientRectangle;

        /// <summary>The running program's file, for its version information.</summary>
        public static string ExecutablePath()
        {
            return Assembly.GetEntryAssembly()?.Location ?? Application.ExecutablePath;
        }

        public void StartTimer(int milliseconds)
        {
            timer.Interval = Math.Max(1, milliseconds);
            timer.Start();
        }

        public void StopTimer()
        {
            timer.Stop();
        }

        /// <summary>
        /// Queues a request on the frame's message loop; <see cref="Posted"/> is raised when it is
        /// handled.
        /// </summary>
        public void Post()
        {
            BeginInvoke(new Action(() => Posted?.Invoke()));
        }

        /// <summary>Destroys the frame; later calls do nothing.</summary>
        public void Destroy()
        {
            if (destroying)
                return;

            destroying = true;
            timer.Stop();
            timer.Dispose();
            Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The user's close is a request; the dialog decides and destroys the frame itself.
            if (!destroying)
            {
                e.Cancel = true;
                CloseRequested?.Invoke();
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Dark frame and caption colour where the desktop window manager offers them; elsewhere
        /// the frame keeps the system's look.
        /// </summary>
        private void ApplyFrameColors(bool darkMode, Color? captionColor)
        {
            try
            {
                var dark = darkMode ? 1 : 0;
                DwmSetWindowAttribute(Handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref dark, sizeof(int));

                if (captionColor.HasValue)
                {
                    var colorRef = ColorTranslator.ToWin32(captionColor.Value);
                    DwmSetWindowAttribute(Handle, DWMWA_CAPTION_COLOR, ref colorRef, sizeof(int));
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);
    }
}
