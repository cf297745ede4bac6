using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		public static void SeriesParallelLayout(AddFlow addflow, SPDrawingStyle style, Orientation orientation, float layerDistance, float vertexDistance, SizeF vertexSize, SizeF margin)
		{
			throw new NotImplementedException();
		}
	}
}
