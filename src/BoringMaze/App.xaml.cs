/*
 * Starts the application. It sets DPI awareness, works out whether it runs as a packaged store app
 * and where its working folder is, and reads a language switch from the command line. It then
 * loads saved settings and copies them into the static maze size, cell size and colours before the
 * main window is created, and registers a jump list. On exit it releases what the colour-theme
 * hook set up, and AboutDlg fills the shared version info and shows the about dialog.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace BoringMaze
{
    public partial class App : Application
    {
        #region メンバー
        public static string WorkPath { get; private set; } = string.Empty;
        public static bool StoreApp { get; private set; } = false;
        public static ControlLibrary.VersionInfo VerInfo { get; private set; } = new ControlLibrary.VersionInfo(System.Reflection.Assembly.GetExecutingAssembly());
        private const string _strAppID = "MelvoLia.BoringMaze.v1";
        #endregion
        #region イベント時ハンドラ
        protected override void OnStartup(StartupEventArgs e)
        {
            // Called before base.OnStartup and before any window exists, so the awareness applies
            // to every window this process creates.
            ControlLibrary.Win32API.SetProcessDpiAwarenessContext(-4);
            base.OnStartup(e);

            // The folder that comes out of the store check feeds GetFilePath, so WorkPath depends
            // on how StoreApp was detected.
            StoreApp = ControlLibrary.Libs.GetStoreLocal(Environment.GetCommandLineArgs()[0], "YOUR_PACKAGE_FAMILY_NAME", out string appFolder);
            WorkPath = ControlLibrary.AssemblyData.GetFilePath(System.Reflection.Assembly.GetExecutingAssembly(), appFolder);

            #region 起動引数の取得
            // 言語設定
            string LangID= string.Empty;

            foreach (string work in e.Args)
            {
                // Dashes become slashes and case is folded, so -JA, /ja and -ja all match. If
                // several language switches are given, the last one wins; with none, LangID stays
                // empty when passed to SetCultureInfo.
                switch (work.Replace("-", "/").ToLower())
                {
                    case "/ja":
                        LangID = "ja-JP";
                        break;
                    case "/en":
                        LangID = "en-US";
                        break;
                }
            }
            BoringMaze.Properties.Resources.Culture = ControlLibrary.Lang.SetCultureInfo(LangID);
            ControlLibrary.ColorTheme.DllHook(false, true);
            BoringMaze.Properties.Settings.Default.LoadSetting();
            // These static values are set before MainWindow is built, so anything it creates from
            // MazeLibrary sees the saved size and colours instead of the class defaults (50 x 50
            // cells, size 6).
            MazeLibrary.Excavation.Dimension = new System.Drawing.Size(BoringMaze.Properties.Settings.Default.Width, BoringMaze.Properties.Settings.Default.Height);
            MazeLibrary.Cell.CellSize = BoringMaze.Properties.Settings.Default.CellSize;
            MazeLibrary.Cell.CellColor = BoringMaze.Properties.Settings.Default.CellColor;
            MazeLibrary.Cell.WallColor = BoringMaze.Properties.Settings.Default.WallColor;
            MazeLibrary.Cell.SolveColor = BoringMaze.Properties.Settings.Default.SolveColor;
            MazeLibrary.Cell.StepColor = BoringMaze.Properties.Settings.Default.StepColor;
            ControlLibrary.JumpAPI.CreateJumpList(_strAppID);
            #endregion

            var mw = new MainWindow();
            mw.Show();
        }
        protected override void OnExit(ExitEventArgs e)
        {
            // Pairs with the DllHook call made in OnStartup.
            ControlLibrary.ColorTheme.DllFree();
            base.OnExit(e);
        }
        #endregion
        #region メソッド
        public static void AboutDlg(IntPtr hwnd)
        {
            string Url = StoreApp ? "https://blog.example/article/BoringMaze.html" : "https://downloads.example/soft/winnt/game/maze.html";
            VerInfo.Title = BoringMaze.Properties.Resources.T_APPNAME + " Version " + VerInfo.VersionStr;
            VerInfo.VectorUrl = Url;
            VerInfo.Copyright = "Copyright 2020-2026.";
            VerInfo.IconImage = new BitmapImage(new Uri("pack://application:,,,/Resources/Maze.ico"));

            // resources ファイルは、コントロールライブラリなので取得できないためにつねにnullを送る
            ControlLibrary.AboutDialog Dlg = new ControlLibrary.AboutDialog(VerInfo);
            Dlg.Show3(hwnd, null);
        }
        #endregion 
    }
}
