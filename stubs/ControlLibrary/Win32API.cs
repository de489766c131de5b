// Stand-in for the maker's ControlLibrary assembly: Win32 calls for window style, placement,
// system menu and DPI, written from BoringMaze's callers.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ControlLibrary
{
    public static class Win32API
    {
        public enum GWL
        {
            GWL_STYLE = -16
        }
        public const int SC_SIZE = 0xF000;
        public const int SC_MOVE = 0xF010;
        public const int SC_MINIMIZE = 0xF020;
        private const int SC_MOUSEMENU = 0xF090;
        private const int SC_KEYMENU = 0xF100;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WM_NCRBUTTONUP = 0x00A5;
        private const int HTCAPTION = 2;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;

        [DllImport("user32.dll", EntryPoint = "SetProcessDpiAwarenessContext")]
        private static extern bool SetDpiAwarenessContext(IntPtr value);
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLong64(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int value);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLong64(IntPtr hWnd, int nIndex, IntPtr value);
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT placement);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement);

        /// <summary>context: DPI_AWARENESS_CONTEXT handle value (-4 = per monitor v2)</summary>
        public static bool SetProcessDpiAwarenessContext(int context)
            => SetDpiAwarenessContext(new IntPtr(context));

        public static long GetWindowLongPtr(IntPtr hWnd, int nIndex)
            => IntPtr.Size == 8 ? GetWindowLong64(hWnd, nIndex).ToInt64() : GetWindowLong32(hWnd, nIndex);

        public static long SetWindowLongPtr(IntPtr hWnd, int nIndex, long value)
            => IntPtr.Size == 8 ? SetWindowLong64(hWnd, nIndex, new IntPtr(value)).ToInt64() : SetWindowLong32(hWnd, nIndex, unchecked((int)value));

        public static int HIWORD(int value) => (value >> 16) & 0xFFFF;

        /// <summary>The window placement as text that SetWindowPosition reads back.</summary>
        public static string GetWindowPosition(Window window)
        {
            GetWindowPlacement(new WindowInteropHelper(window).Handle, out WINDOWPLACEMENT wp);
            return wp.ToCsvString();
        }

        /// <summary>
        /// Applies a placement written by GetWindowPosition, kept on a screen. A minimized or
        /// maximized placement opens normal unless allowed. Returns false for empty or unreadable text.
        /// </summary>
        public static bool SetWindowPosition(string text, Window window, bool allowMinimized, bool allowMaximized)
        {
            string[] items = (text ?? string.Empty).Split(',');
            var values = new int[5];
            if (items.Length != values.Length) { return false; }
            for (int i = 0; i < values.Length; i++)
            {
                if (!int.TryParse(items[i], out values[i])) { return false; }
            }
            var rect = Rectangle.FromLTRB(values[1], values[2], values[3], values[4]);
            if (rect.Width <= 0 || rect.Height <= 0) { return false; }
            CheckScreen(ref rect);

            var wp = new WINDOWPLACEMENT();
            wp.Init(values[0]);
            if ((wp.showCmd == SW_SHOWMINIMIZED && !allowMinimized) || (wp.showCmd == SW_SHOWMAXIMIZED && !allowMaximized))
            {
                wp.showCmd = SW_SHOWNORMAL;
            }
            wp.rcNormalPosition_left = rect.Left;
            wp.rcNormalPosition_top = rect.Top;
            wp.rcNormalPosition_right = rect.Right;
            wp.rcNormalPosition_bottom = rect.Bottom;
            return SetWindowPlacement(new WindowInteropHelper(window).Handle, ref wp);
        }

        /// <summary>Moves a rectangle that lies off every screen onto the nearest working area.</summary>
        public static void CheckScreen(ref Rectangle rect)
        {
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(rect)) { return; }
            }
            Rectangle area = System.Windows.Forms.Screen.FromRectangle(rect).WorkingArea;
            rect.X = Math.Max(area.Left, Math.Min(rect.X, area.Right - rect.Width));
            rect.Y = Math.Max(area.Top, Math.Min(rect.Y, area.Bottom - rect.Height));
        }

        /// <summary>Calls show and sets handled when the message would open the system menu.</summary>
        public static void SystemMenu(Action show, int msg, IntPtr wParam, ref bool handled)
        {
            int command = unchecked((int)wParam.ToInt64()) & 0xFFF0;
            if ((msg == WM_SYSCOMMAND && (command == SC_KEYMENU || command == SC_MOUSEMENU)) ||
                (msg == WM_NCRBUTTONUP && wParam.ToInt64() == HTCAPTION))
            {
                show();
                handled = true;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public int ptMinPosition_x;
        public int ptMinPosition_y;
        public int ptMaxPosition_x;
        public int ptMaxPosition_y;
        public int rcNormalPosition_left;
        public int rcNormalPosition_top;
        public int rcNormalPosition_right;
        public int rcNormalPosition_bottom;

        public void Init(int showCmd)
        {
            length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            this.showCmd = showCmd;
        }

        public Rect ToRect()
            => new Rect(rcNormalPosition_left, rcNormalPosition_top,
                        rcNormalPosition_right - rcNormalPosition_left, rcNormalPosition_bottom - rcNormalPosition_top);

        /// <summary>"showCmd,left,top,right,bottom"</summary>
        public string ToCsvString()
            => string.Join(",", showCmd, rcNormalPosition_left, rcNormalPosition_top, rcNormalPosition_right, rcNormalPosition_bottom);
    }

    public static class DpiHelper
    {
        public const int DpiChanged = 0x02E0;     // WM_DPICHANGED

        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hwnd);

        public static DpiScale GetDpi(IntPtr hwnd)
        {
            double scale = GetDpiForWindow(hwnd) / 96.0;
            return new DpiScale(scale, scale);
        }
    }
}
