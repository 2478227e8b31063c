namespace Assets.ArgoFramework.Scripts.Core.UniqueTurnIndices
{
    /// <summary>
    /// Gives numbers that are unique for the run of the application, in increasing order.
    /// </summary>
    public class UniqueTurnIndexFactory
    {
        public static readonly UniqueTurnIndexFactory Instance = new UniqueTurnIndexFactory();

        private long last;

        public long GetUniqueTurn()
        {
            return ++last;
        }
    }
}
