using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Norritia.Geometries;

namespace Norritia.Flow
{
	/// <summary>
	/// The drawing of the diagram: the grid, the items in z-order, the pins and the selection
	/// handles; and the lines of the links, curves flattened.
	/// </summary>
	public partial class AddFlow
	{
		/// <summary>The arrow drawn where a link's arrow path is null</summary>
		private static readonly GraphicsPath DefaultArrow = PredefinedGeometry.GetLinkArrowStyle(LinkArrowStyle.Arrow, 8, 4);

		/// <summary>Space around the points of a link that its arrows and jumps may cover</summary>
		private const float LinkMargin = 16;

		/// <summary>Distance from the ends of a quarter circle's Bezier control points, in radii</summary>
		private const float Kappa = 0.5523f;

		/// <summary>Paints the grid, the items, the pins, the selection handles and the mouse feedback</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (scrollRangeDirty)
				UpdateScrollRange();
			Graphics g = e.Graphics;
			GraphicsState state = g.Save();
			SetViewTransform(g);
			float k = PixelsPerUnit;
			PointF o = PointToAddFlow(e.ClipRectangle.Location);
			RectangleF clip = new RectangleF(o.X, o.Y, e.ClipRectangle.Width / k, e.ClipRectangle.Height / k);
			if (gridDraw)
				DrawGrid(new Canvas(g), clip, k);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			DrawItems(new Canvas(g), false, clip);
			using (Pen pen = new Pen(pinDrawColor, 1 / k))
			{
				foreach (Item item in items)
				{
					Node node = item as Node;
					if (node != null && node.Pins != null && (node.IsInLinkable || node.IsOutLinkable) && clip.IntersectsWith(Inflate(node.Bounds, pinSize)))
						DrawPins(g, node, pen);
				}
			}
			foreach (Item item in selectedItems)
				DrawHandles(g, item, k);
			DrawMouseFeedback(g);
			g.Restore(state);
			base.OnPaint(e);
		}

		/// <summary>
		/// Draws the items in z-order, without grid, pins or handles, onto a canvas already set
		/// to diagram coordinates; only the selected items when selectedOnly is true.
		/// </summary>
		internal void DrawDiagram(Canvas g, bool selectedOnly)
		{
			DrawItems(g, selectedOnly, g.ClipBounds);
		}

		/// <summary>Draws the items that reach into clip, in z-order</summary>
		private void DrawItems(Canvas g, bool selectedOnly, RectangleF clip)
		{
			List<PointF[]> lines = canShowJumps ? new List<PointF[]>() : null;
			foreach (Item item in items)
			{
				Link link = item as Link;
				PointF[] pts = link == null ? null : link.GetPathPoints();
				bool drawn = !selectedOnly || item.isSelected;
				if (drawn && link != null)
				{
					if (pts.Length >= 2 && clip.IntersectsWith(LinkDrawBounds(g, link, pts)))
						DrawOrHandOver(g, item, pts, lines);
				}
				else if (drawn && clip.IntersectsWith(Inflate(((BoxItem)item).Bounds, item.ShadowSize.Width + item.ShadowSize.Height + item.Thickness)))
					DrawOrHandOver(g, item, null, null);
				if (lines != null && pts != null)
					lines.Add(pts);
			}
		}

		/// <summary>Draws an item, or hands it to the OwnerDraw event when IsOwnerDraw</summary>
		private void DrawOrHandOver(Canvas g, Item item, PointF[] pts, List<PointF[]> earlierLines)
		{
			if (item.IsOwnerDraw)
				g.DrawBy(Inflate(GetItemBounds(item), LinkMargin), gr => FireOwnerDraw(gr, item));
			else if (pts != null)
				DrawLink(g, (Link)item, pts, earlierLines);
			else
				DrawBox(g, (BoxItem)item);
		}

		#region Grid, pins and handles

		/// <summary>Draws the grid over clip in GridStyle, GridColor and GridSize</summary>
		private void DrawGrid(Canvas g, RectangleF clip, float k)
		{
			float sx = gridSize.Width, sy = gridSize.Height, px = 1 / k;
			if (sx * k < 4 || sy * k < 4)
				return;
			float x0 = (float)Math.Floor(clip.Left / sx) * sx, y0 = (float)Math.Floor(clip.Top / sy) * sy;
			if (gridStyle == GridStyle.Lines || gridStyle == GridStyle.Ruled)
			{
				using (Pen pen = new Pen(gridColor, px))
				{
					if (gridStyle == GridStyle.Ruled)
						pen.DashStyle = DashStyle.Dot;
					// From grid lines, so that the dots of Ruled stay in step between repaints
					for (float x = x0; x <= clip.Right; x += sx)
						g.DrawLine(pen, x, y0, x, clip.Bottom);
					for (float y = y0; y <= clip.Bottom; y += sy)
						g.DrawLine(pen, x0, y, clip.Right, y);
				}
				return;
			}
			// Dot: one pixel; Dots: two; Point: three; Cross: five pixels across both ways
			float d = gridStyle == GridStyle.Dot ? 1 : gridStyle == GridStyle.Dots ? 2 : gridStyle == GridStyle.Point ? 3 : 5;
			float h = (float)Math.Floor(d / 2) * px;
			List<RectangleF> marks = new List<RectangleF>();
			for (float x = x0; x <= clip.Right; x += sx)
			{
				for (float y = y0; y <= clip.Bottom; y += sy)
				{
					if (gridStyle == GridStyle.Cross)
					{
						marks.Add(new RectangleF(x - h, y, d * px, px));
						marks.Add(new RectangleF(x, y - h, px, d * px));
					}
					else
						marks.Add(new RectangleF(x - h, y - h, d * px, d * px));
				}
			}
			if (marks.Count > 0)
			{
				using (Brush brush = new SolidBrush(gridColor))
					g.FillRectangles(brush, marks.ToArray());
			}
		}

		/// <summary>Draws the pins of a node: discs of PinSize filled from PinColor1 to PinColor2</summary>
		private void DrawPins(Graphics g, Node node, Pen pen)
		{
			for (int i = 0; i < node.Pins.Count; i++)
			{
				PointF p = node.GetPinPoint(i);
				RectangleF r = new RectangleF(p.X - pinSize / 2, p.Y - pinSize / 2, pinSize, pinSize);
				using (Brush brush = new LinearGradientBrush(r, pinColor1, pinColor2, LinearGradientMode.ForwardDiagonal))
					g.FillEllipse(brush, r);
				g.DrawEllipse(pen, r);
			}
		}

		/// <summary>
		/// Draws the selection handles of an item in HandleColor2, and a dotted frame around the
		/// captions it highlights
		/// </summary>
		private void DrawHandles(Graphics g, Item item, float k)
		{
			float s = HandleSize / k;
			using (Brush brush = new SolidBrush(handleColor2))
			using (Pen pen = new Pen(Color.Black, 1 / k))
			{
				foreach (PointF p in GetHandlePoints(item))
				{
					g.FillRectangle(brush, p.X - s / 2, p.Y - s / 2, s, s);
					g.DrawRectangle(pen, p.X - s / 2, p.Y - s / 2, s, s);
				}
				Node node = item as Node;
				Link link = item as Link;
				if ((node != null && node.IsCaptionsHilighted) || (link != null && link.IsCaptionsHilighted))
				{
					pen.Color = handleColor2;
					pen.DashStyle = DashStyle.Dot;
					foreach (Caption caption in item.captions)
						g.DrawRectangle(pen, caption.Location.X, caption.Location.Y, caption.Size.Width, caption.Size.Height);
				}
			}
		}

		#endregion

		#region Nodes and captions

		/// <summary>Draws a node or a caption: shadow, fill, outline, image and text</summary>
		private void DrawBox(Canvas g, BoxItem box)
		{
			RectangleF r = box.Bounds;
			ShapeFamily family = box.ShapeFamily;
			bool fill = family != ShapeFamily.Frame && family != ShapeFamily.Label;
			bool outline = family != ShapeFamily.Plain && family != ShapeFamily.Label && box.DrawColor.A != 0;
			if (fill || outline)
			{
				using (GraphicsPath path = box.GetShapePath())
				{
					DrawShadow(g, box, path);
					if (fill && r.Width > 0 && r.Height > 0)
					{
						using (Brush brush = box.FillColor == box.GradientColor ? (Brush)new SolidBrush(box.FillColor) : new LinearGradientBrush(r, box.FillColor, box.GradientColor, box.GradientMode))
							g.FillPath(brush, path);
					}
					if (outline)
					{
						using (Pen pen = ItemPen(box))
							g.DrawPath(pen, path);
					}
				}
			}
			if (!string.IsNullOrEmpty(box.Text) || box.Image != null)
				DrawContent(g, box, r);
		}

		/// <summary>
		/// Draws the image of a box item at ImagePosition inside ImageMargin, and its text at
		/// TextPosition inside TextMargin; InsideTop puts the image in the space below the text
		/// </summary>
		private void DrawContent(Canvas g, BoxItem box, RectangleF r)
		{
			string text = box.Text;
			using (Font font = DiagramFont(box.Font))
			{
				RectangleF textRect = RectangleF.Empty;
				if (!string.IsNullOrEmpty(text))
				{
					SizeF size = g.MeasureString(text, font, new SizeF(Math.Max(1, r.Width - box.TextMargin.Horizontal), 100000));
					textRect = Align(r, box.TextMargin, size, box.TextPosition);
				}
				if (box.Image != null)
				{
					RectangleF area = box.TextPosition == TextPosition.InsideTop && !textRect.IsEmpty ? RectangleF.FromLTRB(r.Left, textRect.Bottom, r.Right, r.Bottom) : r;
					float unit = UnitsPerInch(pageUnit) / ScreenDpi;
					g.DrawImage(box.Image, Align(area, box.ImageMargin, new SizeF(box.Image.Width * unit, box.Image.Height * unit), (TextPosition)box.ImagePosition, true));
				}
				if (!textRect.IsEmpty)
					DrawText(g, box, font, text, textRect, box.TextPosition);
			}
		}

		/// <summary>Draws the shadow of a shape in ShadowColor: shifted by ShadowSize (RightBottom) or lying flat under it (Ground)</summary>
		private static void DrawShadow(Canvas g, BoxItem box, GraphicsPath path)
		{
			if (box.ShadowStyle == ShadowStyle.NoShadow || box.Size.Height <= 0)
				return;
			Size s = box.ShadowSize;
			float bottom = box.Bounds.Bottom, f = 2f * s.Height / box.Size.Height;
			// Ground squeezes the shape into a band of twice the shadow height across the bottom edge
			using (Matrix m = box.ShadowStyle == ShadowStyle.RightBottom ? new Matrix(1, 0, 0, 1, s.Width, s.Height) : new Matrix(1, 0, 0, f, s.Width, bottom + s.Height - bottom * f))
			using (GraphicsPath shadow = (GraphicsPath)path.Clone())
			using (Brush brush = new SolidBrush(box.ShadowColor))
			{
				shadow.Transform(m);
				g.FillPath(brush, shadow);
			}
		}

		/// <summary>
		/// Places a box of a size inside the margin of an area at a position: left, right or
		/// centred, top, bottom or in the middle. InsideTop is centred at the top. When shrink is
		/// true, a box too large for the area is scaled down to fit it, keeping its proportions.
		/// </summary>
		internal static RectangleF Align(RectangleF area, Padding margin, SizeF size, TextPosition position, bool shrink = false)
		{
			area = new RectangleF(area.X + margin.Left, area.Y + margin.Top, Math.Max(0, area.Width - margin.Horizontal), Math.Max(0, area.Height - margin.Vertical));
			if (shrink && size.Width > 0 && size.Height > 0)
			{
				float scale = Math.Min(1, Math.Min(Math.Max(0, area.Width) / size.Width, Math.Max(0, area.Height) / size.Height));
				size = new SizeF(size.Width * scale, size.Height * scale);
			}
			// The positions run LeftTop, LeftMiddle, LeftBottom, RightTop ... CenterBottom, InsideTop
			int p = position == TextPosition.InsideTop ? (int)TextPosition.CenterTop : (int)position;
			float x = p < 3 ? area.X : p < 6 ? area.Right - size.Width : area.X + (area.Width - size.Width) / 2;
			float y = p % 3 == 0 ? area.Y : p % 3 == 2 ? area.Bottom - size.Height : area.Y + (area.Height - size.Height) / 2;
			return new RectangleF(x, y, size.Width, size.Height);
		}

		/// <summary>Draws text in an item's Font and TextColor in a box, lines aligned as position says, a box of FillColor behind it when BackMode is Opaque</summary>
		private static void DrawText(Canvas g, Item item, Font font, string text, RectangleF rect, TextPosition position)
		{
			if (item.BackMode == BackMode.Opaque)
			{
				using (Brush back = new SolidBrush(item.FillColor))
					g.FillRectangle(back, rect);
			}
			int p = (int)position;
			using (Brush brush = new SolidBrush(item.TextColor))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = p < 3 ? StringAlignment.Near : p < 6 ? StringAlignment.Far : StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoClip;
				// A little wider than measured, on the side away from the alignment, so that the
				// lines break as they were measured
				float d = rect.Width / 50 + 1;
				rect.X -= p < 3 ? 0 : p < 6 ? d : d / 2;
				rect.Width += d;
				g.DrawString(text, font, brush, rect, format);
			}
		}

		/// <summary>
		/// A font sized in diagram units (GraphicsUnit.World) that draws as large as the given
		/// font at zoom 1; a font in World units already is
		/// </summary>
		private Font DiagramFont(Font font)
		{
			float size = font.Unit == GraphicsUnit.World ? font.Size : font.SizeInPoints * UnitsPerInch(pageUnit) / 72;
			return new Font(font.FontFamily, size, font.Style, GraphicsUnit.World);
		}

		private static RectangleF Inflate(RectangleF r, float d)
		{
			r.Inflate(d, d);
			return r;
		}

		/// <summary>A pen in the item's DrawColor, Thickness and DashStyle</summary>
		private static Pen ItemPen(Item item)
		{
			return new Pen(item.DrawColor, item.Thickness) { DashStyle = item.DashStyle };
		}

		#endregion

		#region Links

		/// <summary>Draws a link: its line (with jumps over earlier lines when CanShowJumps), arrows and text</summary>
		private void DrawLink(Canvas g, Link link, PointF[] pts, List<PointF[]> earlierLines)
		{
			using (Pen pen = ItemPen(link))
			using (Brush fill = new SolidBrush(link.FillColor))
			{
				if (link.DrawColor.A != 0)
				{
					if (earlierLines != null && link.JumpSize > 0)
					{
						using (GraphicsPath path = JumpPath(pts, link.JumpSize, earlierLines))
							g.DrawPath(pen, path);
					}
					else
						g.DrawLines(pen, pts);
				}
				pen.DashStyle = DashStyle.Solid;
				float total = Geometry.Length(pts);
				if (link.IsArrowOrg)
					DrawArrow(g, link.ArrowOrg, pts[0], pts, total, true, pen, fill);
				if (link.IsArrowDst)
					DrawArrow(g, link.ArrowDst, pts[pts.Length - 1], pts, total, false, pen, fill);
				if (link.IsArrowMid)
				{
					PointF a, b;
					PointF mid = Geometry.PointAt(pts, 0.5f, out a, out b);
					using (Matrix m = ArrowMatrix(mid, new PointF(mid.X - b.X + a.X, mid.Y - b.Y + a.Y)))
						DrawArrowPath(g, link.ArrowMid ?? DefaultArrow, m, link.DrawColor.A != 0 ? pen : null, fill);
				}
			}
			string text = link.Text;
			if (string.IsNullOrEmpty(text))
				return;
			using (Font font = DiagramFont(link.Font))
			{
				float angle;
				RectangleF rect = LinkTextRect(g, link, font, pts, out angle);
				GraphicsState state = g.Save();
				PointF c = Geometry.Center(rect);
				g.TranslateTransform(c.X, c.Y);
				g.RotateTransform(angle);
				DrawText(g, link, font, text, new RectangleF(-rect.Width / 2, -rect.Height / 2, rect.Width, rect.Height), TextPosition.CenterMiddle);
				g.Restore(state);
			}
		}

		/// <summary>
		/// Gets the box of a link's text, centred on the middle of its line, and the angle it is
		/// turned by: along the line there when IsOrientedText (never upside down), else 0
		/// </summary>
		private static RectangleF LinkTextRect(Canvas g, Link link, Font font, PointF[] pts, out float angle)
		{
			PointF a, b;
			PointF mid = Geometry.PointAt(pts, 0.5f, out a, out b);
			angle = 0;
			if (link.IsOrientedText)
			{
				angle = (float)(Math.Atan2(b.Y - a.Y, b.X - a.X) * 180 / Math.PI);
				if (angle > 90 || angle < -90)
					angle += 180;
			}
			SizeF size = g.MeasureString(link.Text, font);
			return new RectangleF(mid.X - size.Width / 2, mid.Y - size.Height / 2, size.Width, size.Height);
		}

		/// <summary>The box a link's drawing may cover: its line, arrows and text</summary>
		private RectangleF LinkDrawBounds(Canvas g, Link link, PointF[] pts)
		{
			RectangleF r = Inflate(GetItemBounds(link), LinkMargin + link.Thickness + link.JumpSize);
			if (!string.IsNullOrEmpty(link.Text))
			{
				float angle;
				using (Font font = DiagramFont(link.Font))
				{
					RectangleF t = LinkTextRect(g, link, font, pts, out angle);
					r = RectangleF.Union(r, Inflate(t, Math.Max(t.Width, t.Height) / 2));
				}
			}
			return r;
		}

		/// <summary>Draws an end arrow, its tip on the end of the line, turned along the last arrow length of the line</summary>
		private static void DrawArrow(Canvas g, GraphicsPath arrow, PointF tip, PointF[] pts, float total, bool atOrg, Pen pen, Brush fill)
		{
			arrow = arrow ?? DefaultArrow;
			float length = Math.Max(1, -arrow.GetBounds().Left);
			float f = total > 0 ? Math.Min(1, length / total) : 0;
			PointF a, b;
			PointF from = Geometry.PointAt(pts, atOrg ? f : 1 - f, out a, out b);
			using (Matrix m = ArrowMatrix(tip, from))
				DrawArrowPath(g, arrow, m, pen.Color.A != 0 ? pen : null, fill);
		}

		/// <summary>
		/// The transform that puts an arrow path (tip at the origin, pointing along +X) with its
		/// tip at tip, pointing away from from
		/// </summary>
		internal static Matrix ArrowMatrix(PointF tip, PointF from)
		{
			Matrix m = new Matrix();
			m.Translate(tip.X, tip.Y);
			if (tip != from)
				m.Rotate((float)(Math.Atan2(tip.Y - from.Y, tip.X - from.X) * 180 / Math.PI));
			return m;
		}

		/// <summary>Draws an arrow path transformed: closed figures filled, every figure stroked</summary>
		private static void DrawArrowPath(Canvas g, GraphicsPath arrow, Matrix m, Pen pen, Brush fill)
		{
			GraphicsPath path = (GraphicsPath)arrow.Clone();
			path.Transform(m);
			using (path)
			using (GraphicsPathIterator it = new GraphicsPathIterator(path))
			using (GraphicsPath figure = new GraphicsPath())
			{
				bool closed;
				while (it.NextSubpath(figure, out closed) > 0)
				{
					if (closed)
						g.FillPath(fill, figure);
					if (pen != null)
						g.DrawPath(pen, figure);
				}
			}
		}

		/// <summary>The line through points with a half circle of radius r wherever it crosses one of the earlier lines</summary>
		private static GraphicsPath JumpPath(PointF[] pts, float r, List<PointF[]> earlierLines)
		{
			GraphicsPath path = new GraphicsPath();
			for (int i = 1; i < pts.Length; i++)
			{
				PointF a = pts[i - 1], b = pts[i], cur = a;
				float len = Geometry.Distance(a, b);
				RectangleF seg = Inflate(RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)), 0.5f);
				List<float> cuts = new List<float>();
				foreach (PointF[] line in earlierLines)
				{
					for (int j = 1; j < line.Length; j++)
					{
						float t;
						if (seg.IntersectsWith(RectangleF.FromLTRB(Math.Min(line[j - 1].X, line[j].X), Math.Min(line[j - 1].Y, line[j].Y), Math.Max(line[j - 1].X, line[j].X) + 0.01f, Math.Max(line[j - 1].Y, line[j].Y) + 0.01f))
							&& Geometry.Intersect(a, b, line[j - 1], line[j], out t))
							cuts.Add(t * len);
					}
				}
				cuts.Sort();
				double angle = Math.Atan2(b.Y - a.Y, b.X - a.X);
				float dx = (b.X - a.X) / Math.Max(len, 1e-6f), dy = (b.Y - a.Y) / Math.Max(len, 1e-6f);
				// The half circle bulges upwards, or to the left on vertical segments
				float sweep = Math.Abs(dx) > 1e-3 ? (dx > 0 ? 180 : -180) : (dy > 0 ? -180 : 180);
				float end = 0;
				foreach (float d in cuts)
				{
					if (d - r < end || d + r > len)
						continue;
					PointF p = new PointF(a.X + dx * (d - r), a.Y + dy * (d - r));
					path.AddLine(cur, p);
					path.AddArc(a.X + dx * d - r, a.Y + dy * d - r, 2 * r, 2 * r, (float)(angle * 180 / Math.PI) + 180, sweep);
					cur = new PointF(a.X + dx * (d + r), a.Y + dy * (d + r));
					end = d + r;
				}
				path.AddLine(cur, b);
			}
			return path;
		}

		#endregion

		#region Link lines

		/// <summary>
		/// Gets the line drawn through a link's points in a line style, curves flattened: Bezier
		/// takes the inner points three by three as control points, control, control, end (a
		/// shorter rest as a quadratic curve or a line); Spline is a smooth curve through every
		/// point; Arc the circular arc from the first to the last point through the middle of the
		/// inner ones (a quarter circle bulging to the left without inner points); Orthogonal and
		/// OrthogonalSegment round their corners with a radius of corner; the others are polylines.
		/// </summary>
		internal static PointF[] GetLinePoints(LineStyle style, IList<PointF> pts, float corner)
		{
			int n = pts.Count;
			bool rounded = corner > 0 && (style == LineStyle.Orthogonal || style == LineStyle.OrthogonalSegment);
			if (n < 2 || (!rounded && style != LineStyle.Bezier && style != LineStyle.Spline && style != LineStyle.Arc))
				return new List<PointF>(pts).ToArray();
			List<PointF> line = new List<PointF>();
			line.Add(pts[0]);
			if (style == LineStyle.Bezier)
			{
				int i = 1;
				for (; n - i >= 3; i += 3)
					AddBezier(line, pts[i - 1], pts[i], pts[i + 1], pts[i + 2]);
				if (n - i == 2)
					AddBezier(line, pts[i - 1], Lerp(pts[i - 1], pts[i], 2f / 3), Lerp(pts[i + 1], pts[i], 2f / 3), pts[i + 1]);
				else if (n - i == 1)
					line.Add(pts[i]);
			}
			else if (style == LineStyle.Spline)
			{
				for (int i = 0; i < n - 1; i++)
				{
					PointF p0 = pts[Math.Max(0, i - 1)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(n - 1, i + 2)];
					AddBezier(line, p1, new PointF(p1.X + (p2.X - p0.X) / 6, p1.Y + (p2.Y - p0.Y) / 6), new PointF(p2.X - (p3.X - p1.X) / 6, p2.Y - (p3.Y - p1.Y) / 6), p2);
				}
			}
			else if (style == LineStyle.Arc)
			{
				PointF a = pts[0], b = pts[n - 1];
				PointF m = n > 2 ? Lerp(pts[(n - 1) / 2], pts[n / 2], 0.5f) : new PointF((a.X + b.X) / 2 + (b.Y - a.Y) * 0.2071f, (a.Y + b.Y) / 2 - (b.X - a.X) * 0.2071f);
				AddArc(line, a, m, b);
			}
			else
			{
				for (int i = 1; i < n - 1; i++)
				{
					PointF c = pts[i];
					float r = Math.Min(corner, Math.Min(Geometry.Distance(pts[i - 1], c), Geometry.Distance(c, pts[i + 1])) / 2);
					PointF p = Toward(c, pts[i - 1], r), q = Toward(c, pts[i + 1], r);
					line.Add(p);
					AddBezier(line, p, Lerp(p, c, Kappa), Lerp(q, c, Kappa), q);
				}
				line.Add(pts[n - 1]);
			}
			return line.ToArray();
		}

		/// <summary>Appends a cubic Bezier curve from p0 (already in the line) to p3, flattened</summary>
		private static void AddBezier(List<PointF> line, PointF p0, PointF p1, PointF p2, PointF p3)
		{
			float hull = Geometry.Distance(p0, p1) + Geometry.Distance(p1, p2) + Geometry.Distance(p2, p3);
			int steps = Math.Max(2, Math.Min(100, (int)(hull / 3)));
			for (int s = 1; s <= steps; s++)
			{
				float t = (float)s / steps, u = 1 - t;
				float w0 = u * u * u, w1 = 3 * u * u * t, w2 = 3 * u * t * t, w3 = t * t * t;
				line.Add(new PointF(w0 * p0.X + w1 * p1.X + w2 * p2.X + w3 * p3.X, w0 * p0.Y + w1 * p1.Y + w2 * p2.Y + w3 * p3.Y));
			}
		}

		/// <summary>Appends the circular arc from a (already in the line) through m to b, flattened; a line when they are aligned</summary>
		private static void AddArc(List<PointF> line, PointF a, PointF m, PointF b)
		{
			double d = 2 * (a.X * (m.Y - b.Y) + m.X * (b.Y - a.Y) + b.X * (a.Y - m.Y));
			if (Math.Abs(d) < 1e-6)
			{
				line.Add(b);
				return;
			}
			double a2 = a.X * a.X + a.Y * a.Y, m2 = m.X * m.X + m.Y * m.Y, b2 = b.X * b.X + b.Y * b.Y;
			double cx = (a2 * (m.Y - b.Y) + m2 * (b.Y - a.Y) + b2 * (a.Y - m.Y)) / d;
			double cy = (a2 * (b.X - m.X) + m2 * (a.X - b.X) + b2 * (m.X - a.X)) / d;
			double radius = Math.Sqrt((a.X - cx) * (a.X - cx) + (a.Y - cy) * (a.Y - cy));
			double start = Math.Atan2(a.Y - cy, a.X - cx);
			double sweep = Turn(Math.Atan2(b.Y - cy, b.X - cx) - start);
			if (Turn(Math.Atan2(m.Y - cy, m.X - cx) - start) > sweep)
				sweep -= 2 * Math.PI;
			int steps = Math.Max(4, Math.Min(200, (int)(Math.Abs(sweep) * radius / 3)));
			for (int s = 1; s < steps; s++)
			{
				double t = start + sweep * s / steps;
				line.Add(new PointF((float)(cx + radius * Math.Cos(t)), (float)(cy + radius * Math.Sin(t))));
			}
			line.Add(b);
		}

		/// <summary>An angle brought into 0 to 2 pi</summary>
		private static double Turn(double angle)
		{
			angle %= 2 * Math.PI;
			return angle < 0 ? angle + 2 * Math.PI : angle;
		}

		private static PointF Lerp(PointF a, PointF b, float t)
		{
			return new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
		}

		/// <summary>The point at a distance from a towards b</summary>
		private static PointF Toward(PointF a, PointF b, float distance)
		{
			float len = Geometry.Distance(a, b);
			return len > 0 ? Lerp(a, b, distance / len) : a;
		}

		#endregion
	}
}
