/*
 * Temporarily swaps the cursor of a control's top-level ancestor and puts the previous cursor back
 * when disposed, for use in a using block. The disposed flag makes repeated Dispose calls
 * harmless. Only an explicit Dispose restores the cursor; the finalizer path only marks the object
 * as finished.
 */
using System;
using System.Windows.Forms;

namespace MazeLibrary
{
    // マウスオーバーでのカーソル形状の一時変更用クラス
    public sealed class CursorChanger : IDisposable
    {
        private Cursor oldCursor;
        private Control control;
        private bool disposed = false;

        #region 初期化・終了
        // 基本は、OnMouseDown()、で using システムにしてスコープ内でのみ有効にする
        public CursorChanger(Control control, Cursor newCursor)
        {
            this.control = control;
            // The ancestor is looked up again in Dispose, so the restore lands on whatever
            // top-level parent the control has at that time.
            oldCursor = FindTopParent(control).Cursor;  // 旧カーソルのバックアップ
            FindTopParent(control).Cursor = newCursor;
        }

        ~CursorChanger()
        {
            // ファイナライザーは、メモリ解放するだけ
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            // Dispose() と Dispose(bool) の呼び出しが二重に発生することを防ぐ
            if(!disposed)
            {
                // Only the explicit path touches the control, because a finalizer runs on the
                // finalizer thread, where WinForms controls must not be used.
                if(disposing)
                {
                    // カーソルをもとに戻す
                    FindTopParent(control).Cursor = oldCursor;
                }
                // 終了状態を設定する
                disposed = true;
            }
        }
        #endregion

        #region プライベート メソッド
        /// <summary>
        /// 親コントロールを検索する
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private Control FindTopParent(Control control)
        {
            // Recurses up Parent until there is none; a control without a parent is its own top.
            Control Parent = control.Parent;
            if(Parent == null) return control;
            return FindTopParent(Parent);
        }
        #endregion

    }
}
