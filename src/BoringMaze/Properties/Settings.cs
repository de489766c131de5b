/*
 * Holds the maze application's user settings in one shared instance and stores them as an indented
 * XML file named by _strFileName under App.WorkPath. SaveSetting writes every property, with
 * colours as #AARRGGBB hex from Convert, plus the recent-file list. LoadSetting first prepares
 * MRUManage, then walks the file and hands the root element to GetSettings, which fills the fields
 * until the closing Settings tag. Colours are read back through CheckValue, which also accepts the
 * older Color [Name] text. After a successful read, a stored Version below 18 rebuilds MainWindow
 * from the older frmMaze value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace BoringMaze.Properties {
	sealed class Settings : ControlLibrary.ViewModelBase
	{
		const string _strFileName = "MazeSetting.xml";

		/// <summary>
		/// Created when the class is first used; Default returns this one object, so all callers
		/// share the same settings.
		/// </summary>
		private static Settings defaultInstance = new Settings();

		#region プロパティ
		/// <summary>
		/// Upper bound on recent files; it is passed to MRUManage.Initialize and checked again
		/// while reading File entries.
		/// </summary>
		public const int MRUCount = 20;

		/// <summary>バージョン情報(保存用)</summary>
		int Version;

		/// <summary>既定のインスタンス</summary>
		public static Settings Default { get { return defaultInstance; } }

		/// <summary>main画面の位置と大きさ</summary>
		public string MainWindow { get; set; } = string.Empty;
		/// <summary>メインウィンドウ</summary>
		public string frmMaze { get; set; } = string.Empty;

		/// <summary>セルの大きさ</summary>
		public int CellSize { get; set; } = 8;
		public int Width { get; set; } = 52;
		public int Height { get; set; } = 52;
		
		/// <summary>迷路ファイル保存場所</summary>
		public string docPath { get; set; } = string.Empty;
		#endregion

		public ControlLibrary.MruManage MRUManage { get; private set; } = new ControlLibrary.MruManage( false );

		public Color CellColor { get; set; } = Color.Yellow;
		public Color WallColor { get; set; } = Color.Black;
		public Color SolveColor { get; set; } = Color.Pink;
		public Color StepColor { get; set; } = Color.Red;

		#region コンストラクターと変換
		/// <summary>
		/// docPath starts at the user's Personal folder; a docPath read from the settings file
		/// overwrites it later.
		/// </summary>
		public Settings()
		{
			docPath = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
		}
		/// <summary>
		/// Writes # and then alpha, red, green and blue as two-digit hex, so Color.Yellow gives
		/// #FFFFFF00; CheckValue reads this form back.
		/// </summary>
		public string Convert( Color color )
			=> $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
		#endregion
		#region 保存と読込
		/// <summary>保存</summary>
		public void SaveSetting()
		{
			var settings = new XmlWriterSettings {
				Indent      = true	,	// 改行するか
				IndentChars = "    "	,	// インデントに使う文字列（スペース４つ）
			};

			string path = Path.Combine( App.WorkPath, _strFileName );
			// Any failure while creating or writing the file is swallowed, so the settings are
			// silently left unsaved.
			try
			{ 
				using( XmlWriter writer = XmlWriter.Create( path , settings ) )
				{
					writer.WriteStartElement( "Settings" );
					writer.WriteElementString( "Version", $"{App.VerInfo.VersionNum}" );
					// frmMaze is never written here; LoadSetting only reads it for the Version
					// check.
					writer.WriteElementString( "MainWindow", MainWindow );
					writer.WriteElementString( "docPath", this.docPath );
					writer.WriteElementString( "CellSize", $"{CellSize}" );
					writer.WriteElementString( "Width"   , $"{Width}" );
					writer.WriteElementString( "Height"  , $"{Height}" );
					writer.WriteElementString( "CellColor", Convert( CellColor ) );
					writer.WriteElementString( "WallColor", Convert( WallColor ) );
					writer.WriteElementString( "SolveColor", Convert( SolveColor ) );
					writer.WriteElementString( "StepColor", Convert( StepColor ) );

					// Each MRU entry becomes a File child of MRUFiles, in list order.
					writer.WriteStartElement( "MRUFiles" );
					foreach( var item in MRUManage.List ) {
						writer.WriteElementString( "File" , item.file );
					}
					writer.WriteEndElement();

					writer.WriteEndElement();
				}
			} catch {
			}
		}
		/// <summary>読込</summary>
		public void LoadSetting()
		{
			// MRU setup runs before the file is opened, so it happens even when reading fails and
			// the method returns early.
			MRUManage.Initialize( App.WorkPath , MRUCount , false );
			MRUManage.AddIcon( ".maze", "pack://application:,,,/Resources/Maze.ico" );

			string path = Path.Combine( App.WorkPath, _strFileName );
			try {
				using (XmlReader reader = XmlReader.Create(path))
				{
					while( reader.Read() )
					{
						// The first element is the Settings root; GetSettings then consumes the
						// rest of the document up to its end tag.
						if(reader.NodeType == XmlNodeType.Element )
						{
							GetSettings( reader );
						}
					}
				}
			} catch {
				// A missing or unreadable file keeps the defaults and skips the Version check
				// below.
				return;
			}

			// Version stays 0 when the file has no Version element, so such files also take this
			// path.
			if( Version < 18 ) {
				MainWindow = string.Empty;

				var rc = new Rectangle();
				// On success rc becomes the normal position of a WINDOWPLACEMENT; for example X=10
				// and Width=300 give left 10 and right 310, saved in MainWindow as CSV.
				if( BoringMaze.MainWindow.GetLocation( frmMaze, out var wnd, ref rc ) ) {
					var pl = new ControlLibrary.WINDOWPLACEMENT();
					pl.Init(1);
					pl.rcNormalPosition_left     = rc.X;
					pl.rcNormalPosition_top      = rc.Y;
					pl.rcNormalPosition_right    = rc.X + rc.Width;
					pl.rcNormalPosition_bottom   = rc.Y + rc.Height;
					MainWindow = pl.ToCsvString();
				}
			}
		}
		public Color CheckValue( string str, Color def )
		{
			// Hex form from Convert: it is parsed by ColorData.ConvertColor with Black as the
			// second argument and rebuilt from R, G and B only, so alpha becomes 255.
			if( str.StartsWith("#") ) {
				var clr = ControlLibrary.ColorData.ConvertColor( str , System.Windows.Media.Colors.Black );
				return Color.FromArgb( clr.R, clr.G, clr.B );
			}

			if( str.IndexOf( "Color" ) < 0 ) {
				return def;
			}
			//[Color [DarkRed]]
			//		↑ここ取得
			int	start = str.IndexOf("[");
			if(start < 0) {
				return def;
			}
			++start;
			int	end = str.IndexOf("]", start);
			if(end < 0) {
				return def;
			}
			// For Color [DarkRed], start lands just past [ and end on ], so DarkRed is handed to
			// Color.FromName.
			string	itemStr = str.Substring(start, (end - start));
			return Color.FromName(itemStr);
		}
		private void	GetSettings(XmlReader reader)
		{
			while(reader.Read())
			{
				//終了条件：<Settings></Settings>の</Settings>に達したらループを抜ける
				if( reader.NodeType == XmlNodeType.EndElement && reader.Name == "Settings" ) break;

				if(reader.NodeType == XmlNodeType.Element )
				{
					switch( reader.Name )
					{
                    case "Version":
						// Each scalar goes through ControlLibrary.Libs.CheckValue with the field's
						// current value as its second argument.
						Version   = ControlLibrary.Libs.CheckValue( reader.ReadString(), Version	);
						break;
					case "MainWindow":
						MainWindow= ControlLibrary.Libs.CheckValue( reader.ReadString(), MainWindow );	
						break;
					case "frmMaze":
						frmMaze   = ControlLibrary.Libs.CheckValue( reader.ReadString(), frmMaze );	
						break;
					case "docPath":
						docPath   = ControlLibrary.Libs.CheckValue(reader.ReadString(), docPath );
						break;

					case "CellSize":
						CellSize  = ControlLibrary.Libs.CheckValue(reader.ReadString(),CellSize);
						break;
					case "Width":
						Width     = ControlLibrary.Libs.CheckValue(reader.ReadString(),Width   );
						break;
					case "Height":
						Height    = ControlLibrary.Libs.CheckValue(reader.ReadString(),Height  );
						break;

					// The fallback colours here match the property initialisers.
					case "CellColor":
						CellColor = CheckValue( reader.ReadString(),Color.Yellow );
						break;
					case "WallColor":
						WallColor = CheckValue(reader.ReadString(),Color.Black);
						break;

					case "SolveColor":
						SolveColor = CheckValue( reader.ReadString(),Color.Pink );
						break;
					case "StepColor":
						StepColor = CheckValue( reader.ReadString(),Color.Red );
						break;
					case "MRUFiles":
						// Reads File children until </MRUFiles>, skipping empty names and adding
						// nothing more once MRUManage holds MRUCount entries.
						while( reader.Read() ) {
							if( reader.NodeType == XmlNodeType.EndElement && reader.Name == "MRUFiles" ) break;

							if( reader.NodeType == XmlNodeType.Element && reader.Name == "File" ) {
								var file = reader.ReadString();
								if( ! string.IsNullOrEmpty( file ) && MRUManage.Count < MRUCount ) {
									MRUManage.Add( file );
								}
							}
						}
						break;
					}
				}
			}
		}
		#endregion
	}
}
