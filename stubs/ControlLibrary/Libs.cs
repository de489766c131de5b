// Stand-in for the maker's ControlLibrary assembly: helpers for paths, screens, parsing,
// culture, the jump list, version data and view models, written from BoringMaze's callers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shell;

namespace ControlLibrary
{
    public static class Libs
    {
        /// <summary>
        /// True, with the package's LocalState folder, when the program runs from a Store package;
        /// else false and an empty folder.
        /// </summary>
        public static bool GetStoreLocal(string exePath, string packageFamilyName, out string appFolder)
        {
            appFolder = string.Empty;
            if (exePath.IndexOf(@"\WindowsApps\", StringComparison.OrdinalIgnoreCase) < 0) { return false; }
            appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                     "Packages", packageFamilyName, "LocalState");
            return true;
        }

        public static DpiScale GetPrimaryScreenScale()
        {
            using (var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                return new DpiScale(g.DpiX / 96.0, g.DpiY / 96.0);
            }
        }

        /// <summary>The working area, in pixels, of the screen that holds the window.</summary>
        public static Rect GetScreen(IntPtr hwnd)
        {
            var area = System.Windows.Forms.Screen.FromHandle(hwnd).WorkingArea;
            return new Rect(area.X, area.Y, area.Width, area.Height);
        }

        /// <summary>The width and height that the frame (frames sides) and the title bar add.</summary>
        public static void BorderSize(out int width, out int title, int frames)
        {
            Thickness border = SystemParameters.WindowResizeBorderThickness;
            width = (int)(border.Left * frames);
            title = (int)(SystemParameters.WindowCaptionHeight + border.Top * frames);
        }

        public static T FindChild<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = (child is T element && element.Name == name) ? element : FindChild<T>(child, name);
                if (found != null) { return found; }
            }
            return null;
        }

        public static int CheckValue(string text, int def)
            => int.TryParse(text, out int value) ? value : def;

        public static string CheckValue(string text, string def)
            => string.IsNullOrEmpty(text) ? def : text;
    }

    public static class AssemblyData
    {
        public static string GetFilePath(Assembly assembly, string appFolder)
            => string.IsNullOrEmpty(appFolder) ? Path.GetDirectoryName(assembly.Location) : appFolder;
    }

    public static class Lang
    {
        /// <summary>Sets the thread's UI culture: id, or the current one for "".</summary>
        public static CultureInfo SetCultureInfo(string id)
        {
            CultureInfo culture = string.IsNullOrEmpty(id) ? CultureInfo.CurrentUICulture : new CultureInfo(id);
            Thread.CurrentThread.CurrentUICulture = culture;
            return culture;
        }
    }

    public static class JumpAPI
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SetCurrentProcessExplicitAppUserModelID(string appID);

        public static void CreateJumpList(string appID)
        {
            SetCurrentProcessExplicitAppUserModelID(appID);
            var list = new JumpList { ShowRecentCategory = true };
            JumpList.SetJumpList(Application.Current, list);
            list.Apply();
        }
    }

    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class VersionInfo
    {
        public VersionInfo(Assembly assembly)
        {
            Version version = assembly.GetName().Version;
            VersionStr = version.ToString(3);
            VersionNum = version.Major * 10 + version.Minor;
        }
        public string VersionStr { get; }
        /// <summary>Major * 10 + Minor: 1.8 gives 18.</summary>
        public int VersionNum { get; }
        public string Title { get; set; }
        public string VectorUrl { get; set; }
        public string Copyright { get; set; }
        public ImageSource IconImage { get; set; }
    }
}
