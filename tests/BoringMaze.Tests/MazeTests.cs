using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MazeLibrary;
using Xunit;

// Excavation.Dimension and the Cell sizes are static and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BoringMaze.Tests
{
    public class MazeTests : IDisposable
    {
        const int W = 9, H = 6;
        const int LEFT = (int)EnumMaze.WALL.LEFT, UP = (int)EnumMaze.WALL.UP, RIGHT = (int)EnumMaze.WALL.RIGHT, DOWN = (int)EnumMaze.WALL.DOWN;

        readonly Size _dimension = Excavation.Dimension;
        readonly int _cellSize = Cell.CellSize, _paddingX = Cell.PaddingX, _paddingY = Cell.PaddingY;
        readonly double _dpiScale = Cell.dpiScale;
        readonly IMaze _maze;
        bool _solved;

        // As MainWindow.Generate: the static dimension is set before the maze is made and dug.
        public MazeTests()
        {
            Excavation.Dimension = new Size(W, H);
            _maze = new Excavation();
            _maze.MazeSolveComplete += (s, e) => _solved = true;
            _maze.Initialize(Excavation.Dimension);
            _maze.Generate();
        }

        public void Dispose()
        {
            Excavation.Dimension = _dimension;
            PanelGeometry(_cellSize, _dpiScale, _paddingX, _paddingY);
        }

        IEnumerable<Cell> AllCells => _maze.Cells.SelectMany(column => column);

        // The cell behind a wall: LEFT is Y-1, UP is X-1, RIGHT is Y+1, DOWN is X+1; null past the border.
        Cell Neighbour(Cell cell, int wall)
        {
            int x = cell.X + (wall == UP ? -1 : wall == DOWN ? 1 : 0);
            int y = cell.Y + (wall == LEFT ? -1 : wall == RIGHT ? 1 : 0);
            return (0 <= x && x < W && 0 <= y && y < H) ? _maze.Cells[x][y] : null;
        }

        Cell OpenNeighbour(Cell cell)
            => Enumerable.Range(0, 4).Where(n => !cell.Walls[n]).Select(n => Neighbour(cell, n)).First(n => n != null);

        static void PanelGeometry(int cellSize, double dpiScale, int paddingX, int paddingY)
        {
            Cell.CellSize = cellSize;
            Cell.dpiScale = dpiScale;
            Cell.PaddingX = paddingX;
            Cell.PaddingY = paddingY;
        }

        List<Cell> SolvedRoute()
        {
            _maze.Reset();
            _maze.Solve();
            var route = new List<Cell>();
            _maze.GetChase(route);
            return route;
        }

        [Fact]
        public void GenerateDigsAPerfectMazeWithEntranceAndExit()
        {
            int openings = 0;
            foreach (Cell cell in AllCells)
            {
                for (int wall = 0; wall < 4; wall++)
                {
                    Cell next = Neighbour(cell, wall);
                    if (next == null) { continue; }
                    Assert.Equal(cell.Walls[wall], next.Walls[(wall + 2) % 4]);
                    if (!cell.Walls[wall]) { openings++; }
                }
            }
            Assert.Equal(W * H - 1, openings / 2);

            var reached = new HashSet<Cell> { _maze.Cells[0][0] };
            var queue = new Queue<Cell>(reached);
            while (queue.Count > 0)
            {
                Cell cell = queue.Dequeue();
                for (int wall = 0; wall < 4; wall++)
                {
                    Cell next = Neighbour(cell, wall);
                    if (next != null && !cell.Walls[wall] && reached.Add(next)) { queue.Enqueue(next); }
                }
            }
            Assert.Equal(W * H, reached.Count);
            Assert.False(_maze.Cells[0][0].Walls[UP]);
            Assert.False(_maze.Cells[W - 1][H - 1].Walls[DOWN]);
        }

        [Fact]
        public void SolveGivesARouteFromEntranceToExitThroughOpenWalls()
        {
            List<Cell> route = SolvedRoute();

            Assert.True(_solved);
            Assert.True(_maze.Complete);
            Assert.Same(_maze.Cells[0][0], route.First());
            Assert.Same(_maze.Cells[W - 1][H - 1], route.Last());
            for (int i = 1; i < route.Count; i++)
            {
                Cell from = route[i - 1];
                int wall = Enumerable.Range(0, 4).Single(n => Neighbour(from, n) == route[i]);
                Assert.False(from.Walls[wall]);
            }
            Assert.All(route, cell => Assert.Equal(Cell.CellState.Free, cell.State));

            // A maze with no handler on MazeSolveComplete solves too.
            IMaze unwatched = new Excavation();
            unwatched.Generate();
            unwatched.Solve();
            Assert.True(unwatched.Complete);
        }

        [Fact]
        public void SolveLeavesNoFreeCellOffTheRoute()
        {
            List<Cell> route = SolvedRoute();

            Assert.Equal(route.OrderBy(c => c.X * H + c.Y), AllCells.Where(c => c.State == Cell.CellState.Free).OrderBy(c => c.X * H + c.Y));
        }

        [Fact]
        public void ResetMakesEveryCellFreeAgain()
        {
            SolvedRoute();
            Assert.Contains(AllCells, cell => cell.State == Cell.CellState.Wall);

            _maze.Reset();

            Assert.All(AllCells, cell => Assert.Equal(Cell.CellState.Free, cell.State));
        }

        [Fact]
        public void KeyMovesOnlyThroughOpenWallsWithinTheMaze()
        {
            var keys = new Dictionary<Keys, int> { { Keys.Left, UP }, { Keys.Right, DOWN }, { Keys.Up, LEFT }, { Keys.Down, RIGHT } };
            foreach (Cell cell in AllCells)
            {
                foreach (var key in keys)
                {
                    _maze.CurrentCell = cell;
                    Cell expected = cell.Walls[key.Value] ? null : Neighbour(cell, key.Value);

                    Assert.Equal(expected != null, _maze.Move(key.Key));
                    Assert.Same(expected ?? cell, _maze.CurrentCell);
                }
            }
        }

        [Fact]
        public void EntranceAndExitDoNotLeadOutOfTheMaze()
        {
            _maze.CurrentCell = _maze.Cells[0][0];
            Assert.False(_maze.Move(Keys.Left));
            Assert.Same(_maze.Cells[0][0], _maze.CurrentCell);

            _maze.CurrentCell = _maze.Cells[W - 1][H - 1];
            Assert.False(_maze.Move(Keys.Right));
            Assert.Same(_maze.Cells[W - 1][H - 1], _maze.CurrentCell);
        }

        [Fact]
        public void GetCellMapsPanelPixelsToCells()
        {
            // At 125 % a 6-pixel cell is drawn (int)(6 * 1.25) = 7 pixels wide.
            PanelGeometry(6, 1.25, 10, 20);

            Assert.Same(_maze.Cells[0][0], _maze.GetCell(10, 20));
            Assert.Same(_maze.Cells[W - 1][2], _maze.GetCell(10 + (W - 1) * 7 + 3, 20 + 2 * 7 + 3));
            Assert.Same(_maze.Cells[W - 1][H - 1], _maze.GetCell(10 + W * 7 - 1, 20 + H * 7 - 1));
            Assert.Null(_maze.GetCell(9, 25));
            Assert.Null(_maze.GetCell(15, 19));
            Assert.Null(_maze.GetCell(10 + W * 7, 25));
            Assert.Null(_maze.GetCell(15, 20 + H * 7));
        }

        [Fact]
        public void ClickMovesToAnOpenNeighbourOrNextToTheTrace()
        {
            PanelGeometry(10, 1.0, 0, 0);
            Func<Cell, bool> click = cell => _maze.Move(cell.X * 10 + 5, cell.Y * 10 + 5, new List<Cell> { _maze.Cells[0][0] });

            Cell start = _maze.Cells[W - 1][H - 1];
            Cell open = OpenNeighbour(start);
            _maze.CurrentCell = start;
            Assert.True(click(open));
            Assert.Same(open, _maze.CurrentCell);

            Cell besideTrace = OpenNeighbour(_maze.Cells[0][0]);
            _maze.CurrentCell = start;
            Assert.True(click(besideTrace));
            Assert.Same(besideTrace, _maze.CurrentCell);

            _maze.CurrentCell = start;
            Cell far = _maze.Cells[W / 2][H / 2];
            Assert.False(click(far));
            Assert.Same(start, _maze.CurrentCell);
        }
    }
}
