/*
 * Runs the main window of a maze program: it builds and solves a maze through the IMaze object,
 * animates the solved route cell by cell on a timer, lets the user walk the maze by keys or clicks
 * in step mode, and prints, saves and loads mazes. Spinners and color combos write into static
 * Cell and Excavation values that drawing and sizing read, and each requested size is checked
 * against the screen first. ChaseList holds the solver's route, filled once the background solve
 * reports completion, while TraceList holds the user's own path. A saved file holds a version
 * number, the maze data, a window state string and the trace, and loading reads them back in that
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32;

using MazeLibrary;
using ControlLibrary;

using Application = System.Windows.Forms.Application;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MenuItem = System.Windows.Controls.MenuItem;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using Point = System.Drawing.Point;
using PrintDialog = System.Windows.Forms.PrintDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using Size = System.Drawing.Size;

namespace BoringMaze
{
	#region MainWindow
	public partial class MainWindow : Window
	{
		private ColorTheme          _Theme          = new ColorTheme();
		private System.Windows.Threading.DispatcherTimer _timer1 = new System.Windows.Threading.DispatcherTimer();
		/// <summary>
		/// Scale of the primary screen, set on load; sizes are divided by it to turn device pixels
		/// into window units.
		/// </summary>
		private double              _systemDPI      = 0;
        /// <summary>
        /// Index into ChaseList of the route cell the animation draws next; the paint handler reads
        /// it and the timer advances it.
        /// </summary>
        private int                 _step           = 0;
		private bool                _stepMode       = false;
		private bool                _autoLoop       = false;
		/// <summary>
		/// Tick countdowns for auto loop mode: _waitLoop counts down to the next Generate, and
		/// _solvLoop then counts down to the next solve.
		/// </summary>
		private int                 _waitLoop       = 0;
		private int                 _solvLoop       = 0;
		private PrintDocument       _printDoc       = new PrintDocument();
		private IMaze               _maze           = new Excavation();
		/// <summary>
		/// Route cells from the solver, filled by _maze.GetChase; an empty list means no route has
		/// been fetched yet.
		/// </summary>
		private List<Cell>          ChaseList       = new List<Cell>();
		/// <summary>
		/// Cells the user has walked in step mode, in order and without repeats; the last entry is
		/// the current cell.
		/// </summary>
		private List<Cell>          TraceList       = new List<Cell>();
        private List<ColorData>     _colorList      = new List<ColorData>();
		/// <summary>
		/// Quick save file under the application work path, written by W and read by Q, and never
		/// added to the recent file list.
		/// </summary>
		private string              _tempFile       = string.Empty;
		/// <summary>
		/// In step mode, decides whether the walked path is drawn; T toggles it.
		/// </summary>
		private bool                _traceDisp      = true;

		/// <summary>
		/// A new interop helper is built on each read, so the handle is only valid once the
		/// window's source exists.
		/// </summary>
		private IntPtr Handle { get { return new WindowInteropHelper(this).Handle; } }

		/// <summary>
		/// The menu comes from the window resources, and its Items[3] and Items[4] positions are
		/// relied on elsewhere, with Items[4] holding the recent files.
		/// </summary>
		private ContextMenu SystemMenu { get { return Resources["systemMenu"] as ContextMenu; } }

        #region Constractor
        /// <summary>
        /// Wires the panel, print and timer events and hooks the recent file list into the title
        /// menu; maze setup waits for Loaded, when the window handle and DPI are known.
        /// </summary>
        public MainWindow()
		{
			InitializeComponent();

			//Window---------------------------------------------
			this.Loaded += new RoutedEventHandler(MainWindow_Loaded);

			//Form-----------------------------------------------
			pnlMaze.Paint += new PaintEventHandler(pnlMaze_Paint);
			pnlMaze.MDown += new MouseEventHandler(pnlMaze_MDown);
			_printDoc.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);

			// The quick save path is fixed here, so load and save by Q and W always use the same
			// file.
			_tempFile = Path.Combine(App.WorkPath, "BoringMaze.maze");

            //Event---------------------------------------------
            _timer1.Interval = new TimeSpan(600000);
            // The TimeSpan takes 100 ns ticks, so 600000 gives a 60 ms tick that drives both route
            // animation and auto loop countdowns.
            _timer1.Tick += new EventHandler(timer1_Tick);

            //Title menu----------------------------------------
            Properties.Settings.Default.MRUManage.ClickEvent += new RoutedEventHandler(MRUFile_Click);
            Properties.Settings.Default.MRUManage.SetMenu((SystemMenu.Items[4] as MenuItem).Items);
        }
		#endregion
		#region Override
		/// <summary>
		/// Runs once the window handle exists, so the Win32 style can be changed before the window
		/// is shown.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			uint wndStyle = (uint)Win32API.GetWindowLongPtr(Handle, (int)Win32API.GWL.GWL_STYLE);
			// Clearing this style bit removes the maximize box while keeping the other style
			// flags.
			wndStyle = wndStyle & ~0x00010000u;     //WS_MAXIMIZEBOX
			Win32API.SetWindowLongPtr(Handle, (int)Win32API.GWL.GWL_STYLE, wndStyle);

			// When no saved placement can be applied, the window is centred in the work area
			// instead.
			if (!Win32API.SetWindowPosition(Properties.Settings.Default.MainWindow, this, false, false))
			{
				var workArea = SystemParameters.WorkArea;
				this.Left = (int)((workArea.Width - this.ActualWidth) / 2);
				this.Top  = (int)((workArea.Height - this.ActualHeight) / 2);
			}
			base.OnSourceInitialized(e);
		}

		/// <summary>
		/// Saves window placement, maze size, cell size and the four colors into settings before
		/// the window closes, so the next start restores them.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			Properties.Settings.Default.MainWindow  = Win32API.GetWindowPosition(this);

			Properties.Settings.Default.CellSize    = Cell.CellSize;
			Properties.Settings.Default.Width       = Excavation.Dimension.Width;
			Properties.Settings.Default.Height      = Excavation.Dimension.Height;
            Properties.Settings.Default.CellColor   = Cell.CellColor;
            Properties.Settings.Default.WallColor   = Cell.WallColor;
            Properties.Settings.Default.SolveColor  = Cell.SolveColor;
            Properties.Settings.Default.StepColor   = Cell.StepColor;

            Properties.Settings.Default.SaveSetting();
			base.OnClosing(e);
		}
        #endregion
        #region MainWindow Event
        #region Window Event
        /// <summary>
        /// Sets up theme, DPI hook and scale, spinner values and color lists, builds the first
        /// maze, and then opens a file named on the command line if there is one.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
            _Theme.Setup(this, false, true, false);

            //  DPI
            HwndSource.FromHwnd(Handle).AddHook(new HwndSourceHook(WndProc));
            _systemDPI = Libs.GetPrimaryScreenScale().DpiScaleX;
            // Cell.dpiScale is the scale of the monitor the window is on, and may differ from
            // _systemDPI on a mixed DPI setup.
            Cell.dpiScale = DpiHelper.GetDpi(Handle).DpiScaleX;


            // If the saved size no longer fits the screen, it falls back to 40 by 20 cells of 6
            // pixels.
            if (!CheckForm(Excavation.Dimension, Cell.CellSize))
			{
				Excavation.Dimension = new Size(40, 20);
				Cell.CellSize = 6;
			}

			tsnrcCellSize.MyValue = Cell.CellSize;
			tsnrcWidth.MyValue    = Excavation.Dimension.Width;
			tsnrcHeight.MyValue   = Excavation.Dimension.Height;

            // Reflection over the Colors properties fills the combo list with every named color in
            // property order; each getter is static, hence the null target.
            foreach(PropertyInfo pi in typeof(Colors).GetProperties())
            {
                Color col = (Color)pi.GetValue(null, null);
                _colorList.Add(new ColorData(col, pi.Name));
            }
            setColor(tssccmbCellColor,  Cell.CellColor);
            setColor(tssccmbWallColor,  Cell.WallColor);
            setColor(tssccmbSolveColor, Cell.SolveColor);
            setColor(tssccmbStepColor,  Cell.StepColor);

			// The wait cursor covers the first, synchronous Generate only.
			Application.UseWaitCursor = true;
			this.Cursor = Cursors.Wait;
			_maze.Generate();
			// The completion handler is added after the first Generate; solves that run later
			// report through it.
			_maze.MazeSolveComplete += new EventHandler(MazeComplete);

			Application.UseWaitCursor = false;
			this.Cursor = null;
			// Handlers are attached only after the spinners and combos have their initial values,
			// so setting those values does not fire color or size changes.
			SetEvent();

            //Event---------------------------------------------
            string[] args     = Environment.GetCommandLineArgs();
            string   filePath = string.Empty;
            bool     docNext  = false;
            // The first existing argument with a .maze extension, in any case, is taken and ends
            // the scan; an argument after /doc or -doc, in any case, is taken too and may be
            // replaced by a later match.
            foreach (string arg in args)
            {
                if (File.Exists(arg) && ".maze" == Path.GetExtension(arg).ToLower())
                {
                    filePath = arg;
                    break;
                }
                var chk = arg.Replace("-", "/").ToLower();
                if ("/doc" == chk)
                {
                    docNext = true;
                    continue;
                }
                if (docNext)
                {
                    filePath = arg;
                    docNext  = false;
                }
            }
            AllowDrop = true;
            this.DragOver += new DragEventHandler(MainWindow_DragOver);
            this.Drop += new DragEventHandler(MainWindow_Drop);

            // With no usable file, the panel and toolbars are sized only once the content has
            // rendered, so their laid out sizes are in place when they are read.
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                FileLoad(filePath);
            }
            else
            {
                SetTitle();
                ContentRendered += (s, n) =>
                {
                    SetFormSize();
                };
            }
        }
        /// <summary>
        /// Selects the combo entry whose color equals col; a color with no named match is appended
        /// as an unnamed entry and selected.
        /// </summary>
        private void setColor(ComboBox cmb, System.Drawing.Color col)
        {
            cmb.ItemsSource = _colorList;
            Color cr = Color.FromArgb(col.A, col.R, col.G, col.B);
            cmb.SelectedItem = _colorList.Find(s => s.Code == cr);
            if (!(cmb.SelectedItem == null)) { return; }

            _colorList.Add(new ColorData(cr));
            // A List gives no change notice, so ItemsSource is cleared and set again for the combo
            // to show the added entry.
            cmb.ItemsSource     = null;
            cmb.ItemsSource     = _colorList;
            // FindLast picks the entry just appended, which is the last one with this color.
            cmb.SelectedItem    = _colorList.FindLast(s => s.Code == cr);
        }

        /// <summary>
        /// Only the first dropped file is used; a file without the .maze extension brings an error
        /// box and nothing is loaded.
        /// </summary>
        void MainWindow_Drop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            if (0 < files.Length)
            {
                string file = files[0];
                if (".maze" == Path.GetExtension(file).ToLower())
                {
                    FileLoad(file);
                    return;
                }
                MsgBox.Show(this, Properties.Resources.E_NOTMAZE, Properties.Resources.E_LOAD, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Accepts any file drop here; the extension is only checked when the files are dropped.
        /// </summary>
        void MainWindow_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }
        #endregion

        #region Control Event
        /// <summary>
        /// Attaches the combo and spinner handlers; it is paired with DelEvent so code can set
        /// control values without running those handlers.
        /// </summary>
        private void SetEvent()
		{
			tssccmbCellColor.SelectionChanged  += new SelectionChangedEventHandler(CellColor_SelectionChanged);
			tssccmbWallColor.SelectionChanged  += new SelectionChangedEventHandler(WallColor_SelectionChanged);
            tssccmbSolveColor.SelectionChanged += new SelectionChangedEventHandler(SolveColor_SelectionChanged);
            tssccmbStepColor.SelectionChanged += new SelectionChangedEventHandler(StepColor_SelectionChanged);
            tsnrcCellSize.MyValueChanged       += new SpinnerControl.MyValueChangedEventHndler(CellSize_MyValueChanged);
			tsnrcWidth.MyValueChanged          += new SpinnerControl.MyValueChangedEventHndler(Dimension_MyValueChanged);
			tsnrcHeight.MyValueChanged         += new SpinnerControl.MyValueChangedEventHndler(Dimension_MyValueChanged);
		}
		/// <summary>
		/// Creating new delegates works for removal because delegates from the same method and
		/// target compare equal.
		/// </summary>
		private void DelEvent()
		{
			tssccmbCellColor.SelectionChanged  -= new SelectionChangedEventHandler(CellColor_SelectionChanged);
			tssccmbWallColor.SelectionChanged  -= new SelectionChangedEventHandler(WallColor_SelectionChanged);
            tssccmbSolveColor.SelectionChanged -= new SelectionChangedEventHandler(SolveColor_SelectionChanged);
            tssccmbStepColor.SelectionChanged -= new SelectionChangedEventHandler(StepColor_SelectionChanged);
            tsnrcCellSize.MyValueChanged       -= new SpinnerControl.MyValueChangedEventHndler(CellSize_MyValueChanged);
			tsnrcWidth.MyValueChanged          -= new SpinnerControl.MyValueChangedEventHndler(Dimension_MyValueChanged);
			tsnrcHeight.MyValueChanged         -= new SpinnerControl.MyValueChangedEventHndler(Dimension_MyValueChanged);
		}
		#endregion

		#region Subroutine
		/// <summary>
		/// Shows the plain maze title when no route is loaded, otherwise the route title with step
		/// and route length; auto loop adds a suffix, and step mode replaces it all with the walked
		/// count, so 12 walked cells give "Step 12".
		/// </summary>
		private void SetTitle()
		{
            string ttl = ChaseList.Count == 0 
                ? Properties.Resources.T_MAZE 
                : string.Format(Properties.Resources.T_ROUTE, _step.ToString("#,0"), ChaseList.Count.ToString("#,0"));
            if (_autoLoop)      { ttl += " (Auto Loop)"; }
            if (_stepMode)      { ttl = string.Format("Step {0:#,0}", TraceList.Count); }

            this.Title = ttl;
        }
		/// <summary>
		/// Returns false, after a warning box, when a window for this maze and cell size would be
		/// wider or taller than the screen the window is on.
		/// </summary>
		private bool CheckForm(Size size, int cellSize)
		{
			//-----------------------------------------------
			System.Windows.Size frm = GetFormSize(size, cellSize);
			//-----------------------------------------------
			Rect pos = Libs.GetScreen(Handle);

			if (pos.Width < frm.Width || pos.Height < frm.Height)
			{
				MsgBox.Show(this, Properties.Resources.E_SIZEOVER, Properties.Resources.T_MAZESIZE, MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Computes the window size in device pixels needed for a maze of size cells at cell pixels
		/// each, including borders, padding and both toolbars.
		/// </summary>
		private System.Windows.Size GetFormSize(Size size, int cell)
		{
			//DPIにより1pix程度ずれるので、
			double dX = (size.Width  * (cell * Cell.dpiScale)) - (size.Width  * (int)(cell * Cell.dpiScale));
			double dY = (size.Height * (cell * Cell.dpiScale)) - (size.Height * (int)(cell * Cell.dpiScale));
			//--------------------------------
			Libs.BorderSize(out int width, out int title, 2);
			//--------------------------------
			double h = width  + size.Width  * cell + Cell.PaddingX * 2;
			double v = title + size.Height * cell + Cell.PaddingY * 2 + topBar.ActualHeight + btmBar.ActualHeight;
			//--------------------------------
			double iw = (h * Cell.dpiScale) - dX;
			double ih = (v * Cell.dpiScale) - dY;
			//--------------------------------
			return new System.Windows.Size(iw, ih);
		}
		/// <summary>
		/// Puts the leftover toolbar width, after 8 units, three buttons and three spinner widths,
		/// half into the cell size spinner's right margin; no change is made when nothing is left.
		/// </summary>
		private void ButtonMargin()
		{
			// The ratio turns the window width into units of the monitor's scale relative to the
			// system scale, so at equal scales it is 1.
			double checkDpi = Cell.dpiScale / _systemDPI;
			double margin   = (Width / checkDpi - (8 + 
							tsbtnGenerate.Width + 
							tsbtnSolve.Width + 
							tsbtnPrint.Width + 
							tsnrcCellSize.Width *3)) / 2;

			if (0 < margin)
			{
				tsnrcCellSize.Margin = new Thickness(0, 0, margin, 0);
			}
		}

		/// <summary>
		/// Shows each toolbar's overflow button only while it is enabled, so an empty overflow
		/// leaves no visible button.
		/// </summary>
		private void ToolBarButton()
		{
			ToggleButton toggle = Libs.FindChild<ToggleButton>(topBar, "OverflowButton");
			toggle.Visibility   = toggle.IsEnabled ? Visibility.Visible : Visibility.Hidden;

			toggle              = Libs.FindChild<ToggleButton>(btmBar, "OverflowButton");
			toggle.Visibility   = toggle.IsEnabled ? Visibility.Visible : Visibility.Hidden;
		}

		private void SetFormSize()
		{
			pnlMaze.UpdatePanelSize();
			ButtonMargin();
			ToolBarButton();
		}
		/// <summary>
		/// Sets the window size to fit the current maze and cell size; sizes from GetFormSize are
		/// divided by the system scale, and 8 is added to the width only at a scale of exactly 1.
		/// </summary>
		private void Autosizing()
		{
			System.Windows.Size size = GetFormSize(Excavation.Dimension, Cell.CellSize);
			Width     = size.Width  / _systemDPI + (1 ==  Cell.dpiScale ? 8 : 0);
			Height    = size.Height / _systemDPI;
			ButtonMargin();
			ToolBarButton();
		}
		#endregion
		#endregion
		#region Form Event
		/// <summary>
		/// Always draws the maze; step mode then adds the walked path if shown and the current
		/// cell, while animation mode draws only the route cell at _step.
		/// </summary>
		private void pnlMaze_Paint(object sender, PaintEventArgs e)
		{
			_maze.Draw(e.Graphics);
			if (_stepMode)
			{
                if (_traceDisp)
                {
                    _maze.Trace(TraceList, e.Graphics);
                }
				_maze.CellDraw(_maze.CurrentCell, e.Graphics);
				SetTitle();
			}
			else
			{
                //Timerを使って自動スキップ
                if (0 < ChaseList.Count && _step < ChaseList.Count)
                {
                    _maze.CellDraw(ChaseList[_step], e.Graphics);
                
                }
            }
		}

		/// <summary>
		/// Works only in step mode: a click the maze accepts as a move adds the new cell to the
		/// trace, and otherwise a click on a route cell jumps there.
		/// </summary>
		private void pnlMaze_MDown(object sender, MouseEventArgs e)
		{
			if (!_stepMode)  { return; }

			if (_maze.Move(e.X, e.Y, TraceList))
			{
				// Checked first so the trace has no repeated cells when the user walks back over a
				// cell.
				if (TraceList.Find(n => n == _maze.CurrentCell) == null)
				{
					TraceList.Add(_maze.CurrentCell);
				}
				pnlMaze.Invalidate(true);
			}
			else if (0 < ChaseList.Count)
			{
				Cell cur = _maze.GetCell(e.X, e.Y);
				// Clicking the route cell at index 4 replaces the trace with route cells 0 to 4,
				// five cells, and makes that cell current.
				int pos = ChaseList.FindIndex(n => n == cur);
				if (0 <= pos)
				{
					TraceList.Clear();
					for (int i=0; i <= pos; i++)
					{
						TraceList.Add(ChaseList[i]);
					}
					_maze.CurrentCell = ChaseList[pos];

					pnlMaze.Invalidate(true);
				}
			}
		}

        /// <summary>
        /// Maze Solve Complete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MazeComplete(object sender, EventArgs e)
		{
			// This is called when the solve finishes on the worker thread started by mazeSolve. The
			// route is filled on the UI thread, where the timer and the paint handler read it.
			Dispatcher.Invoke(() => _maze.GetChase(ChaseList));
		}

		/// <summary>
		/// Turns off auto loop and route display before building a new maze; the keyboard handler
		/// and load errors call it with a null event argument.
		/// </summary>
		private void Generate_Click(object sender, RoutedEventArgs e)
		{
			_autoLoop = false;
			Cell.RouteDisp = true;
			Generate();
			pnlMaze.Focus();
		}

		/// <summary>
		/// value is set before the range check, so the caller always gets the number even when
		/// false is returned for a value below the minimum or above the maximum.
		/// </summary>
		private bool ValueCheck(SpinnerControl spc, out int value)
		{
			value = Convert.ToInt32(spc.MyValue);
			if (spc.MyValue < spc.MyMinValue) { return false; }
			if (spc.MyMaxValue < spc.MyValue) { return false; }
			return true;
		}

		/// <summary>
		/// All three checks run before the result is combined, so every out value is set even when
		/// an earlier check fails.
		/// </summary>
		private bool GetValue(out Size size, out int cell)
		{
			bool wOK = ValueCheck(tsnrcWidth,    out int width);
			bool hOK = ValueCheck(tsnrcHeight,   out int height);
			bool cOK = ValueCheck(tsnrcCellSize, out cell);
			size = new Size(width, height);

			return wOK && hOK && cOK;
		}

		/// <summary>
		/// Builds a new maze from the spinner values if they are in range and fit the screen,
		/// clearing the route, trace and step state first.
		/// </summary>
		private void Generate()
		{
			//Window
			if (!GetValue(out Size size, out int cell))
			{
				return;
			}
			if (!CheckForm(size, cell))  { return; }

			//Form
			_step       = 0;
			_stepMode   = false;

			ChaseList.Clear();
			TraceList.Clear();

            SetTitle();

            // These static values are shared with drawing and with settings saved on close.
            Excavation.Dimension = size;
			Cell.CellSize        = cell;
			_maze.Initialize(Excavation.Dimension);
			_maze.Generate();
			SetFormSize();
			pnlMaze.Refresh();
		}

		/// <summary>
		/// Starts the timer so a route animates, and a solved maze with a route just replays it
		/// from the start; otherwise the maze is marked unsolved and solved again.
		/// </summary>
		private void Solve_Click(object sender, RoutedEventArgs e)
		{
			if (!_timer1.IsEnabled)
			{
				_timer1.Start();
			}
			if (_maze.Complete)
			{
				_step       = 0;
				_stepMode   = false;
				if (ChaseList.Count == 0)
				{
					_maze.GetChase(ChaseList);
				}
				// With a route in hand the timer replay is enough, so no new solve starts.
				if (0 < ChaseList.Count) { return; }
				_maze.Complete = false;
			}
            mazeSolve();
            pnlMaze.Focus();
		}

        /// <summary>
        /// Resets the maze and runs Solve on a new thread; the route is fetched later in
        /// MazeComplete, so ChaseList stays as it is until then.
        /// </summary>
        private void mazeSolve()
        {
            //Reset
            _step       = 0;
            _stepMode   = false;
            _maze.Reset();
            Thread thd = new Thread(_maze.Solve);
            thd.Start();

        }


        /// <summary>
        /// Prints the maze through the shared print document after the print dialog returns OK.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
		{
			PrintDialog dlg = new PrintDialog();
			dlg.Document = _printDoc;
			if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
			{
				_printDoc.Print();
			}
			pnlMaze.Focus();
		}

		/// <summary>
		/// Each color handler turns the WPF color of the selected entry into a drawing color,
		/// stores it in its static Cell color and repaints; a selection that is not a ColorData is
		/// ignored.
		/// </summary>
		private void CellColor_SelectionChanged(Object sender, SelectionChangedEventArgs e)
		{
			if (!((tssccmbCellColor.SelectedValue is ColorData data))) { return; }

			Cell.CellColor = System.Drawing.Color.FromArgb(data.Code.A, data.Code.R, data.Code.G, data.Code.B); ;
			pnlMaze.Invalidate(true);
			pnlMaze.Focus();
		}

		private void WallColor_SelectionChanged(Object sender, SelectionChangedEventArgs e)
		{
			if (!((tssccmbWallColor.SelectedValue is ColorData data))) { return; }

			Cell.WallColor = System.Drawing.Color.FromArgb(data.Code.A, data.Code.R, data.Code.G, data.Code.B); ;
			pnlMaze.Invalidate(true);
			pnlMaze.Focus();
		}

		private void SolveColor_SelectionChanged(Object sender, SelectionChangedEventArgs e)
		{
			if (!((tssccmbSolveColor.SelectedValue is ColorData data))) { return; }

			Cell.SolveColor = System.Drawing.Color.FromArgb(data.Code.A, data.Code.R, data.Code.G, data.Code.B); ;
            pnlMaze.Invalidate(true);
            pnlMaze.Focus();
        }

		private void StepColor_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (!((tssccmbStepColor.SelectedValue is ColorData data))) { return; }

            Cell.StepColor = System.Drawing.Color.FromArgb(data.Code.A, data.Code.R, data.Code.G, data.Code.B); ;
            pnlMaze.Invalidate(true);
            pnlMaze.Focus();
        }

        /// <summary>
        /// Applies a new cell size when it fits; if it does not fit, the spinner maximum is set to
        /// the current cell size, and if the width or height spinners differ from the current maze,
        /// the user is asked whether to build a new maze.
        /// </summary>
        private void CellSize_MyValueChanged(object sender, MyValuechangedEventArgs e)
		{
			if (!GetValue(out Size size, out int cell)) { return; }

			if (!CheckForm(size, cell))
			{
				tsnrcCellSize.MyMaxValue = Cell.CellSize;
				return;
			}
            if (size != Excavation.Dimension)
            { 
                MessageBoxResult result = MsgBox.Show(this,
                    Properties.Resources.W_MAZESIZE, Properties.Resources.T_MAZESIZE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (MessageBoxResult.Yes == result)
                {
                    Generate_Click(this, null);
                }
                return;
			}
			Cell.CellSize            = cell;
			// Once a size fits, the spinner maximum goes back to 128.
			tsnrcCellSize.MyMaxValue = 128;

			SetFormSize();
			pnlMaze.Focus();
		}

		/// <summary>
		/// Only limits the width and height spinners: when the new size does not fit, each maximum
		/// is set to the current maze size, and otherwise to 128; the maze is not rebuilt here.
		/// </summary>
		private void Dimension_MyValueChanged(object sender, MyValuechangedEventArgs e)
		{
			if (!GetValue(out Size size, out int cell)) { return; }

			if (!CheckForm(size, cell))
			{
				tsnrcWidth.MyMaxValue  = Excavation.Dimension.Width;
				tsnrcHeight.MyMaxValue = Excavation.Dimension.Height;
			}
			else
			{
				tsnrcWidth.MyMaxValue  = 128;
				tsnrcHeight.MyMaxValue = 128;
			}
		}
		/// <summary>
		/// On each 60 ms tick, auto loop countdowns run first and return, then the route animation
		/// advances one cell; once the route is finished a further tick sets _step to 0, so the
		/// replay starts again while the timer runs.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
            //自動クリア
            if (_autoLoop)
            {
                if (0 < _waitLoop)
                {
                    _waitLoop--;
                    if (_waitLoop == 0)
                    {
                        Generate();
                        // After the new maze, 40 ticks, about 2.4 seconds, pass before the next
                        // solve starts.
                        _solvLoop = 40;
                    }
                    return;
                }
                if (0 < _solvLoop)
                {
                    _solvLoop--;
                    if (_solvLoop == 0)
                    {
                        mazeSolve();
                    }
                    return;
                }
            }

            //Timerを使った自動表示
            if (0 < ChaseList.Count && _step < ChaseList.Count)
			{
				pnlMaze.Invalidate(true);
				// The paint handler reads _step, so the cell it draws depends on this increment.
				_step++;
				SetTitle();

                //自動クリア中
                if (_autoLoop)
                {
                    if ((_step % 100) == 0)
                    {
                        // In auto loop the route display flips every 100 steps, so a 250 cell
                        // route flips at steps 100 and 200.
                        Cell.RouteDisp = !Cell.RouteDisp;
                    }
                    if (_step == ChaseList.Count)
                    {
                        // After the last route cell, 20 ticks, about 1.2 seconds, pass before the
                        // next maze is built.
                        _waitLoop = 20;
                    }
                }
                return;
            }
			_step = 0;
		}

		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Screen cell size, padding and scale are kept so they can be put back after the page
			// is drawn.
			int cell   = Cell.CellSize;
			int paddx  = Cell.PaddingX;
			int paddy  = Cell.PaddingY;
			double dpi = Cell.dpiScale;
			int wmax = Excavation.Dimension.Width;
			int hmax = Excavation.Dimension.Height;

			// The cell size for printing is the largest at which the maze fits the margin bounds
			// both by width and by height, using integer division, so 800 / 40 gives 20.
			Cell.CellSize = Math.Min(e.MarginBounds.Width / wmax, e.MarginBounds.Height / hmax);
			// Padding set to the margin corner makes the maze start at the top left of the
			// printable area.
			Cell.PaddingX = e.MarginBounds.Left;
			Cell.PaddingY = e.MarginBounds.Top;
			Cell.dpiScale = 1.0;
			_maze.Draw(e.Graphics);

			// The print values are put back so that the next screen paint uses the screen cell
			// size, padding and scale.
			Cell.CellSize = cell;
			Cell.PaddingX = paddx;
			Cell.PaddingY = paddy;
			Cell.dpiScale = dpi;
		}

		/// <summary>
		/// Enters step mode, stopping the timer and auto loop, and starts from the first cell or
		/// resumes at the last walked cell.
		/// </summary>
		private void StepStart()
		{
			_autoLoop = false;
			if (_timer1.IsEnabled) { _timer1.Stop(); }
			_stepMode = true;

            SetTitle();
            if (TraceList.Count == 0)
			{
				_maze.CurrentCell = _maze.Cells[0][0];
				TraceList.Add(_maze.CurrentCell);
			}
			else
			{
				_maze.CurrentCell = TraceList.Last();
			}
			// Without a route, a solve starts in the background with the route hidden, so route
			// clicks can work later without showing the answer.
			if (ChaseList.Count == 0)
			{
				Cell.RouteDisp = false;
				_maze.Reset();
				Thread thd = new Thread(_maze.Solve);
				thd.Start();
			}
		}
		#endregion
        #region Main Menu

        /// <summary>
        /// Popup placement callback that always puts the popup at the target's top left corner, on
        /// the vertical axis.
        /// </summary>
        public CustomPopupPlacement[] placePopup(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            CustomPopupPlacement loc = new CustomPopupPlacement(new System.Windows.Point(0, 0), PopupPrimaryAxis.Vertical);

            CustomPopupPlacement []placement = new CustomPopupPlacement[] { loc };

            return placement;
        }

		private void Move_Click(object sender, RoutedEventArgs e)
		{
			// Sends the system command message with SC_MOVE, SC_SIZE or SC_MINIMIZE, so the system
			// moves, sizes or minimizes the window as its own menu would.
			Win32API.SendMessage(Handle, 0x0112, (IntPtr)Win32API.SC_MOVE, IntPtr.Zero);
		}
		private void Size_Click(object sender, RoutedEventArgs e)
		{
			Win32API.SendMessage(Handle, 0x0112, (IntPtr)Win32API.SC_SIZE, IntPtr.Zero);
		}
		private void Minimum_Click(object sender, RoutedEventArgs e)
		{
			Win32API.SendMessage(Handle, 0x0112, (IntPtr)Win32API.SC_MINIMIZE, IntPtr.Zero);
		}
		private void Open_Click(object sender, RoutedEventArgs e)
		{
			FileLoad();
		}
		private void MRUFile_Click(object sender, RoutedEventArgs e)
		{
			// The recent file list sends the file path as the sender; any other sender is ignored.
			var f = sender as string;
			if (f == null) { return; }
			FileLoad(f);
		}
		private void Save_Click(object sender, RoutedEventArgs e)
		{
			FileSave();
		}
		private void Version_Click(object sender, RoutedEventArgs e)
		{
            App.AboutDlg(Handle);
		}
		private void Close_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Opens the title menu at the window, rebuilding the recent files submenu each time and
		/// enabling it only when it has entries.
		/// </summary>
		private void ShowContextMenu()
		{
			if (SystemMenu == null) { return; }
			SystemMenu.PlacementTarget = this;
			MenuItem menu = SystemMenu.Items[3] as MenuItem;
			menu.IsEnabled = true;

			menu = SystemMenu.Items[4] as MenuItem;             //MRU
			menu.IsEnabled = 0 < Properties.Settings.Default.MRUManage.Count;
			menu.Items.Clear();
			Properties.Settings.Default.MRUManage.Update(menu.Items);

			SystemMenu.IsOpen = true;
		}
		#endregion
		#region CommandBinder
        /// <summary>
        /// Alt+Space opens the custom title menu in place of the system one; other handled keys
        /// stop here, and the rest go to the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Space)
            {
                ShowContextMenu();
                e.Handled = true;
                return;
            }
            if (KeyCommand(e))
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Returns true for every key it acts on, including Q with no quick save file, so the
        /// caller marks the key handled; keys not listed return false.
        /// </summary>
        private bool KeyCommand(KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Prior:                 //Cell Up
					// Page Up and Page Down change the spinner value within its limits, which
					// raises the cell size change handler.
					if (tsnrcCellSize.MyValue < tsnrcCellSize.MyMaxValue)
					{
						tsnrcCellSize.MyValue += 1;
					}
					break;
				case Key.Next:                  //Cell Down
					if (tsnrcCellSize.MyMinValue < tsnrcCellSize.MyValue)
					{
						tsnrcCellSize.MyValue -= 1;
					}
					break;
				case Key.Return:				//New
					Generate_Click(this, null);
					break;
				case Key.F5:					//Solve
					Solve_Click(this, null);
					break;
				case Key.Q:					    //LoadTemp
					if (!File.Exists(_tempFile))
					{
						MsgBox.Show(this, Properties.Resources.E_NOTFOUND, Properties.Resources.T_MAZESIZE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return true;
					}
					FileLoad(_tempFile);
					break;
				case Key.W:						//SaveTemp
					FileSave(_tempFile);
					break;
				case Key.P:						//Print
					Print_Click(this, null);
					break;
				case Key.L:						//AutoLoop
					// L toggles auto loop only outside step mode; when on, the timer starts and
					// the next maze comes after two ticks.
					if (!_stepMode) { _autoLoop = !_autoLoop; }
					if (_autoLoop)
					{
						if (!_timer1.IsEnabled) { _timer1.Start(); }
						_waitLoop = 2;
					}
					SetTitle();
					break;
				case Key.R:						//RouteDisp / SolveStart
					// R on a solved maze toggles route display; on an unsolved one it starts a
					// solve, stops the animation timer and turns route display on.
					if (_maze.Complete)
					{
						Cell.RouteDisp = !Cell.RouteDisp;
					}
					else
					{
						mazeSolve();
                        if (_timer1.IsEnabled) { _timer1.Stop(); }
                        Cell.RouteDisp = true;
					}
					pnlMaze.Invalidate(true);
					break;
				case Key.T:						//TraceDisp
					if (_stepMode)
					{
						// Shift+T clears the walked path back to the first cell; plain T shows or
						// hides it.
						if (Keyboard.Modifiers == ModifierKeys.Shift) {
							TraceList.Clear();
							_maze.CurrentCell = _maze.Cells[0][0];
							TraceList.Add(_maze.CurrentCell);
						}
                        else
						{
							_traceDisp = !_traceDisp;
						}
						pnlMaze.Invalidate(true);
					}
					break;
				case Key.Space:
					// Space pauses the animation, or resumes it and leaves step mode when a route
					// exists.
					if (_timer1.IsEnabled)
					{
						_timer1.Stop();
					}
					else if (0 < ChaseList.Count)
					{
						_timer1.Start();
						_stepMode = false;
					}
					break;
				case Key.X:						//StepStart
					StepStart();
					pnlMaze.Invalidate(true);
					break;
                case Key.Left:						//Stepped
                case Key.Up:						//Stepped
                case Key.Right:						//Stepped
                case Key.Down:					//Stepped
					if (_stepMode)
					{
						// The WPF arrow key is mapped to the matching Windows Forms key value, the
						// type _maze.Move takes.
						Keys keys = (Key.Left == e.Key ? Keys.Left : Key.Right == e.Key ? Keys.Right : Key.Up == e.Key ? Keys.Up : Keys.Down);
						if (_maze.Move(keys))
						{
							if (TraceList.Find(n => n == _maze.CurrentCell) == null)
							{
								TraceList.Add(_maze.CurrentCell);
							}
                            pnlMaze.Invalidate(true);
                        }
					}
					break;
				case Key.Back:
					if (_stepMode)
					{
						// The first cell is never removed, so with one cell left Backspace does
						// nothing.
						int count = TraceList.Count - 1;
						if (0 < count)
						{
							TraceList.RemoveAt(count);
							_maze.CurrentCell = TraceList.Last();
							pnlMaze.Invalidate(true);
						}
					}
					break;
				case Key.F:						//Autosizing
					Autosizing();
					break;
				default:
					return false;
			}
			return true;
		}
        #endregion

        #region WndProc
        /// <summary>
        /// Hook on the window's messages: it lets the helper handle title menu messages, applies
        /// DPI changes, follows theme changes and redoes toolbar layout after a move or resize
        /// ends.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            Win32API.SystemMenu(ShowContextMenu, msg, wParam, ref handled);
            if ((uint)DpiHelper.DpiChanged == msg)
            {
                // The high word of wParam is the new DPI, and dividing by 96 gives the scale, so
                // 144 gives 1.5.
                int hdpi = Win32API.HIWORD(wParam.ToInt32());
                Cell.dpiScale = (ushort)hdpi / 96.0;
                pnlMaze.UpdatePanelSize();
                pnlMaze.Refresh();
                handled = true;
                return IntPtr.Zero;
            }
            if (_Theme.CheckTheme(this, msg, lParam))
            {
                var color = this.FindResource("BackBrush") as SolidColorBrush;
                // The panel takes the theme background color from the BackBrush resource, with
                // alpha dropped.
                pnlMaze.BackColor = System.Drawing.Color.FromArgb(color.Color.R, color.Color.G, color.Color.B);
                handled = true;
            }
            if (0x0232 == msg)      //WM_EXITSIZEMOVE
            {
                ButtonMargin();
                ToolBarButton();
            }
            return IntPtr.Zero;
        }
        #endregion

        /// <summary>
        /// Loads a .maze file, asking for one when the path is empty or missing; holding Shift
        /// keeps the window where it is while the saved size is still applied. Any failure shows
        /// the message and builds a new maze.
        /// </summary>
        private void FileLoad(string file = "")
		{
			bool dispLoad   = !(Keyboard.Modifiers == ModifierKeys.Shift);
			BinaryReader br = null;

			try
			{
				if (string.IsNullOrEmpty(file) || !File.Exists(file))
				{
					string infer = Properties.Settings.Default.docPath;
					if (!Directory.Exists(infer))
					{
						infer = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}
					OpenFileDialog dlg = new OpenFileDialog
					{
						InitialDirectory = infer,
                        Title            = Properties.Resources.T_LOAD,
						Filter           = Properties.Resources.T_FILE
					};
					//ダイアログがOKならば
					if (false == dlg.ShowDialog(this) ) { return; }

					file = dlg.FileName;
				}
				// The file is opened before any state is cleared, so a missing or locked file
				// leaves the current maze as it was.
				br = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read));
				//----------------------
				if (_timer1.IsEnabled) { _timer1.Stop(); }
				_step       = 0;
				_autoLoop   = false;
				_stepMode   = false;

				ChaseList.Clear();
				TraceList.Clear();
                SetTitle();

				//---------------------- Version ----
				br.ReadInt16();

				//---------------------- Maze ----
				_maze.Load(br);

				//---------------------- MainForm, Setteing ----
				LoadState(br.ReadString(), dispLoad);

				//---------------------- Trace ----
				int tCount = br.ReadInt16();
				// Each trace cell is two bytes, X then Y, used as indexes into the cell grid.
				if (0 < tCount)
				{
					int X, Y;
					for (int i = 0; i < tCount; i++)
					{
						X = br.ReadByte();
						Y = br.ReadByte();
						TraceList.Add(_maze.Cells[X][Y]);
					}
				}

				//---------------------- Window ----
				if (!CheckForm(Excavation.Dimension, Cell.CellSize))
				{
					tsnrcWidth.MyValue    = 40;
					tsnrcHeight.MyValue   = 20;
					tsnrcCellSize.MyValue = 6;
					Generate_Click(this, null);
					return;
				}
				// Handlers are detached while the controls take the loaded values, so the size
				// handlers do not ask to rebuild or change limits.
				DelEvent();
                setColor(tssccmbCellColor,  Cell.CellColor);
                setColor(tssccmbWallColor,  Cell.WallColor);
                setColor(tssccmbSolveColor, Cell.SolveColor);
                setColor(tssccmbStepColor,  Cell.StepColor);
                //-------------------------------------------------
                tsnrcWidth.MyValue    = Excavation.Dimension.Width;
				tsnrcHeight.MyValue   = Excavation.Dimension.Height;
				tsnrcCellSize.MyValue = Cell.CellSize;
				SetEvent();

				SetFormSize();
				pnlMaze.Refresh();

				// The quick save file is kept out of the recent file list.
				if (_tempFile != file)
				{
					Properties.Settings.Default.MRUManage.Update(file);
				}
				MsgBox.PopupTip(this, Properties.Resources.T_FileLoad);
			}
			catch (Exception ex)
			{
				MsgBox.Show(this, ex.Message, Properties.Resources.E_LOAD, MessageBoxButton.OK, MessageBoxImage.Error);
				Generate_Click(this, null);
			}
			finally { if (br != null) { br.Close(); } }
		}
		/// <summary>
		/// Writes the maze to file, asking for a path when none is given; FileMode.Create replaces
		/// an existing file, and any error, such as a value too big for Int16 or byte, shows a
		/// message and leaves the current maze unchanged.
		/// </summary>
		private void FileSave(string file = "")
		{
			BinaryWriter bw = null;
			try
			{
				if (string.IsNullOrEmpty(file))
				{
					string infer = Properties.Settings.Default.docPath;
					if (!Directory.Exists(infer))
					{
						infer = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}
					SaveFileDialog dlg = new SaveFileDialog()
                    {
                        InitialDirectory    = infer,
						Title               = Properties.Resources.T_SAVE,
						Filter              = Properties.Resources.T_FILE,
						FileName            = "BoringMaze.maze",
						RestoreDirectory    = true
					};
					//ダイアログがOKならば
					if (false == dlg.ShowDialog(this) ) { return; }

					file = dlg.FileName;
				}
				bw = new BinaryWriter(new FileStream(file, FileMode.Create));

				//---------------------- Version ----
				int ver = App.VerInfo.VersionNum;
				// The version is written as a 16 bit value first; loading reads and discards it.
				bw.Write(Convert.ToInt16(ver));

				//---------------------- Maze, Trace, Setteing ----
				_maze.Save(bw);

				//---------------------- MainForm, Setteing ----
				bw.Write(SaveState());

				//---------------------- Trace ----
				int tCount  = TraceList.Count;
				bw.Write(Convert.ToInt16(tCount));
				if (0 < tCount)
				{
					foreach (Cell c in TraceList)
					{
						bw.Write(Convert.ToByte(c.X));
						bw.Write(Convert.ToByte(c.Y));
					}
				}

				//----------------------
				if (_tempFile != file)
				{
					Properties.Settings.Default.MRUManage.Update(file);
				}
				MsgBox.PopupTip(this, Properties.Resources.T_FileSave);
			}
			catch (Exception ex)
			{
				MsgBox.Show(this, ex.Message, Properties.Resources.E_SAVE, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally { if (bw != null) { bw.Close(); } }
		}

		/// <summary>
		/// MainWindow Position Loading
		/// </summary>
		/// <param name="data"></param>
		private void LoadState(string data, bool move = true)
		{
			//initial values
			Rectangle r = new Rectangle((int)Left, (int)Top, (int)Width, (int)Height);
			// r starts as the current bounds, so data that cannot be parsed leaves the window
			// unchanged.
			if (!GetLocation(data, out WindowState state, ref r))
			{
				return;
			}
			WindowState = state;
			if (move)
			{
				Left  = r.X;
				Top   = r.Y;
			}
			Width = r.Width;
			Height = r.Height;
		}

		/// <summary>
		/// Get MainWindow Position
		/// </summary>
		/// <param name="data"></param>
		/// <param name="state"></param>
		/// <param name="rect"></param>
		/// <returns></returns>
		public static bool GetLocation(string data, out WindowState state, ref Rectangle rect)
		{
			// Parses the state string from SaveState: state name, "{X=..,Y=..}" position and
			// "{Width=.., Height=..}" size, each followed by a newline; it returns false for fewer
			// than three lines, a zero size or any parse error.
			state               = WindowState.Normal;
			string[] cWindow    = data.Split('\n');
			if (cWindow.Length < 3) { return false; }
			try
			{
				// An unknown name gives index -1 and falls back to 0, Normal; names follow the
				// Windows Forms order, which matches WPF's Normal, Minimized, Maximized, so the
				// cast keeps the meaning.
				int wstate      = Array.FindIndex(Enum.GetNames(typeof(FormWindowState)), s => s == cWindow[0]);
				FormWindowState winState = (FormWindowState)((0 < wstate) ? wstate : 0);

				string[] chks   = System.Text.RegularExpressions.Regex.Replace(cWindow[1], "{X=|Y=|}", string.Empty).Split(',');
				Point locate    = new Point
				{
					X = int.Parse(chks[0]),
					Y = int.Parse(chks[1])
				};
				// "{Width=800, Height=600}" loses its braces, labels and space to become
				// "800,600", split into 800 and 600.
				chks            = System.Text.RegularExpressions.Regex.Replace(cWindow[2], "{Width=|Height=| |}", string.Empty).Split(',');
				Size region     = new Size
				{
					Width  = int.Parse(chks[0]),
					Height = int.Parse(chks[1])
				};
				if (region.Width == 0 || region.Height == 0)     { return false; }
				state       = (WindowState)winState;
				// A minimized state is restored as Normal so the window does not open hidden.
				if (state == WindowState.Minimized) { state = WindowState.Normal; }
				rect.X      = locate.X;
				rect.Y      = locate.Y;
				rect.Width  = region.Width;
				rect.Height = region.Height;
				// The rectangle is passed to CheckScreen by reference, so its final values come
				// from that helper.
				Win32API.CheckScreen(ref rect);

				return true;
			}
			catch { }

			return false;
		}
		/// <summary>
		/// Position Data for Save
		/// </summary>
		/// <returns></returns>
		private string SaveState()
		{
			//------------------------------------------------
			string data         = string.Format("{0}\n", WindowState);
			//------------------------------------------------
			if (WindowState == WindowState.Normal)
			{
				Point pos       = new Point((int)Left, (int)Top);
				Size siz        = new Size((int)Width, (int)Height);
				data += string.Format("{0}\n{1}\n", pos, siz);
			}
			else
			{
				// When maximized or minimized, the saved bounds come from the window placement's
				// normal position, so a later load restores the normal size and not the maximized
				// one.
				WINDOWPLACEMENT wp = new WINDOWPLACEMENT();
				wp.Init(0);
				Win32API.GetWindowPlacement(Handle, out wp);

				Point pos = new Point(wp.rcNormalPosition_left, wp.rcNormalPosition_top);
				Size siz = new Size((int)wp.ToRect().Width, (int)wp.ToRect().Height);
				data += string.Format("{0}\n{1}\n", pos, siz);
			}

			return data;
		}
	}
	#endregion
}
