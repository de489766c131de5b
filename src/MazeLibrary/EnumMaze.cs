namespace MazeLibrary
{
    public static class EnumMaze
    {
        // Cell.Walls の添字（X軸とY軸の方向が逆になってる）
        public enum WALL
        {
            LEFT = 0,   // Y-1
            UP = 1,
            RIGHT = 2,  // Y+1
            DOWN = 3    // X+1
        }
    }
}
