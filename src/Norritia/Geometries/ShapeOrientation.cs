namespace Norritia.Geometries
{
	/// <summary>
	/// Specifies an orientation
	/// </summary>
	public enum ShapeOrientation
	{
		/// <summary>
		/// 0 degree orientation
		/// </summary>
		so_0 = 0,
		/// <summary>
		/// 90 degree orientation
		/// </summary>
		so_90,
		/// <summary>
		/// 180 degree orientation
		/// </summary>
		so_180,
		/// <summary>
		/// 270 degree orientation
		/// </summary>
		so_270
	}
}
