/*
 * Represents one square of the maze grid: its grid position, four wall flags, a state used by
 * route finding, and drawing into a GDI+ Graphics at a pixel size scaled by dpiScale. Static
 * properties hold the size, padding, colours and route display flag shared by every cell. A single
 * shared Random serves wall selection here and neighbour picking in Excavation. DestroyWall(Cell)
 * breaks walls in pairs so two adjacent cells agree about the passage between them.
 */
using MazeLibrary;
using System;
using System.Drawing;

namespace MazeLibrary
{
    // セル：正方形描画用ブロック
    public class Cell
    {
        // セルの状態（迷路掘削用）
        public enum CellState
        {
            /// <summary>
            /// Order matters: Init is the default state of a new cell, and Excavation's dead-end
            /// check treats any state greater than Free, here only Wall, as blocked.
            /// </summary>
            Init,       // 初期状態
            Free,      // 空白 ： 掘削後状態（ルート探索用）
            Wall       // 障害物 ： ルート探索で使用するが掘削では使用しない
        }
        // 乱数列：グローバル１個のみで良い
        public static readonly Random _random= new Random((int)DateTime.Now.Ticks);

        // 初期化データ（外部設定用項目）
        /// <summary>
        /// DPIスケール(96dpi ⇒ 1.00倍)
        /// </summary>
        public static double dpiScale { get; set; } = 1.0;

        #region Static メンバー
        // 描画セルサイズ
        public static int PaddingX { get; set; } = 10;
        public static int PaddingY { get; set; } = 10;
        public static int CellSize { get; set; } = 6;
        public static Color WallColor { get; set; } = Color.Black;
        public static Color CellColor { get; set; } = Color.Yellow;
        public static Color SolveColor { get; set; } = Color.Pink;
        public static Color StepColor { get; set; } = Color.Red;
        public static bool RouteDisp { get; set; } = true;
        #endregion
        public CellState State { get; set; }
        #region パブリック メンバー（定数）
        /// <summary>
        /// グリッド行位置
        /// </summary>
        public int X { get; set; } = 0;
        /// <summary>
        /// グリッド列位置
        /// </summary>
        public int Y { get; set; } = 0;
        #endregion
        #region パブリック メンバー
        /// <summary>
        /// Indexed by the EnumMaze.WALL values, and all four start standing. On screen, Draw puts
        /// the LEFT entry on the cell's top edge, UP on its left edge, RIGHT on its bottom edge and
        /// DOWN on its right edge.
        /// </summary>
        public bool[] Walls = new bool[] { true, true, true, true };
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// セルのすべての壁が残っているかどうかを判断します。
        /// </summary>
        /// <returns></returns>
        public bool HasAllWalls()
        {
            // A cell that still has all four walls has not been carved into yet; Excavation uses
            // this to find unvisited neighbours.
            for(int i = 0; i < 4; i++)
            {
                if(!Walls[i])return false;
            }
            return true;
        }

        /// <summary>
        /// 指定された壁を破壊します。
        /// </summary>
        /// <param name="wall"></param>
        public void DestroyWall(int wall)
        {
            Walls[wall] = false;
        }

        /// <summary>
        /// Wallのペアを破壊する
        /// </summary>
        /// <param name="cell">TargetCell</param>
        public void DestroyWall(Cell cell)
        {
            // GetAdjacentWall assumes cell is an orthogonal neighbour. With the same X it returns
            // LEFT when the other Y is smaller, else RIGHT; otherwise it returns UP when the other
            // X is smaller, else DOWN.
            int NoWall = GetAdjacentWall(cell);

            // 壁を破壊
            Walls[NoWall] = false;

            // 反対方向の壁を破壊
            int wall = (NoWall + 2) % 4;

            // (NoWall + 2) % 4 takes the index two steps on, e.g. 3 becomes 1 and 1 becomes 3, as
            // the other cell's wall facing back. This relies on opposing walls being two apart in
            // EnumMaze.WALL.
            cell.Walls[wall] = false;

        }

        /// <summary>
        /// 指定されたセルに隣接し、このセルに向かって面する壁を特定します。
        /// </summary>
        /// <param name="cell">目的とするセル</param>
        /// <returns></returns>
        public int GetAdjacentWall(Cell cell)
        {
            // 垂直方向：壁として認識する
            if(cell.X == this.X)
            {
                // 上方向
                if(cell.Y < this.Y) return (int)EnumMaze.WALL.LEFT;
                // 下方向
                return (int)EnumMaze.WALL.RIGHT;
            }
            // 水平方向：壁として認識する
            if(cell.X < this.X) return (int)EnumMaze.WALL.UP;
            // Reached only when X differs; any larger X, not just X + 1, yields DOWN.
            return (int)EnumMaze.WALL.DOWN;
        }

        /// <summary>
        /// 壊れていない壁（グリッドの外側の壁は除く）をランダムに選択する。
        /// </summary>
        /// <returns></returns>
        public int SelectRandomWall()
        {
            // Draws 0 to 3 and keeps drawing until the loop condition accepts the index: the wall
            // must still stand and must pass the position tests against X, Y and
            // Excavation.Dimension.
            int NoWall = _random.Next(0, 4);

            while(!Walls[NoWall] ||
                (X == 0 && NoWall == (int)EnumMaze.WALL.LEFT) ||
                (X == Excavation.Dimension.Width - 1 && NoWall ==(int)EnumMaze.WALL.RIGHT) ||
                (Y == 0 && NoWall ==(int)EnumMaze.WALL.UP) ||
                (Y == Excavation.Dimension.Height - 1 && NoWall == (int)EnumMaze.WALL.DOWN))
            {

                NoWall = _random.Next(0, 4);
            }

            return NoWall;
        }

        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="g"></param>
        public void Draw(Graphics g)
        {
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            // The pixel size is truncated to an int, e.g. CellSize 6 at dpiScale 1.5 gives 9. With
            // padding 10, cell X=2, Y=3 is filled from (29, 38) as a 9 x 9 square.
            int size = (int)(CellSize * dpiScale);
            // Draw
            using (var brushWall = new System.Drawing.Pen(WallColor))
            using (var brushCell = new System.Drawing.SolidBrush(CellColor))
            {
                // 経路探索で、経路を描画するかどうかを判定
                if(State == CellState.Free && RouteDisp)
                    using (var brushSolve = new System.Drawing.SolidBrush(SolveColor))
                    {
                        // The two fill conditions are complementary: a Free cell with RouteDisp on
                        // gets the solve colour, and every other case gets the plain cell fill, so
                        // exactly one fill runs.
                        g.FillRectangle(brushSolve, X* size + PaddingX + 1, Y* size + PaddingY + 1, size, size);
                    }

                if (State != CellState.Free || RouteDisp == false)                // セルの描画
                    g.FillRectangle(brushCell, X* size + PaddingX + 1, Y* size + PaddingY + 1, size , size );

                // 壁の描画
                if (Walls[(int)EnumMaze.WALL.LEFT])
                    g.DrawLine(brushWall, X * size + PaddingX, Y * size + PaddingY, (X + 1) * size + PaddingX, Y * size + PaddingY);
                // Walls are drawn after the fills so the lines stay on top. Each wall line runs
                // along a grid line at a multiple of size plus the unscaled padding.
                if (Walls[(int)EnumMaze.WALL.UP])
                    g.DrawLine(brushWall, X * size + PaddingX, Y * size + PaddingY, X * size + PaddingX, (Y + 1) * size + PaddingY);
                if (Walls[(int)EnumMaze.WALL.RIGHT])
                    g.DrawLine(brushWall, X * size + PaddingX, (Y + 1) * size + PaddingY, (X + 1) * size + PaddingX, (Y + 1) * size + PaddingY);
                if (Walls[(int)EnumMaze.WALL.DOWN])
                    g.DrawLine(brushWall, (X + 1) * size + PaddingX, Y * size + PaddingY, (X + 1) * size + PaddingX, (Y + 1) * size + PaddingY);
            }
        }
        /// <summary>
        /// Marks one cell with StepColor without redrawing its walls.
        /// </summary>
        public void CellDraw(Graphics g)
        {
            // The fill starts one pixel in and is size - 1 wide, so with size 9 it covers pixels 1
            // to 8 of the cell and leaves the grid lines and walls untouched.
            int size = (int)(CellSize * dpiScale);
            using (var brushCell = new System.Drawing.SolidBrush(StepColor))
            {
                // セルの描画
                g.FillRectangle(brushCell, X * size + PaddingX + 1, Y * size + PaddingY + 1, size - 1, size - 1);
            }
        }
        #endregion
    }
}
