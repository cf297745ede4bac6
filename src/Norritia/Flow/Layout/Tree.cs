using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		public static void TreeLayout(AddFlow addflow, float layerDistance, float vertexDistance, TreeDrawingStyle style, Orientation orientation, SizeF margin)
		{
			throw new NotImplementedException();
		}
	}
}
