namespace Norritia.RouteFlow
{
	/// <summary>
	/// Specifies the method to use for
	/// specifying from where (position and angle) a route is computed
	/// </summary>
	public enum StartingMethod
	{
		/// <summary>
		/// A route can "start" from any side
		/// </summary>
		AllSides = 0,
		/// <summary>
		/// The two best sides (angle/position) will be the starting sides
		/// </summary>
		TwoBestSides,
		/// <summary>
		/// The two best SIDES (angle) that are vertical will be the starting sides
		/// </summary>
		VerticalSides,
		/// <summary>
		/// The two best SIDES (angle) that are horizontal will be the starting sides
		/// </summary>
		HorizontalSides,
		/// <summary>
		/// The best vertical side
		/// </summary>
		BestVerticalSide,
		/// <summary>
		/// The best horizontal side
		/// </summary>
		BestHorizontalSide,
		/// <summary>
		/// The LEFT side of the shape is the only starting side.
		/// </summary>
		LeftSide,
		/// <summary>
		/// The TOP side of the shape is the only starting side.
		/// </summary>
		TopSide,
		/// <summary>
		/// The RIGHT side of the shape is the only starting side.
		/// </summary>
		RightSide,
		/// <summary>
		/// The BOTTOM side of the shape is the only starting side.
		/// </summary>
		BottomSide
	}
}
