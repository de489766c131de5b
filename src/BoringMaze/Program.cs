/*
 * Starts the maze game and holds window-state and about-dialog helpers. Main enables visual
 * styles, works out whether the program runs as a packaged store install to pick the working path,
 * hooks dark theme drawing, picks a UI language from command-line switches, and loads saved
 * settings into the static maze size and cell drawing values before running the main form. The
 * dark theme hook is released on application exit. LoadState and SaveState turn a form's window
 * state, location and size into three lines of text and back.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Reflection;

using ControlLibrary;
using MazeLibrary;

namespace BoringMaze
{
    static class Program
    {
        const string _strAppID = "MelvoLia.BoringMaze.v1";

        public static string WorkPath { get; private set; } = string.Empty;
        public static bool StoreApp { get; private set; } = false;

        public static VersionInfo VerInfo { get; private set; } = new VersionInfo(Assembly.GetExecutingAssembly());

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            //起動パスを取得
            string familyName;
            // The first argument is the executable path; the family name it yields feeds the work
            // path lookup on the next line, so this call must come first.
            StoreApp = ControlLibrary.Libs.GetStoreLocal(Environment.GetCommandLineArgs()[0],
                                                         "PACKAGE_FAMILY_NAME_PLACEHOLDER", out familyName);
            WorkPath = ControlLibrary.AssemblyData.GetFilePath(System.Reflection.Assembly.GetExecutingAssembly(), familyName);

            //ダーク化(DLL)
            ColorTheme.DllHook(false, true);

            string lang = string.Empty;
            foreach ( var arg in System.Environment.GetCommandLineArgs() )
            {
                // Switches may use a dash or slash in any case, so "-EN" becomes "/en". If both
                // appear, the later one wins; with neither, lang stays empty.
                string type = arg.Replace("-", "/").ToLower();

                if ( "/ja" == type ) { lang = "ja-JP"; }
                if ( "/en" == type ) { lang = "en-US"; }
            }
            Properties.Resources.Culture = Lang.SetCultureInfo(lang);

            //設定を読み込む
            Properties.Settings.Default.LoadSetting();
            int width  = Properties.Settings.Default.Width;
            int height = Properties.Settings.Default.Height;
            // These statics are all set before the form runs, so the first maze drawn already uses
            // the saved settings.
            Excavation.Dimension = new Size(width, height);
            Cell.CellSize  = Properties.Settings.Default.CellSize;
            Cell.CellColor = Properties.Settings.Default.CellColor;
            Cell.WallColor = Properties.Settings.Default.WallColor;
            Cell.SolveColor = Properties.Settings.Default.SolveColor;
            Cell.StepColor = Properties.Settings.Default.StepColor;

            //ジャンプ リスト
            JumpAPI.CreateJumpList(_strAppID);

            Application.Run(new frmMaze());
        }
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            //ダーク化(DLL)終了
            ColorTheme.DllFree();
        }


        //--------------------------------------------------
        // 画面状態の保存、復元
        //--------------------------------------------------
        public static void LoadState(Form form, string data, bool move = true)
        {
            // Expects the three lines SaveState writes: state name, location, size. With fewer
            // lines the form is left untouched.
            string[] lines = data.Split('\n');
            if ( lines.Length < 3 ) { return; }

            // Parse errors such as a non-numeric value or a missing comma are swallowed, keeping
            // any properties already set.
            try
            {
                int n = Array.FindIndex(Enum.GetNames(typeof(FormWindowState)), s => s == lines[0]);
                // Both 0 (Normal) and -1 (name not found) fall back to Normal.
                FormWindowState state = 0 < n ? (FormWindowState)n : FormWindowState.Normal;

                // For example "{X=10,Y=20}" becomes "10,20".
                string[] spl1 = Regex.Replace(lines[1], @"{X=|Y=|}", string.Empty).Split(',');
                Point loc = new Point() { X = int.Parse(spl1[0]), Y = int.Parse(spl1[1]) };

                // For example "{Width=800, Height=600}" becomes "800,600", with the space removed
                // too.
                string[] spl2 = Regex.Replace(lines[2], @"{Width=|Height=| |}", string.Empty).Split(',');
                Size size = new Size() { Width = int.Parse(spl2[0]), Height = int.Parse(spl2[1]) };

                // A zero dimension aborts before any form property is changed.
                if ( size.Width == 0 || size.Height == 0 ) { return; }

                form.WindowState = state;
                // A saved minimized state comes back as Normal so the window does not open hidden.
                if ( form.WindowState == FormWindowState.Minimized ) { form.WindowState = FormWindowState.Normal; }
                form.Size = size;

                if ( !move ) { return; }

                int left = loc.X, top = loc.Y;
                int right = loc.X + size.Width;
                int bottom = loc.Y + size.Height;
                // The bounds are passed by reference; on a false result the possibly adjusted left
                // and top are used, otherwise the saved location stays.
                if ( !Win32API.CheckScreen(ref left, ref top, ref right, ref bottom) ) { form.Location = new Point(left, top); }
                else { form.Location = loc; }
            }
            catch { }
        }
        public static string SaveState(Form form)
        {
            string data = string.Format("{0}\n", form.WindowState);

            // When maximized or minimized, RestoreBounds supplies the normal-state bounds, so a
            // later restore gets the normal window size.
            if ( form.WindowState == FormWindowState.Normal ) { data += string.Format("{0}\n{1}\n", form.Location, form.Size); }
            else { data += string.Format("{0}\n{1}\n", form.RestoreBounds.Location, form.RestoreBounds.Size); }

            return data;
        }


        public static void AboutDlg(nint hwnd)
        {
            // The link shown depends on whether the program runs as a store install.
            var vectorUrl = StoreApp ? "https://blog.example/article/BoringMaze.html"
                                     : "https://www.vector.co.jp/soft/winnt/game/se521553.html";

            VerInfo.Title      = Properties.Resources.T_APPNAME + " Version " + VerInfo.VersionStr;
            VerInfo.VectorUrl  = vectorUrl;
            VerInfo.Copyright  = "Copyright 2020-2025.";

            Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            // The dialog icon is read from the embedded resource stream.
            new AboutDialog(VerInfo).Show3(hwnd, asm.GetManifestResourceStream("BoringMaze.Resources.Maze.ico"));
        }

    }
}
