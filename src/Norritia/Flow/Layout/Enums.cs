namespace Norritia.Flow.Layout
{
	/// <summary>
	/// The side where a layout puts the sources or the root
	/// </summary>
	public enum Orientation
	{
		/// <summary>Top: the drawing goes down</summary>
		North,
		/// <summary>Right: the drawing goes left</summary>
		East,
		/// <summary>Bottom: the drawing goes up</summary>
		South,
		/// <summary>Left: the drawing goes right</summary>
		West
	}

	/// <summary>
	/// How a tree is drawn
	/// </summary>
	public enum TreeDrawingStyle
	{
		/// <summary>Depths on parallel lines, parents centred over their children</summary>
		Layered,
		/// <summary>The root at the centre, depths on concentric circles</summary>
		Radial
	}

	/// <summary>
	/// How a series-parallel graph is drawn
	/// </summary>
	public enum SPDrawingStyle
	{
		/// <summary>Links as horizontal and vertical segments meeting on buses at forks and joins</summary>
		BusOrthogonal,
		/// <summary>Links as straight lines</summary>
		StraightLine,
		/// <summary>Each node a bar across its branches, links as straight segments</summary>
		Visibility
	}
}
