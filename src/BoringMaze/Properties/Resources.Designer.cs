namespace BoringMaze.Properties {
    /// <summary>
    ///   強くに型指定されたリソース クラスです。文字列を検索したり、ローカライズされた文字列などを検索したりするためのメソッドを提供します。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BoringMaze.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Generate に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string B_Generate {
            get {
                return ResourceManager.GetString("B_Generate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Print に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string B_Print {
            get {
                return ResourceManager.GetString("B_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Solve に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string B_Solve {
            get {
                return ResourceManager.GetString("B_Solve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルをロードできませんでした。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string E_LOAD {
            get {
                return ResourceManager.GetString("E_LOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [EMPTY MAZE] に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string E_NOTFOUND {
            get {
                return ResourceManager.GetString("E_NOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルは迷路ファイルではありません。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string E_NOTMAZE {
            get {
                return ResourceManager.GetString("E_NOTMAZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルを保存できませんでした。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string E_SAVE {
            get {
                return ResourceManager.GetString("E_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路のサイズが範囲外です。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string E_SIZEOVER {
            get {
                return ResourceManager.GetString("E_SIZEOVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路を開く に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string M_OPEN {
            get {
                return ResourceManager.GetString("M_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路を保存する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string M_SAVE {
            get {
                return ResourceManager.GetString("M_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   踏込Boring板 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_APPNAME {
            get {
                return ResourceManager.GetString("T_APPNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_CellColor {
            get {
                return ResourceManager.GetString("T_CellColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_CellSize {
            get {
                return ResourceManager.GetString("T_CellSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_FILE {
            get {
                return ResourceManager.GetString("T_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路ファイル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_FileLoad {
            get {
                return ResourceManager.GetString("T_FileLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路ファイル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_FileSave {
            get {
                return ResourceManager.GetString("T_FileSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路の作成 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Generate {
            get {
                return ResourceManager.GetString("T_Generate", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Height {
            get {
                return ResourceManager.GetString("T_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   読込 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_LOAD {
            get {
                return ResourceManager.GetString("T_LOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_MAZE {
            get {
                return ResourceManager.GetString("T_MAZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   大きさ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_MAZESIZE {
            get {
                return ResourceManager.GetString("T_MAZESIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Print {
            get {
                return ResourceManager.GetString("T_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解説 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_ROUTE {
            get {
                return ResourceManager.GetString("T_ROUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_SAVE {
            get {
                return ResourceManager.GetString("T_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解説 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Solve {
            get {
                return ResourceManager.GetString("T_Solve", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_SolveColor {
            get {
                return ResourceManager.GetString("T_SolveColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_StepColor {
            get {
                return ResourceManager.GetString("T_StepColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_WallColor {
            get {
                return ResourceManager.GetString("T_WallColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Width {
            get {
                return ResourceManager.GetString("T_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   迷路の大きさの注意 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string W_MAZESIZE {
            get {
                return ResourceManager.GetString("W_MAZESIZE", resourceCulture);
            }
        }
    }
}
