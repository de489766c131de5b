/*
 * A Panel that hosts one inner DrawControl sized to the maze's pixel size, so the maze can be
 * larger than the panel. Painting and mouse-down on the inner control are forwarded to the panel's
 * own Paint event and MDown delegate, with the inner control as sender and its coordinates in the
 * event data. UpdatePanelSize must be called after the maze size, cell size or dpiScale changes.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MazeLibrary
{
    // System.Windows.Forms.Panel を拡張した描画対象バッファコントロール
    #region 外部ライブラリ(v2.0.1.2)
    [ToolboxBitmapAttribute(typeof(System.Windows.Forms.Panel), "Panel")]
    public sealed class ScrollPanel : Panel
    {
        #region delegate event
        /// <summary>
        /// Hides the inherited Control.Paint, so handlers added here are called from
        /// DrawControl.OnPaint rather than when the panel itself paints.
        /// </summary>
        public event PaintEventHandler Paint;
        /// <summary>
        /// A public delegate field rather than an event, invoked from DrawControl.OnMouseDown with
        /// that control's client coordinates, the form Excavation.GetCell expects.
        /// </summary>
        public MouseEventHandler MDown;
        #endregion
        #region ドラッグ＆ドロップ用ウィンドウの描画コントロールクラス
        // 線などを描き込む描画対象ウィンドウコントロールクラス
        private sealed class DrawControl : Control
        {
            #region プライベート メンバー
            ScrollPanel _parent;

            #endregion
            #region コンストラクタ
            public DrawControl(ScrollPanel parent)
            {
                _parent = parent;

                // 直接的ではOnPaint
                // リサイズ時直接画面表示OnResizeRedraw
                // ちらつき抑制用WmPaint
                // ビットマップバッファ使用DoubleBuffer
                this.SetStyle(ControlStyles.UserPaint | 
                    ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.DoubleBuffer, true);              
            }
            #endregion
            #region プロテクト メソッド
            // 画面描画
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // 未設計状態と設計時の描画クリア
                if (_parent.DesignMode)
                {
                    // At design time nothing is painted after the base call.
                    return;
                }
                // The surface is cleared to the panel's back colour so the handlers draw over a
                // clean area on each paint.
                using (var brush = new System.Drawing.SolidBrush(_parent.BackColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                _parent.Paint?.Invoke(this,e);
            }
            // 方向キーを入力対象に追加
            // Updown Left Right control -> focus change to control focus down Unexpected if draw over on control focus
            protected override bool IsInputKey(Keys keyData)
            {
                // Without this, arrow keys, alone or with Shift, would move focus between controls
                // instead of reaching this control's key events.
                switch ((int)keyData)
                {
                    case (int)Keys.Up:
                    case (int)Keys.Down:
                    case (int)Keys.Left:
                    case (int)Keys.Right:
                    case (int)Keys.Shift | (int)Keys.Up:
                    case (int)Keys.Shift | (int)Keys.Down:
                    case (int)Keys.Shift | (int)Keys.Left:
                    case (int)Keys.Shift | (int)Keys.Right:
                        return true;
                    default:
                        return base.IsInputKey(keyData);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // Only MDown is called; since base.OnMouseDown is not called, this control raises
                // no MouseDown event of its own.
                if (_parent.MDown != null)
                    _parent.MDown(this, e);
            }
            #endregion
        }
        #endregion
        #region Public Methods
        public void UpdatePanelSize()
        {
            // The inner control keeps its old size until this runs after Dimension, CellSize or
            // dpiScale changes.
            _drawctrl.Size = PanelSize;
        }
        #endregion
        #region プライベート・メンバー
        // メイン描画用ウィンドウコントロール
        private readonly DrawControl _drawctrl;
        #endregion
        #region プロパティ
        // ScrollBarパネル表示サイズ
        public Size PanelSize
        {
            get
            {
                // With 50 x 50 cells of size 6 and padding 10 this is 320 x 320, and at dpiScale
                // 1.25 the result is 400 x 400, because the padding is scaled along with the
                // cells.
                int width = Excavation.Dimension.Width * Cell.CellSize + Cell.PaddingX * 2;
                int height =Excavation.Dimension.Height * Cell.CellSize + Cell.PaddingY * 2;
                return new System.Drawing.Size( (int)(width * Cell.dpiScale), (int)(height * Cell.dpiScale));
            }
        }
        #endregion
        #region コンストラクタ
        public ScrollPanel()
        {
            // 描画用パネルの初期化
            _drawctrl = new DrawControl(this) { Size =new System.Drawing.Size(this.Width, this.Height) };
            this.Controls.Add(_drawctrl);
        }
        #endregion
    }
    #endregion
}
