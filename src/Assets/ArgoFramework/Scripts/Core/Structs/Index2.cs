namespace Assets.ArgoFramework.Scripts.Core.Structs
{
    /// <summary>
    /// A pair of integers, e.g. a size in pixels or a cell of a grid.
    /// </summary>
    public struct Index2
    {
        public int X;
        public int Y;

        public Index2(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
