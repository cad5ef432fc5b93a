/*
 * Wraps a few user32 calls through P/Invoke. They give drawing access to a whole window through
 * its device context, close a window by handle with an asynchronous WM_CLOSE, and find the managed
 * control that holds keyboard focus by walking up the native parent chain.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PellaRex.Net.ClassesInternas
{
    internal static class InternalMetodosNativos
    {
        /// <summary>
        /// Message id of the Win32 non-client paint message, sent when a window's frame needs
        /// repainting.
        /// </summary>
        public const int WM_NCPAINT = 0x0085;
        private const int WM_CLOSE = 0x10;

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll", ExactSpelling = true)]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr PostMessage(IntPtr hWnd, int message, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetFocus();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// GetWindowDC covers the whole window, including the non-client area, so drawing can reach
        /// the title bar and borders. Disposing the Graphics does not free that device context: the
        /// caller disposes it and then gives hdc back with ReleaseDC(hWnd, hdc).
        /// </summary>
        public static Graphics RetornaGraphicsDadoHandle(IntPtr hWnd, out IntPtr hdc)
        {
            hdc = GetWindowDC(hWnd);
            return System.Drawing.Graphics.FromHdc(hdc);
        }

        /// <summary>
        /// A zero handle throws at once, before any message is posted.
        /// </summary>
        public static void FecharPeloHandle(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
                throw new ArgumentOutOfRangeException("hWnd");

            // PostMessage only queues WM_CLOSE, so the method returns before the window has
            // handled it or closed.
            PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Returns null when nothing has focus, or when no window in the parent chain belongs to a
        /// managed Control.
        /// </summary>
        public static Control GetFocusedControl()
        {
            Control control = null;
            IntPtr focusedHandle = GetFocus();
            if (focusedHandle != IntPtr.Zero)
            {
                // Walks from the focused handle up through its parents. This matters when focus
                // sits in a native child window, such as the inner edit box of a combo box, that
                // has no Control of its own.
                for (IntPtr parent = focusedHandle; parent != IntPtr.Zero; parent = GetParent(parent))
                {
                    if (parent != IntPtr.Zero)
                        control = Control.FromHandle(parent);

                    if (control != null)
                    {
                        break;
                    }
                }
            }

            return control;
        }
    }
}
