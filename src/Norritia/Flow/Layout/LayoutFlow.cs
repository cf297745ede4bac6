using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	/// <summary>
	/// Automatic layouts of the nodes of a diagram
	/// </summary>
	public static partial class LayoutFlow
	{
		public static void HierarchicLayout(AddFlow addflow, float layerDistance, float vertexDistance, Orientation orientation, SizeF margin, int layerWidth)
		{
			throw new NotImplementedException();
		}

		public static void SymmetricLayout(AddFlow addflow, float vertexDistance, SizeF margin, bool a, bool b, bool c, bool animate)
		{
			throw new NotImplementedException();
		}

		public static void TreeLayout(AddFlow addflow, float layerDistance, float vertexDistance, TreeDrawingStyle style, Orientation orientation, SizeF margin)
		{
			throw new NotImplementedException();
		}

		public static void OrthogonalGridLayout(AddFlow addflow, Orientation orientation, SizeF gridSize, int nodeSizeRatio, SizeF margin)
		{
			throw new NotImplementedException();
		}

		public static void SeriesParallelLayout(AddFlow addflow, SPDrawingStyle style, Orientation orientation, float layerDistance, float vertexDistance, SizeF vertexSize, SizeF margin)
		{
			throw new NotImplementedException();
		}
	}
}
