using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		public static void HierarchicLayout(AddFlow addflow, float layerDistance, float vertexDistance, Orientation orientation, SizeF margin, int layerWidth)
		{
			throw new NotImplementedException();
		}
	}
}
