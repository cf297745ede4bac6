using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Norritia.Flow
{
	public partial class AddFlow
	{
		/// <summary>
		/// Returns an EMF metafile of the diagram, or of the selected items when selectedOnly is
		/// true; the grid is drawn with the background
		/// </summary>
		public Metafile ExportMetafile(bool selectedOnly, bool cropToItems, bool drawBackground)
		{
			return ExportMetafile(selectedOnly, cropToItems, drawBackground, drawBackground);
		}

		/// <summary>
		/// Returns an EMF metafile of the diagram at 100% and the screen's resolution, or of the
		/// selected items when selectedOnly is true. Its frame is the box around the drawing when
		/// cropToItems is true, else it runs from the diagram's origin to the right and bottom of
		/// the drawing. drawBackground fills the frame with BackColor, drawGrid draws the grid
		/// over it as the control does (when GridDraw is true).
		/// </summary>
		public Metafile ExportMetafile(bool selectedOnly, bool cropToItems, bool drawBackground, bool drawGrid)
		{
			float k = ScreenDpi / UnitsPerInch(pageUnit);
			using (Canvas canvas = new Canvas(k))
			{
				DrawDiagram(canvas, selectedOnly);
				Rectangle frame = canvas.Frame(cropToItems);
				if (drawGrid && gridDraw)
					canvas.DrawUnder(() => DrawGrid(canvas, new RectangleF(frame.X / k, frame.Y / k, frame.Width / k, frame.Height / k), k));
				return canvas.ToMetafile(frame, ScreenDpi, drawBackground ? BackColor : Color.Transparent);
			}
		}
	}
}
