/*
 * Builds and plays a rectangular maze held as a jagged Cells array indexed [x][y], sized by the
 * static Dimension shared with Cell and ScrollPanel. Initialize creates fresh cells, Generate
 * carves a maze by a depth-first walk with backtracking and opens the start and goal, and Reset
 * marks every cell Free. Solve then fills dead ends until the cells left Free form the
 * start-to-goal route, and raises MazeSolveComplete. GetChase turns that route into an ordered
 * list, Move handles arrow keys and clicks for CurrentCell, and Load and Save stream the grid plus
 * drawing settings in one fixed binary layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MazeLibrary
{
    // 掘削による迷路の生成
    public sealed class Excavation : IMaze
    {
        // 迷路掘削用：（標準デフォルト値）
        private static Size _dimension = new Size(50, 50);
        #region event
        /// <summary>
        /// Raised at the end of Solve before Complete is set to true, so handlers still see
        /// Complete as false.
        /// </summary>
        public event EventHandler MazeSolveComplete;
        #endregion
        #region Public プロパティ
        public bool Complete { get; set; } = false;
        /// <summary>
        /// Static, so every Excavation, Cell and ScrollPanel reads the same size. Changing it does
        /// not resize Cells until Initialize or Load runs, and the loops here index Cells by
        /// Dimension, so the two must match.
        /// </summary>
        [DefaultValue(typeof(Size))]
        public static Size Dimension
        {
            get => _dimension;
            set => _dimension = value;
        }
        public Cell CurrentCell { get; set; }
        public Cell[][] Cells { get; set; }
        #endregion

        #region 初期化
        public Excavation()
        {
            // Builds the grid from the current static Dimension, so Dimension is set before
            // construction.
            Initialize(Dimension);
        }

        /// <summary>
        /// Follows the component-model ShouldSerialize/Reset naming pair for Dimension. It returns
        /// true only when either side differs from the 50 x 50 default, e.g. 60 x 50 gives true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDimension()
        {
            // Widthが50ではない場合、ウィンドウ列（X）を更新するため保存する
            if (50 != _dimension.Width) return true;
            // Heightが50ではない場合、ウィンドウ行（Y）を更新するため保存する
            if (50 != _dimension.Height) return true;
            return false;
        }

        /// <summary>
        /// Restores the same 50 x 50 value as the field initialiser.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetDimension()
        {
            // 既定値(50,50)に戻す
                _dimension = new Size(50,50);
        }
        #endregion

        #region プライベート メソッド
        // 隣接する4つのセルのうちどれを壊すかをランダムで特定するように求められたら、
        // 残りの壁がすべてまだある隣接する未訪問セルを返されるように求められました。
        // 隣接するセルのDIRECTION〔X,Y〕
        // curor     〔0,0〕
        // left      〔0,-1）
        // right     〔0,+1〕
        // up        〔-1,0）
        // down      〔+1,0）
        /// <summary>
        /// X,Yともに範囲内であることを確認する
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private List<Cell> GetNeighborsWithWalls(Cell cell)
        {
            // The nested loops cover the 3 x 3 block around cell. Requiring one offset to be zero
            // and the two to differ leaves only (0,-1), (-1,0), (1,0) and (0,1), and the bounds
            // tests drop offsets outside the grid, so a corner cell has at most two candidates.
            var neighbors = new List<Cell>();
            int dx, dy;
            for (dx = -1; dx <= 1; dx++)
            {
                for (dy = -1; dy <= 1; dy++)
                {
                    if (cell.X + dx < Dimension.Width)
                    {
                        if (cell.Y + dy < Dimension.Height && cell.X + dx >= 0 && cell.Y + dy >= 0)
                        {
                            if (dx == 0 || dy == 0)
                            {
                                if (dx != dy)
                                {
                                    // 自分自身を除く
                                    var target = Cells[cell.X + dx][cell.Y + dy];
                                    // Every carve breaks one wall in each of the two cells, so a
                                    // neighbour with all four walls has not yet been reached.
                                    if (target.HasAllWalls())
                                    {
                                        neighbors.Add(target);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            return neighbors;
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="dimension"></param>
        public void Initialize(Size dimension)
        {
            // Sizes the grid from the argument, while Generate and the other loops use the static
            // Dimension; the two are expected to be the same size.
            Cells = new Cell[dimension.Width][];
            for(int i = 0; i< dimension.Width; i++)
            {
                Cells[i] = new Cell[dimension.Height];
                for(int j = 0; j < dimension.Height; j++)
                {
                    // New cells start with all walls standing and State Init.
                    Cells[i][j] = new Cell { X = i, Y = j };
                }
            }
            // Carving and keyboard play both begin at the top-left cell.
            CurrentCell = Cells[0][0];
            Complete = false;
        }

        /// <summary>
        /// 掘削による迷路（迷路本体）の作成
        /// </summary>
        public void Generate()
        {
            // Holds the cells behind the current one; popping walks back to the most recent cell
            // that may still have uncarved neighbours.
            var VisitList = new Stack<Cell>();   // ロールバック用リストスタック
            // Starts at 1 for the start cell, and each carve into a new cell adds one. The loop
            // ends once width * height is reached, e.g. 2500 on a 50 x 50 grid, and a 1 x 1 grid
            // skips it entirely.
            int cellCount = 1;                   // 総掘削数

            // Needs a fresh grid from Initialize. On an already carved grid no neighbour has all
            // its walls, so the first step pops an empty stack and Stack.Pop throws
            // InvalidOperationException. CurrentCell is left wherever the walk ended.
            while (cellCount < (Dimension.Width * Dimension.Height))
            {
                // 未訪問のNeighborsを検索
                var neighbors = GetNeighborsWithWalls(CurrentCell);
                // 未訪問あり
                if (0 < neighbors.Count)
                {
                    // ランダムで１つをピックアップ
                    int next= Cell._random.Next(0, neighbors.Count);
                    Cell neighbor = neighbors[next];
                    // CurrentCellとの間の壁を破壊する
                    CurrentCell.DestroyWall(neighbor);
                    // カレントノードを退避
                    VisitList.Push(CurrentCell);
                    // ピックアップしたセルに移動
                    CurrentCell = neighbor;
                    // The current cell is pushed before moving so backtracking can return to it.
                    cellCount++;
                }
                else
                {
                    // 再度に戻り
                    CurrentCell = VisitList.Pop();

                }

            }
            // スタート位置に壁の破壊
            Cells[0][0].Walls[(int)EnumMaze.WALL.UP] = false;
            // ゴール位置での壁の破壊
            Cells[Dimension.Width - 1][Dimension.Height - 1].Walls[(int)EnumMaze.WALL.DOWN] = false;
        }

        /// <summary>
        /// 掘削した迷路の探索（スタート⇒ゴール）（壁と穴を交換）
        /// </summary>

        public void Solve()
        {
            // デッドエンド埋めによる探索（掘削済みのを前提に空いている穴に対して逆に壁割り当てていく）

            bool changed = true;

            // A filled cell counts as blocked for its neighbours, so each pass can create new dead
            // ends, and passes repeat until one fills nothing. Only Free cells are examined, so
            // the grid must be marked Free first; a freshly generated grid is all Init and nothing
            // would be filled.
            while (changed)
            {
                changed = false;

                foreach (var cell in GetDeadEnd())
                {
                    // GetDeadEnd is lazy, so a cell filled here already counts as blocked for
                    // cells checked later in the same pass.
                    cell.State = Cell.CellState.Wall;
                    changed = true;
                }
            }
            // ソルブの終了イベント（ファイル自動保存などに利用することを想定している）
            MazeSolveComplete?.Invoke(this, EventArgs.Empty);
            Complete = true;
        }
        // デッドエンドチェック
        private IEnumerable<Cell> GetDeadEnd()
        {
            // Yields Free cells for which IsFree fails, that is, cells with at least three of four
            // sides blocked.
            for (int x = 0; x < Dimension.Width; ++x)
                for (int y = 0; y < Dimension.Height; ++y)
                    if (Cells[x][y].State == Cell.CellState.Free && IsFree(x, y) == false)
                        yield return Cells[x][y];
        }
        // デッドエンドではないかどうかをチェック
        private bool IsFree(int x, int y)
        {
            // 壁のないところは空とする
            // 掘り、掘れた部分の穴は空とする
            // 掘れていないところは壁とする
            // 穴が空き、壁で囲まれるとチェック後に掘削（空き）をせずに、壁を割り当て
            int wall_count = 0;
    
            // The wall indexes pair with neighbours as LEFT to y - 1, UP to x - 1, RIGHT to y + 1
            // and DOWN to x + 1. A side counts as blocked when its wall stands or, if open, when
            // the cell beyond is in Wall state. An open side leading off the grid never counts,
            // which keeps the start alive: with UP opened, LEFT and RIGHT standing and DOWN open
            // to a Free cell, it scores 2.
            if (Cells[x][y].Walls[(int)EnumMaze.WALL.LEFT])
            {
                wall_count += 1;                            // 壁があったら壁カウンタを incriment
            }
            else if (0 < y && Cells[x][y - 1].State > Cell.CellState.Free)
            {
                wall_count += 1;                            // 隣がWall状態なら incriment
            }
            if (Cells[x][y].Walls[(int)EnumMaze.WALL.UP])
            {
                wall_count += 1;                            // 壁があったら壁カウンタを incriment
            }
            else if (0 < x && Cells[x - 1][y].State > Cell.CellState.Free)
            {
                wall_count += 1;
            }
            if (Cells[x][y].Walls[(int)EnumMaze.WALL.RIGHT])
            {
                wall_count += 1;                            // 壁があったら壁カウンタを incriment
            }
            else if (y < Dimension.Height - 1 && Cells[x][y + 1].State > Cell.CellState.Free)
            {
                wall_count += 1;
            }
            if (Cells[x][y].Walls[(int)EnumMaze.WALL.DOWN])
            {
                wall_count += 1;                            // 壁があったら壁カウンタを incriment
            }
            else if (x < Dimension.Width - 1 && Cells[x + 1][y].State > Cell.CellState.Free)
            {
                wall_count += 1;
            }
            // Fewer than three blocked sides means the cell still lies on a through passage.
            return (wall_count < 3);
        }

        /// <summary>
        /// スタート位置からゴール位置に到達するルートを探索しリスト化する
        /// </summary>
        /// <param name="list"></param>
        public void GetChase(List<Cell> list)
        {
            // clst collects every Free cell, i.e. what Solve left on the route, and is used to
            // choose at junctions, so Solve must have run first.
            List<Cell> clst = new List<Cell>();
            int x, y;
            for(x= 0; x< Dimension.Width; x++)
            {
                for(y = 0; y<Dimension.Height;y++)
                {
                    if (Cell.CellState.Free == Cells[x][y].State)
                    {
                        clst.Add(Cells[x][y]);
                    }
                }
            }

            list.Clear(); // リストをクリア
            Cell cell = Cells[0][0];
            Cell end = Cells[Dimension.Width - 1][Dimension.Height - 1];
            int[] dir = new int[4];
            int count;
            // Starting with UP as the way back stops the walk from taking the start's opened UP
            // wall, which would index Cells[-1].
            int back_dir = (int)EnumMaze.WALL.UP;
            list.Add(cell);
            // The walk never turns back. At each cell it takes the only open side other than the
            // one it entered by; at a junction it takes the first open side, in wall-index order,
            // that leads to a Free cell. The goal's opened DOWN wall is never followed because the
            // loop stops on reaching the goal.
            while (cell != end)
            {
                // 進める方向を確認
                count = 0;
                for(int i=0; i< 4; i++)
                {
                    // 壁がなくて道がある場合に記録（来た方向は除く）
                    if(!cell.Walls[i] && i != back_dir)
                    {
                        dir[count] = i;
                        count++;
                    }
                }
                // With no way forward the list is emptied, so an empty list signals that no route
                // was traced.
                if(count ==0)
                {
                    // 進む方向がないから失敗（エラー終了）
                    list.Clear();
                    return;
                }
                // 進める方向が決まっているので、次進む位置を確認
                x = cell.X;
                y = cell.Y;
                // back_dir is set to the side pointing at the cell just left, e.g. stepping
                // through DOWN to x + 1 makes UP the way back.
                for (int i= 0; i < count; i++)
                {
                    switch (dir[i])
                    {
                        case (int)EnumMaze.WALL.LEFT:
                            cell = Cells[x][y - 1];
                            back_dir = (int)EnumMaze.WALL.RIGHT;
                            break;
                        case (int)EnumMaze.WALL.UP:
                            cell = Cells[x -1][y];
                            back_dir = (int)EnumMaze.WALL.DOWN;
                            break;
                        case (int)EnumMaze.WALL.RIGHT:
                            cell = Cells[x][y +1];
                            back_dir = (int)EnumMaze.WALL.LEFT;
                            break;
                        case (int)EnumMaze.WALL.DOWN:
                            cell = Cells[x + 1][y];
                            back_dir = (int)EnumMaze.WALL.UP;
                            break;
                    }
                    // 空き空間が１か所だったら問答無用で移動
                    if (1 == count)
                    {
                        list.Add(cell);
                        break;
                    }
                    // もしcellが有効な経路にあったら移動する
                    else if (clst.Find(n => n == cell) != null)
                    {
                        list.Add(cell);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// カーソルキーによる移動
        /// </summary>
        /// <param name="key">Cursor Key</param>
        /// <returns>成功=true</returns>
        public bool Move(Keys key)
        {
            Cell cell = null;
            Cell current = CurrentCell;
            int x = current.X;
            int y = current.Y;

            // Arrow keys follow the screen, not the X/Y names: Left and Right change x through the
            // UP and DOWN walls, and Up and Down change y through LEFT and RIGHT. The bounds
            // checks stop the start's and goal's opened walls from leading off the grid, and any
            // other key returns false.
            switch (key)
            {
                // X軸とY軸の方向が逆になってる
                case Keys.Left:
                    if (!current.Walls[(int)EnumMaze.WALL.UP]) //３（１）
                    {
                        if (x > 0) cell = Cells[x-1][y];
                    }
                    break;
                case Keys.Right:
                    if (!current.Walls[(int)EnumMaze.WALL.DOWN])  //１（３）
                    {
                        if (x < Dimension.Width - 1) cell = Cells[x + 1][y];
                    }
                    break;
                case Keys.Up:
                    if (!current.Walls[(int)EnumMaze.WALL.LEFT])    //０
                    {
                        if (y > 0) cell = Cells[x][y - 1];
                    }
                    break;
                case Keys.Down:
                    if (!current.Walls[(int)EnumMaze.WALL.RIGHT])  //２
                    {
                        if (y < Dimension.Height - 1) cell = Cells[x][y + 1];
                    }
                    break;
            }
            if (cell != null)
            {
                CurrentCell = cell;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 隣接データの取得
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private List<Cell> Search(Cell cell)
        {
            // Lists the neighbours reachable through an open wall, using the same wall-to-offset
            // mapping as Move; openings on the grid edge are skipped.
            var list = new List<Cell>();

            int x = cell.X;
            int y = cell.Y;
            if (!cell.Walls[(int)EnumMaze.WALL.UP] && x > 0)
                list.Add(Cells[x - 1][y]);
            if (!cell.Walls[(int)EnumMaze.WALL.DOWN] && x < Dimension.Width - 1) 
                list.Add(Cells[x + 1][y]);
            if (!cell.Walls[(int)EnumMaze.WALL.LEFT] && y > 0) 
                list.Add(Cells[x][y-1]);
            if (!cell.Walls[(int)EnumMaze.WALL.RIGHT] && y < Dimension.Height-1) 
                list.Add(Cells[x][y + 1]);

            return list;
        }

        /// <summary>
        /// マウスクリックでのセルの取得
        /// </summary>
        /// <param name="x">X座標（マウス座標、クライアント座標使用）</param>
        /// <param name="y">Y座標（マウス座標、クライアント座標使用）</param>
        /// <returns>取得結果（セル：失敗=null）</returns>
        public Cell GetCell(int x, int y)
        {
            // The pixel size is truncated to an int before dividing, matching Cell.Draw. For
            // example, CellSize 6 at dpiScale 1.5 gives 9, and a click at x = 30 with PaddingX 10
            // lands in column (30 - 10) / 9 = 2.
            double cellsize = (int)(Cell.CellSize * Cell.dpiScale);
            int tx = (int)((x - Cell.PaddingX) / cellsize);
            int ty = (int)((y - Cell.PaddingY) / cellsize);
            // The sign of x - PaddingX is tested directly because the int cast truncates toward
            // zero: a click 5 pixels left of the grid gives -5 / 9 = -0.55, which would become
            // column 0.
            if ((x - Cell.PaddingX) < 0 || Dimension.Width <= tx  || (y - Cell.PaddingY) < 0 || Dimension.Height <= ty)
            {
                return null;
            }
            return Cells[tx][ty];
        }

        /// <summary>
        /// マウスクリックによる移動（探索リストが必須）
        /// </summary>
        /// <param name="x">クリック位置（Xポイント：マウスポインタの座標を使用）</param>
        /// <param name="y">クリック位置（Yポイント：マウスポインタの座標を使用）</param>
        /// <param name="trace">Step list</param>
        /// <returns>成功=true、失敗=false</returns>
        public bool Move(int x, int y, List<Cell> trace)
        {
            Cell cell = GetCell(x, y);
            if (cell == null) return false;

            // 周囲アクセス先が空の場合に移動、空がない場合は移動失敗
            var lst = Search(CurrentCell);
            // First case: the clicked cell is an open neighbour of CurrentCell.
            if (lst.Find(n => n == cell) != null)
            {
                CurrentCell = cell;
                return true;
            }

            // トレースリストからの探索
            foreach(var tmp in Search(cell))
            {
                // Second case: the clicked cell has an open neighbour that is in trace; it then
                // need not be next to CurrentCell.
                if(trace.Find(n=>n==tmp) != null) 
                {
                    CurrentCell = cell;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// For Drawing Methods
        /// </summary>
        public void Draw(System.Drawing.Graphics g)
        {
            // Repaints every cell's fill and walls, which covers anything drawn earlier in those
            // cells, including step markers.
            for(int i = 0; i < Dimension.Width; ++i)
                for(int j = 0; j < Dimension.Height; ++j)
                    Cells[i][j].Draw(g);
        }
        public void CellDraw(Cell cell,System.Drawing.Graphics g)
        {
            cell.CellDraw(g);
        }
        public void Trace(List<Cell> list, System.Drawing.Graphics g)
        {
            // Paints each listed cell with StepColor through Cell.CellDraw, leaving its walls as
            // drawn.
            foreach (var cell in list)
            {
                cell.CellDraw(g);
            }
        }
        public void Reset()
        {
            for(int x=0;x< Dimension.Width; x++)
            {
                for(int y=0; y< Dimension.Height; y++)
                {
                    // Clears the Wall marks left by an earlier Solve; walls are untouched.
                    Cells[x][y].State = Cell.CellState.Free;
                }
            }
        }

        public void Load(BinaryReader reader)
        {
            // Reads the layout Save writes: an Int16 width and height; then, for each x and each
            // y, one State byte and four wall bytes in LEFT, UP, RIGHT, DOWN order; then an Int16
            // CellSize, four colour strings, the RouteDisp byte and the Complete byte. The two
            // methods must change together.
            int width = reader.ReadInt16();
            int height = reader.ReadInt16();
            Cells = new Cell[width][];
            for (int row = 0; row < width; row++)
            {
                Cells[row] = new Cell[height];
                for (int col = 0; col < height; col++)
                {
                    Cells[row][col] = new Cell { X = row, Y = col };
                    Cells[row][col].State = (Cell.CellState)reader.ReadByte();
                    // BinaryWriter stores a bool as one byte, so ReadByte plus Convert.ToBoolean
                    // reads it back, with any non-zero byte giving true.
                    Cells[row][col].Walls[(int)EnumMaze.WALL.LEFT] = Convert.ToBoolean(reader.ReadByte());
                    Cells[row][col].Walls[(int)EnumMaze.WALL.UP] = Convert.ToBoolean(reader.ReadByte());
                    Cells[row][col].Walls[(int)EnumMaze.WALL.RIGHT] =Convert.ToBoolean(reader.ReadByte());
                    Cells[row][col].Walls[(int)EnumMaze.WALL.DOWN] = Convert.ToBoolean(reader.ReadByte());
                }
            }
            // 状態Load
            Cell.CellSize = reader.ReadInt16();
            // Each stored colour string goes to the settings' CheckValue together with the current
            // setting for that colour.
            Cell.CellColor = BoringMaze.Properties.Settings.Default.CheckValue(reader.ReadString(), BoringMaze.Properties.Settings.Default.CellColor);
            Cell.WallColor = BoringMaze.Properties.Settings.Default.CheckValue(reader.ReadString(), BoringMaze.Properties.Settings.Default.WallColor);
            Cell.SolveColor =BoringMaze.Properties.Settings.Default.CheckValue(reader.ReadString(), BoringMaze.Properties.Settings.Default.SolveColor);
            Cell.StepColor =BoringMaze.Properties.Settings.Default.CheckValue(reader.ReadString(), BoringMaze.Properties.Settings.Default.StepColor);
            Cell.RouteDisp = Convert.ToBoolean(reader.ReadByte());
            Complete = Convert.ToBoolean(reader.ReadByte());

            // Dimension changes only after the whole grid is read. A stream that ends early throws
            // before the static size changes, though Cells has already been replaced.
            Dimension = new Size(width, height);
            // Loading puts the player back on the top-left cell; the position is not stored.
            CurrentCell = Cells[0][0];
        }

        public void Save(BinaryWriter writer)
        {
            // Size情報の記録
            writer.Write(Convert.ToInt16(Dimension.Width));
            // Convert.ToInt16 throws OverflowException for sizes above 32767, keeping the header
            // within the Int16 values Load reads.
            writer.Write(Convert.ToInt16(Dimension.Height));
            // 迷路情報の記録
            // サイズを変更した場合なども、再迷路情報は整合性を保つように記録する
            for(int row=0; row < Dimension.Width; row++)
            {
                for(int col = 0; col < Dimension.Height; col++)
                {
                    writer.Write(Convert.ToByte(Cells[row][col].State));
                    // Each Write(bool) emits one byte, matching the ReadByte calls in Load.
                    writer.Write(Cells[row][col].Walls[(int)EnumMaze.WALL.LEFT]);
                    writer.Write(Cells[row][col].Walls[(int)EnumMaze.WALL.UP]);
                    writer.Write(Cells[row][col].Walls[(int)EnumMaze.WALL.RIGHT]);
                    writer.Write(Cells[row][col].Walls[(int)EnumMaze.WALL.DOWN]);
                }
            }
            // 状態Save
            writer.Write(Convert.ToInt16(Cell.CellSize));
            // Colours are written as strings from the settings' Convert, and Write(string) uses
            // the same length prefix that ReadString in Load expects.
            writer.Write(BoringMaze.Properties.Settings.Default.Convert(Cell.CellColor));
            writer.Write(BoringMaze.Properties.Settings.Default.Convert(Cell.WallColor));
            writer.Write(BoringMaze.Properties.Settings.Default.Convert(Cell.SolveColor));
            writer.Write(BoringMaze.Properties.Settings.Default.Convert(Cell.StepColor));
            writer.Write(Cell.RouteDisp);
            writer.Write(Complete);

        }

        #endregion
    }
}
