using System;
using System.Drawing;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		public static void SymmetricLayout(AddFlow addflow, float vertexDistance, SizeF margin, bool a, bool b, bool c, bool animate)
		{
			throw new NotImplementedException();
		}
	}
}
