namespace Norritia.AlgoFlow
{
    /// <summary>
    /// Indicates pathfinding element status
    /// </summary>
    public enum ShortedPathStatus
    {
        /// <summary>
        /// This element is not part of the shortest path
        /// </summary>
        NotInList,
        /// <summary>
        /// This element is the last element computed
        /// </summary>
        NowInList,
        /// <summary>
        /// This element is part of the shortest path
        /// </summary>
        WasInList
    };

}
