using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Norritia.Geometries
{
	/// <summary>
	/// Builds the predefined node shapes and link arrow heads as <see cref="GraphicsPath"/> objects.
	/// Every call returns a new path that the caller owns (and may transform or dispose).
	/// </summary>
	public static class PredefinedGeometry
	{
		/// <summary>
		/// Returns the path of a predefined node shape in its default orientation
		/// (same as <c>GetNodePath(style, ShapeOrientation.so_0)</c>).
		/// </summary>
		/// <param name="style">Node shape.</param>
		/// <returns>A new path whose bounds are the square (0,0)-(100,100).</returns>
		public static GraphicsPath GetNodePath(NodeShapeStyle style)
		{
			return GetNodePath(style, ShapeOrientation.so_0);
		}

		/// <summary>
		/// Returns the path of a predefined node shape. The shape is built in the square
		/// (0,0)-(100,100) (y pointing down) and its bounds fill that square, so that the
		/// control can map the path bounds onto the node rectangle. Outlines are closed
		/// figures; inner strokes (e.g. the side bars of PredefinedProcess, the cross of Or)
		/// are extra open figures of the same path.
		/// </summary>
		/// <param name="style">Node shape.</param>
		/// <param name="orientation">Clockwise rotation of the shape (0, 90, 180 or 270 degrees)
		/// about the centre (50,50) of the square; the result stays in the same square.</param>
		/// <returns>A new path.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Unknown style or orientation.</exception>
		public static GraphicsPath GetNodePath(NodeShapeStyle style, ShapeOrientation orientation)
		{
			if (orientation < ShapeOrientation.so_0 || orientation > ShapeOrientation.so_270)
				throw new ArgumentOutOfRangeException("orientation");
			// Winding: should the whole path be filled, the implicitly closed inner arcs
			// (DirectAccessStorage, MagneticDisk) turn the same way as the outline and leave no hole.
			GraphicsPath p = new GraphicsPath(FillMode.Winding);
			switch (style)
			{
				case NodeShapeStyle.Process:
				case NodeShapeStyle.Rectangle:
					p.AddRectangle(new RectangleF(0, 0, 100, 100));
					break;
				case NodeShapeStyle.AlternateProcess:
					RoundRect(p, 12);
					break;
				case NodeShapeStyle.RoundRect:
					RoundRect(p, 25);
					break;
				case NodeShapeStyle.Card:
					Polygon(p, 20, 0, 100, 0, 100, 100, 0, 100, 0, 20);
					break;
				case NodeShapeStyle.Collate:
					Polygon(p, 0, 0, 100, 0, 50, 50);
					Polygon(p, 50, 50, 100, 100, 0, 100);
					break;
				case NodeShapeStyle.Connector:
				case NodeShapeStyle.Ellipse:
					p.AddEllipse(0, 0, 100, 100);
					break;
				case NodeShapeStyle.Data:
					Polygon(p, 20, 0, 100, 0, 80, 100, 0, 100);
					break;
				case NodeShapeStyle.Decision:
				case NodeShapeStyle.Losange:
					Polygon(p, 50, 0, 100, 50, 50, 100, 0, 50);
					break;
				case NodeShapeStyle.Sort:
					Polygon(p, 50, 0, 100, 50, 50, 100, 0, 50);
					Lines(p, 0, 50, 100, 50);
					break;
				case NodeShapeStyle.Delay:
					p.AddLine(0, 0, 50, 0);
					p.AddArc(0, 0, 100, 100, 270, 180);
					p.AddLine(50, 100, 0, 100);
					p.CloseFigure();
					break;
				case NodeShapeStyle.DirectAccessStorage:
					// horizontal cylinder, its end face seen on the right
					p.AddLine(15, 0, 85, 0);
					p.AddArc(70, 0, 30, 100, 270, 180);
					p.AddLine(85, 100, 15, 100);
					p.AddArc(0, 0, 30, 100, 90, 180);
					p.CloseFigure();
					p.StartFigure();
					p.AddArc(70, 0, 30, 100, 90, 180);
					break;
				case NodeShapeStyle.Display:
					p.AddLines(Pts(0, 50, 20, 0, 80, 0));
					p.AddArc(60, 0, 40, 100, 270, 180);
					p.AddLine(80, 100, 20, 100);
					p.CloseFigure();
					break;
				case NodeShapeStyle.Document:
					Sheet(p, 0, 0, 100);
					break;
				case NodeShapeStyle.MultiDocument:
					// the two sheets behind only show an L-shaped strip above and right of the front one
					Polygon(p, 20, 10, 20, 0, 100, 0, 100, 72, 90, 72, 90, 10);
					Polygon(p, 10, 20, 10, 10, 90, 10, 90, 82, 80, 82, 80, 20);
					Sheet(p, 0, 20, 80);
					break;
				case NodeShapeStyle.Extract:
				case NodeShapeStyle.Triangle:
					Polygon(p, 50, 0, 100, 100, 0, 100);
					break;
				case NodeShapeStyle.Merge:
					Polygon(p, 0, 0, 100, 0, 50, 100);
					break;
				case NodeShapeStyle.TriangleRectangle:
					// right triangle, right angle at the bottom left
					Polygon(p, 0, 0, 100, 100, 0, 100);
					break;
				case NodeShapeStyle.Hexagon:
					Polygon(p, 25, 0, 75, 0, 100, 50, 75, 100, 25, 100, 0, 50);
					break;
				case NodeShapeStyle.Preparation:
					Polygon(p, 20, 0, 80, 0, 100, 50, 80, 100, 20, 100, 0, 50);
					break;
				case NodeShapeStyle.Octogon:
					const float c = 29.29f; // 100 / (2 + sqrt 2): regular when the node is square
					Polygon(p, c, 0, 100 - c, 0, 100, c, 100, 100 - c, 100 - c, 100, c, 100, 0, 100 - c, 0, c);
					break;
				case NodeShapeStyle.Pentagon:
					// regular pentagon, point up, stretched to the square
					Polygon(p, 50, 0, 100, 38.2f, 80.9f, 100, 19.1f, 100, 0, 38.2f);
					break;
				case NodeShapeStyle.InternalStorage:
					p.AddRectangle(new RectangleF(0, 0, 100, 100));
					Lines(p, 15, 0, 15, 100);
					Lines(p, 0, 15, 100, 15);
					break;
				case NodeShapeStyle.PredefinedProcess:
					p.AddRectangle(new RectangleF(0, 0, 100, 100));
					Lines(p, 10, 0, 10, 100);
					Lines(p, 90, 0, 90, 100);
					break;
				case NodeShapeStyle.MagneticDisk:
					// vertical cylinder: top face drawn as a full ellipse
					p.AddArc(0, 0, 100, 30, 180, 180);
					p.AddArc(0, 70, 100, 30, 0, 180);
					p.CloseFigure();
					p.StartFigure();
					p.AddArc(0, 0, 100, 30, 0, 180);
					break;
				case NodeShapeStyle.ManualInput:
					Polygon(p, 0, 20, 100, 0, 100, 100, 0, 100);
					break;
				case NodeShapeStyle.ManualOperation:
					Polygon(p, 0, 0, 100, 0, 80, 100, 20, 100);
					break;
				case NodeShapeStyle.OffPageConnection:
					Polygon(p, 0, 0, 100, 0, 100, 75, 50, 100, 0, 75);
					break;
				case NodeShapeStyle.ProcessIso9000:
					// process step drawn as a pointed box (flow towards the right)
					Polygon(p, 0, 0, 80, 0, 100, 50, 80, 100, 0, 100);
					break;
				case NodeShapeStyle.Transport:
					// block arrow pointing right
					Polygon(p, 0, 25, 60, 25, 60, 0, 100, 50, 60, 100, 60, 75, 0, 75);
					break;
				case NodeShapeStyle.Or:
					p.AddEllipse(0, 0, 100, 100);
					Lines(p, 50, 0, 50, 100);
					Lines(p, 0, 50, 100, 50);
					break;
				case NodeShapeStyle.SummingJunction:
					const float a = 50 - 35.355f, b = 50 + 35.355f; // points of the circle at 45 degrees
					p.AddEllipse(0, 0, 100, 100);
					Lines(p, a, a, b, b);
					Lines(p, b, a, a, b);
					break;
				case NodeShapeStyle.OrGate:
					// logic OR gate, output on the right; all control points lie inside the square
					p.AddBeziers(Pts(0, 0, 50, 0, 85, 20, 100, 50, 85, 80, 50, 100, 0, 100, 20, 70, 20, 30, 0, 0));
					p.CloseFigure();
					break;
				case NodeShapeStyle.PunchedTape:
					AddSine(p, 0, 100, 10, 10);
					AddSine(p, 100, 0, 90, -10);
					p.CloseFigure();
					break;
				case NodeShapeStyle.SequentialAccessStorage:
					// tape reel: circle with a tail along the bottom to the right
					p.AddEllipse(0, 0, 100, 100);
					Lines(p, 50, 100, 100, 100);
					break;
				case NodeShapeStyle.StoredData:
					// convex left side, concave right side
					p.AddLine(15, 0, 100, 0);
					p.AddArc(85, 0, 30, 100, 270, -180);
					p.AddLine(100, 100, 15, 100);
					p.AddArc(0, 0, 30, 100, 90, 180);
					p.CloseFigure();
					break;
				case NodeShapeStyle.Termination:
					// pill: half-ellipse ends, 20% of the width each
					p.AddLine(20, 0, 80, 0);
					p.AddArc(60, 0, 40, 100, 270, 180);
					p.AddLine(80, 100, 20, 100);
					p.AddArc(0, 0, 40, 100, 90, 180);
					p.CloseFigure();
					break;
				default:
					p.Dispose();
					throw new ArgumentOutOfRangeException("style");
			}
			return Rotate(p, orientation);
		}

		/// <summary>
		/// Returns the path of a link arrow head, in the arrow's own frame:
		/// the tip (the point that touches the node) is at (0,0) and the link arrives from
		/// the negative X side, so the head lies in x = -length..0 and y = -halfWidth..+halfWidth.
		/// The drawing code rotates the path by the direction of the link's last segment and
		/// translates it to the link end point. Closed figures are meant to be filled
		/// (with the link's FillColor) and stroked; open figures are strokes only.
		/// </summary>
		/// <remarks>
		/// None: empty path. Circle: closed circle of diameter <paramref name="length"/> touching
		/// the tip (halfWidth unused). Arrow, ClosedFork: closed triangle. Arrow2: closed triangle
		/// with a concave back (notch at 30% of the length). Fork: two open strokes from the tip back
		/// to (-length, ±halfWidth). OpenedArrow: open chevron through the tip. Losange: closed
		/// diamond. HalfArrow: closed half triangle on the -y side (y = -halfWidth..0).
		/// OpenedHalfArrow: its open barb. ER styles are open strokes along the axis from -length:
		/// Many: crow's foot (three prongs from (-length,0) to the tip side); One: bar across at
		/// -length/2; OneOrMany: bar plus crow's foot; ManyOptional, OneOptional: an open circle
		/// at the back (diameter min(0.4 length, 2 halfWidth)) followed by the crow's foot or bar.
		/// </remarks>
		/// <param name="style">Arrow style.</param>
		/// <param name="length">Length of the head along the link.</param>
		/// <param name="halfWidth">Half of the head width, across the link.</param>
		/// <returns>A new path.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Unknown style.</exception>
		public static GraphicsPath GetLinkArrowStyle(LinkArrowStyle style, float length, float halfWidth)
		{
			float l = length, w = halfWidth, d = Math.Min(0.4f * l, 2 * w);
			GraphicsPath p = new GraphicsPath();
			switch (style)
			{
				case LinkArrowStyle.None:
					break;
				case LinkArrowStyle.Circle:
					p.AddEllipse(-l, -l / 2, l, l);
					break;
				case LinkArrowStyle.Arrow:
				case LinkArrowStyle.ClosedFork:
					Polygon(p, 0, 0, -l, -w, -l, w);
					break;
				case LinkArrowStyle.Arrow2:
					Polygon(p, 0, 0, -l, -w, -0.7f * l, 0, -l, w);
					break;
				case LinkArrowStyle.Fork:
					Lines(p, 0, 0, -l, -w);
					Lines(p, 0, 0, -l, w);
					break;
				case LinkArrowStyle.OpenedArrow:
					Lines(p, -l, -w, 0, 0, -l, w);
					break;
				case LinkArrowStyle.Losange:
					Polygon(p, 0, 0, -l / 2, -w, -l, 0, -l / 2, w);
					break;
				case LinkArrowStyle.HalfArrow:
					Polygon(p, 0, 0, -l, -w, -l, 0);
					break;
				case LinkArrowStyle.OpenedHalfArrow:
					Lines(p, -l, -w, 0, 0);
					break;
				case LinkArrowStyle.Many:
					CrowFoot(p, -l, w);
					break;
				case LinkArrowStyle.ManyOptional:
					OpenCircle(p, -l, d);
					CrowFoot(p, d - l, w);
					break;
				case LinkArrowStyle.One:
					Lines(p, -l, 0, 0, 0);
					Lines(p, -l / 2, -w, -l / 2, w);
					break;
				case LinkArrowStyle.OneOptional:
					OpenCircle(p, -l, d);
					Lines(p, d - l, 0, 0, 0);
					Lines(p, (d - l) / 2, -w, (d - l) / 2, w);
					break;
				case LinkArrowStyle.OneOrMany:
					Lines(p, -l, 0, -l / 2, 0);
					Lines(p, -0.75f * l, -w, -0.75f * l, w);
					CrowFoot(p, -l / 2, w);
					break;
				default:
					p.Dispose();
					throw new ArgumentOutOfRangeException("style");
			}
			return p;
		}

		// Converts a flat list x0, y0, x1, y1, ... into points.
		private static PointF[] Pts(params float[] xy)
		{
			PointF[] pts = new PointF[xy.Length / 2];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = new PointF(xy[2 * i], xy[2 * i + 1]);
			return pts;
		}

		// Adds a closed polygon (new figure) given as x0, y0, x1, y1, ...
		private static void Polygon(GraphicsPath p, params float[] xy)
		{
			p.AddPolygon(Pts(xy));
		}

		// Adds an open polyline (new figure) given as x0, y0, x1, y1, ...
		private static void Lines(GraphicsPath p, params float[] xy)
		{
			p.StartFigure();
			p.AddLines(Pts(xy));
		}

		// Rounded rectangle filling the square; r = corner radius.
		private static void RoundRect(GraphicsPath p, float r)
		{
			float d = 2 * r, e = 100 - d;
			p.AddArc(0, 0, d, d, 180, 90);
			p.AddArc(e, 0, d, d, 270, 90);
			p.AddArc(e, e, d, d, 0, 90);
			p.AddArc(0, e, d, d, 90, 90);
			p.CloseFigure();
		}

		// Document sheet in the square (x, y)-(x + s, y + s) with a wavy bottom edge,
		// lower on the left and higher on the right.
		private static void Sheet(GraphicsPath p, float x, float y, float s)
		{
			float mid = y + 0.9f * s;
			p.StartFigure();
			p.AddLines(Pts(x, mid, x, y, x + s, y, x + s, mid));
			AddSine(p, x + s, x, mid, -0.1f * s);
			p.CloseFigure();
		}

		// Control points of the cubic Bézier approximating sin(u) for u in [0, pi/2].
		private static readonly float[] QuarterX = { 0f, 0.5122866f, 1.0023137f, (float)(Math.PI / 2) };
		private static readonly float[] QuarterY = { 0f, 0.5122866f, 1f, 1f };

		// Appends one period of y = mid + amp * sin(t), t = 0..2 pi, x going linearly from x0 to x1,
		// as four Béziers whose control points stay inside the bounds of the curve.
		private static void AddSine(GraphicsPath p, float x0, float x1, float mid, float amp)
		{
			PointF[] pts = new PointF[13];
			for (int q = 0; q < 4; q++)
			{
				bool falling = (q & 1) == 1;
				for (int j = 0; j < 4; j++)
				{
					int k = falling ? 3 - j : j;
					double t = q * Math.PI / 2 + (falling ? Math.PI / 2 - QuarterX[k] : QuarterX[k]);
					float s = q >= 2 ? -QuarterY[k] : QuarterY[k];
					pts[3 * q + j] = new PointF((float)(x0 + (x1 - x0) * t / (2 * Math.PI)), mid + amp * s);
				}
			}
			p.AddBeziers(pts);
		}

		// Crow's foot: prongs from (x,0) to (0,-w), (0,0) and (0,w).
		private static void CrowFoot(GraphicsPath p, float x, float w)
		{
			Lines(p, 0, -w, x, 0, 0, w);
			Lines(p, x, 0, 0, 0);
		}

		// Open (stroke only) circle of diameter d on the axis, starting at x
		// (two half arcs: a single 360 degree arc may come back as a closed figure).
		private static void OpenCircle(GraphicsPath p, float x, float d)
		{
			p.StartFigure();
			p.AddArc(x, -d / 2, d, d, 180, 180);
			p.AddArc(x, -d / 2, d, d, 0, 180);
		}

		// Rotates the path clockwise by the orientation about (50,50), exactly (quarter turns).
		private static GraphicsPath Rotate(GraphicsPath p, ShapeOrientation orientation)
		{
			int turns = (int)orientation;
			if (turns == 0 || p.PointCount == 0)
				return p;
			PointF[] pts = p.PathPoints;
			for (int i = 0; i < pts.Length; i++)
			{
				float x = pts[i].X - 50, y = pts[i].Y - 50;
				for (int n = 0; n < turns; n++)
				{
					float t = x;
					x = -y;
					y = t;
				}
				pts[i] = new PointF(x + 50, y + 50);
			}
			GraphicsPath r = new GraphicsPath(pts, p.PathTypes, p.FillMode);
			p.Dispose();
			return r;
		}
	}
}
