using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		public static void OrthogonalGridLayout(AddFlow addflow, Orientation orientation, SizeF gridSize, int nodeSizeRatio, SizeF margin)
		{
			throw new NotImplementedException();
		}
	}
}
