namespace Norritia.Flow.Layout
{
	/// <summary>
	/// Automatic layouts of the nodes of a diagram
	/// </summary>
	public static partial class LayoutFlow
	{
	}
}
