using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Norritia.Flow
{
	/// <summary>
	/// What the diagram is drawn on: a Graphics, or a recording that becomes an EMF metafile.
	/// libgdiplus records nothing into a Metafile and plays pens, text and bitmaps badly or not at
	/// all, so a recording turns strokes, fills, text and images into polygons filled with solid
	/// brushes, which it plays as Windows does; its Graphics only holds the transform and
	/// measures text.
	/// </summary>
	internal class Canvas : IDisposable
	{
		/// <summary>Recorded coordinates per device pixel</summary>
		private const int Sub = 16;

		/// <summary>Number of colour bands a gradient fill is recorded in</summary>
		private const int Bands = 32;

		/// <summary>Polygons recorded in device pixels, filled in a colour by the winding or the alternate rule</summary>
		private class Fill
		{
			internal Color Color;
			internal bool Winding;
			internal List<PointF[]> Polygons;
		}

		/// <summary>The Graphics drawn on, or that holds the transform of a recording</summary>
		private readonly Graphics graphics;

		/// <summary>The recorded fills, null when drawing on the Graphics</summary>
		private readonly List<Fill> fills;

		private readonly Bitmap scratch;

		/// <summary>A canvas that draws on a Graphics</summary>
		internal Canvas(Graphics g)
		{
			graphics = g;
		}

		/// <summary>A recording whose device has the given pixels per diagram unit</summary>
		internal Canvas(float scale)
		{
			scratch = new Bitmap(1, 1);
			graphics = Graphics.FromImage(scratch);
			graphics.ScaleTransform(scale, scale);
			fills = new List<Fill>();
		}

		public void Dispose()
		{
			if (scratch != null)
			{
				graphics.Dispose();
				scratch.Dispose();
			}
		}

		#region Graphics members the drawing uses

		internal RectangleF ClipBounds
		{
			get { return graphics.ClipBounds; }
		}

		internal GraphicsState Save()
		{
			return graphics.Save();
		}

		internal void Restore(GraphicsState state)
		{
			graphics.Restore(state);
		}

		internal void TranslateTransform(float dx, float dy)
		{
			graphics.TranslateTransform(dx, dy);
		}

		internal void RotateTransform(float angle)
		{
			graphics.RotateTransform(angle);
		}

		internal SizeF MeasureString(string text, Font font)
		{
			return graphics.MeasureString(text, font);
		}

		internal SizeF MeasureString(string text, Font font, SizeF layoutArea)
		{
			return graphics.MeasureString(text, font, layoutArea);
		}

		/// <summary>Fills a path with a SolidBrush or a LinearGradientBrush</summary>
		internal void FillPath(Brush brush, GraphicsPath path)
		{
			if (fills == null)
			{
				graphics.FillPath(brush, path);
				return;
			}
			bool winding = path.FillMode == FillMode.Winding;
			SolidBrush solid = brush as SolidBrush;
			if (solid != null)
			{
				Add(solid.Color, winding, Pieces(Transformed(Figures(path, null), null), winding));
				return;
			}
			// A gradient in bands across the brush's own space, where its colours run along x
			LinearGradientBrush gradient = (LinearGradientBrush)brush;
			RectangleF r = gradient.Rectangle;
			Color c0 = gradient.LinearColors[0], c1 = gradient.LinearColors[1];
			using (Matrix toBrush = gradient.Transform)
			{
				toBrush.Invert();
				List<PointF[]> inBrush = Figures(path, toBrush);
				for (int i = 0; i < Bands; i++)
				{
					float a = i == 0 ? float.MinValue : r.Left + r.Width * i / Bands;
					float b = i == Bands - 1 ? float.MaxValue : r.Left + r.Width * (i + 1) / Bands;
					List<PointF[]> band = new List<PointF[]>();
					foreach (PointF[] polygon in inBrush)
					{
						PointF[] clipped = Clip(Clip(polygon, a, 1, false), -b, -1, false);
						if (clipped.Length > 2)
							band.Add(clipped);
					}
					using (Matrix back = gradient.Transform)
						Add(Lerp(c0, c1, (i + 0.5f) / Bands), winding, Pieces(Transformed(band, back), winding));
				}
			}
		}

		/// <summary>Strokes a path: each figure flattened, dashed as the pen says, with round joins</summary>
		internal void DrawPath(Pen pen, GraphicsPath path)
		{
			if (fills == null)
			{
				graphics.DrawPath(pen, path);
				return;
			}
			// A pen thinner than a device pixel draws one pixel wide, as GDI+ draws it
			float half = Math.Max(pen.Width, 1 / DeviceScale) / 2;
			float[] dashes = null;
			if (pen.DashStyle != DashStyle.Solid)
			{
				dashes = pen.DashPattern;
				for (int i = 0; i < dashes.Length; i++)
					dashes[i] *= 2 * half;
			}
			List<PointF[]> polygons = new List<PointF[]>();
			foreach (KeyValuePair<PointF[], bool> figure in Subpaths(path, null))
			{
				List<PointF> line = new List<PointF>(figure.Key);
				if (figure.Value)
					line.Add(line[0]);
				foreach (List<PointF> piece in Dash(line, dashes))
					Stroke(piece, half, polygons);
			}
			Add(pen.Color, true, Transformed(polygons, null));
		}

		internal void DrawLines(Pen pen, PointF[] points)
		{
			if (fills == null)
			{
				graphics.DrawLines(pen, points);
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddLines(points);
				DrawPath(pen, path);
			}
		}

		internal void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			DrawLines(pen, new[] { new PointF(x1, y1), new PointF(x2, y2) });
		}

		/// <summary>Fills rectangles with a SolidBrush</summary>
		internal void FillRectangles(Brush brush, RectangleF[] rects)
		{
			if (fills == null)
			{
				graphics.FillRectangles(brush, rects);
				return;
			}
			Add(((SolidBrush)brush).Color, true, Transformed(new List<RectangleF>(rects).ConvertAll(Corners), null));
		}

		internal void FillRectangle(Brush brush, RectangleF rect)
		{
			FillRectangles(brush, new[] { rect });
		}

		/// <summary>Draws text; a recording takes the outlines of the glyphs of a font sized in World units</summary>
		internal void DrawString(string text, Font font, Brush brush, RectangleF rect, StringFormat format)
		{
			if (fills == null)
			{
				graphics.DrawString(text, font, brush, rect, format);
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddString(text, font.FontFamily, (int)font.Style, font.Size, rect, format);
				FillPath(brush, path);
			}
		}

		/// <summary>Draws an image; a recording takes its pixels as rectangles (libgdiplus plays no bitmap records)</summary>
		internal void DrawImage(Image image, RectangleF rect)
		{
			if (fills == null)
				graphics.DrawImage(image, rect);
			else
				AddPixels(image, rect);
		}

		/// <summary>
		/// Lets code draw by itself on a Graphics: this one, or for a recording one on a bitmap of
		/// an area (in diagram units) at the device's resolution, whose pixels are then recorded
		/// </summary>
		internal void DrawBy(RectangleF area, System.Action<Graphics> draw)
		{
			if (fills == null)
			{
				draw(graphics);
				return;
			}
			float k = DeviceScale;
			using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(area.Width * k)), Math.Max(1, (int)Math.Ceiling(area.Height * k))))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.ScaleTransform(k, k);
					g.TranslateTransform(-area.X, -area.Y);
					draw(g);
				}
				AddPixels(bitmap, new RectangleF(area.X, area.Y, bitmap.Width / k, bitmap.Height / k));
			}
		}

		#endregion

		#region Geometry

		/// <summary>The figures of a path flattened, each a polygon to fill, mapped through a matrix if any</summary>
		private static List<PointF[]> Figures(GraphicsPath path, Matrix m)
		{
			List<PointF[]> figures = new List<PointF[]>();
			foreach (KeyValuePair<PointF[], bool> figure in Subpaths(path, m))
			{
				if (figure.Key.Length > 2)
					figures.Add(figure.Key);
			}
			return figures;
		}

		/// <summary>The figures of a path flattened and mapped through a matrix if any, each with whether it is closed</summary>
		private static List<KeyValuePair<PointF[], bool>> Subpaths(GraphicsPath path, Matrix m)
		{
			List<KeyValuePair<PointF[], bool>> figures = new List<KeyValuePair<PointF[], bool>>();
			using (GraphicsPath flat = (GraphicsPath)path.Clone())
			{
				flat.Flatten();
				if (m != null)
					flat.Transform(m);
				PathData data = flat.PathData;
				for (int start = 0, end; start < data.Points.Length; start = end + 1)
				{
					for (end = start; end + 1 < data.Points.Length && (data.Types[end + 1] & 7) != 0; end++)
						;
					PointF[] points = new PointF[end - start + 1];
					Array.Copy(data.Points, start, points, 0, points.Length);
					figures.Add(new KeyValuePair<PointF[], bool>(points, (data.Types[end] & (byte)PathPointType.CloseSubpath) != 0));
				}
			}
			return figures;
		}

		/// <summary>Maps polygons in diagram units through a matrix if any, then the Graphics' transform, to device pixels</summary>
		private List<PointF[]> Transformed(List<PointF[]> polygons, Matrix m)
		{
			using (Matrix t = graphics.Transform)
			{
				if (m != null)
					t.Multiply(m);
				foreach (PointF[] polygon in polygons)
					t.TransformPoints(polygon);
			}
			return polygons;
		}

		/// <summary>
		/// Clips a polygon to the half plane sign * x (or y) >= limit (Sutherland-Hodgman), which
		/// keeps the winding of every point inside it
		/// </summary>
		private static PointF[] Clip(PointF[] polygon, float limit, int sign, bool onY)
		{
			List<PointF> result = new List<PointF>();
			for (int i = 0; i < polygon.Length; i++)
			{
				PointF p = polygon[i], q = polygon[(i + 1) % polygon.Length];
				float pv = sign * (onY ? p.Y : p.X), qv = sign * (onY ? q.Y : q.X);
				if (pv >= limit)
					result.Add(p);
				if (pv >= limit != qv >= limit)
				{
					float t = (limit - pv) / (qv - pv);
					result.Add(new PointF(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t));
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Cuts the area that polygons fill (by the winding or the alternate rule) into
		/// trapezoids between the heights of their corners, when there is more than one polygon:
		/// libgdiplus fills each polygon of a record on its own, which would fill the holes of
		/// letters. Edges are taken not to cross between two such heights.
		/// </summary>
		private static List<PointF[]> Pieces(List<PointF[]> polygons, bool winding)
		{
			if (polygons.Count < 2)
				return polygons;
			List<PointF[]> edges = new List<PointF[]>();
			SortedSet<float> heights = new SortedSet<float>();
			foreach (PointF[] polygon in polygons)
			{
				for (int i = 0; i < polygon.Length; i++)
				{
					PointF a = polygon[i], b = polygon[(i + 1) % polygon.Length];
					heights.Add(a.Y);
					if (a.Y != b.Y)
						edges.Add(new[] { a, b });
				}
			}
			List<PointF[]> pieces = new List<PointF[]>();
			float top = float.NaN;
			foreach (float bottom in heights)
			{
				if (!float.IsNaN(top))
				{
					float middle = (top + bottom) / 2;
					List<PointF[]> across = edges.FindAll(e => Math.Min(e[0].Y, e[1].Y) < middle && Math.Max(e[0].Y, e[1].Y) > middle);
					across.Sort((e, f) => XAt(e, middle).CompareTo(XAt(f, middle)));
					int count = 0;
					for (int i = 0; i < across.Count - 1; i++)
					{
						count += winding ? (across[i][1].Y > across[i][0].Y ? 1 : -1) : 1;
						if (winding ? count != 0 : count % 2 == 1)
						{
							PointF[] e = across[i], f = across[i + 1];
							pieces.Add(new[] { new PointF(XAt(e, top), top), new PointF(XAt(f, top), top), new PointF(XAt(f, bottom), bottom), new PointF(XAt(e, bottom), bottom) });
						}
					}
				}
				top = bottom;
			}
			return pieces;
		}

		/// <summary>The x of an edge at a height</summary>
		private static float XAt(PointF[] edge, float y)
		{
			return edge[0].X + (edge[1].X - edge[0].X) * (y - edge[0].Y) / (edge[1].Y - edge[0].Y);
		}

		/// <summary>The dashes of a polyline, lengths alternating on and off; the whole line without dashes</summary>
		private static IEnumerable<List<PointF>> Dash(List<PointF> line, float[] dashes)
		{
			if (dashes == null)
			{
				yield return line;
				yield break;
			}
			int k = 0;
			float left = dashes[0];
			List<PointF> piece = new List<PointF> { line[0] };
			for (int i = 1; i < line.Count; i++)
			{
				PointF a = line[i - 1], b = line[i];
				float len = Geometry.Distance(a, b), done = 0;
				while (len - done > left)
				{
					done += left;
					PointF p = new PointF(a.X + (b.X - a.X) * done / len, a.Y + (b.Y - a.Y) * done / len);
					if (k % 2 == 0)
					{
						piece.Add(p);
						yield return piece;
					}
					piece = new List<PointF> { p };
					k = (k + 1) % dashes.Length;
					left = dashes[k];
				}
				left -= len - done;
				piece.Add(b);
			}
			if (k % 2 == 0)
				yield return piece;
		}

		/// <summary>
		/// Adds the outline of a polyline stroked half a width to each side: a quadrilateral a
		/// segment, a polygonal disc at each inner joint, all turning the same way
		/// </summary>
		private static void Stroke(List<PointF> line, float half, List<PointF[]> polygons)
		{
			for (int i = 1; i < line.Count; i++)
			{
				PointF a = line[i - 1], b = line[i];
				float len = Geometry.Distance(a, b);
				if (len == 0)
					continue;
				float nx = -(b.Y - a.Y) / len * half, ny = (b.X - a.X) / len * half;
				polygons.Add(new PointF[] { new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny), new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) });
				if (i < line.Count - 1 || line[0] == b)
				{
					PointF[] disc = new PointF[12];
					for (int j = 0; j < disc.Length; j++)
						disc[j] = new PointF(b.X + half * (float)Math.Cos(-j * Math.PI / 6), b.Y + half * (float)Math.Sin(-j * Math.PI / 6));
					polygons.Add(disc);
				}
			}
		}

		/// <summary>Device pixels in a diagram unit</summary>
		private float DeviceScale
		{
			get
			{
				float[] m = graphics.Transform.Elements;
				return (float)Math.Sqrt(Math.Abs(m[0] * m[3] - m[1] * m[2]));
			}
		}

		private static PointF[] Corners(RectangleF r)
		{
			return new[] { r.Location, new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
		}

		/// <summary>
		/// Records the pixels of an image drawn into a rectangle as rectangles, one a run of a
		/// colour in a row; pixels less than half opaque are left out
		/// </summary>
		private void AddPixels(Image image, RectangleF rect)
		{
			using (Bitmap bitmap = new Bitmap(image))
			{
				float w = rect.Width / bitmap.Width, h = rect.Height / bitmap.Height;
				Dictionary<int, List<PointF[]>> runs = new Dictionary<int, List<PointF[]>>();
				for (int y = 0; y < bitmap.Height; y++)
				{
					for (int x = 0, end; x < bitmap.Width; x = end)
					{
						int argb = bitmap.GetPixel(x, y).ToArgb();
						for (end = x + 1; end < bitmap.Width && bitmap.GetPixel(end, y).ToArgb() == argb; end++)
							;
						if ((uint)argb < 0x80000000)
							continue;
						if (!runs.ContainsKey(argb))
							runs[argb] = new List<PointF[]>();
						runs[argb].Add(Corners(new RectangleF(rect.X + x * w, rect.Y + y * h, (end - x) * w, h)));
					}
				}
				foreach (KeyValuePair<int, List<PointF[]>> run in runs)
					Add(Color.FromArgb(run.Key), true, Transformed(run.Value, null));
			}
		}

		private static Color Lerp(Color a, Color b, float t)
		{
			return Color.FromArgb((int)(a.R + (b.R - a.R) * t), (int)(a.G + (b.G - a.G) * t), (int)(a.B + (b.B - a.B) * t));
		}

		private void Add(Color color, bool winding, List<PointF[]> polygons)
		{
			if (color.A != 0 && polygons.Count > 0)
				fills.Add(new Fill { Color = color, Winding = winding, Polygons = polygons });
		}

		#endregion

		#region EMF

		/// <summary>
		/// Gets the frame of what was recorded in device pixels: from the origin to its right and
		/// bottom, or the box around it when crop is true; one pixel when nothing was
		/// </summary>
		internal Rectangle Frame(bool crop)
		{
			float left = float.MaxValue, top = float.MaxValue, right = 0, bottom = 0;
			foreach (Fill fill in fills)
			{
				foreach (PointF p in Concat(fill.Polygons))
				{
					left = Math.Min(left, p.X);
					top = Math.Min(top, p.Y);
					right = Math.Max(right, p.X);
					bottom = Math.Max(bottom, p.Y);
				}
			}
			bool any = left <= right;
			int x0 = crop && any ? (int)Math.Floor(left) : 0, y0 = crop && any ? (int)Math.Floor(top) : 0;
			return new Rectangle(x0, y0, Math.Max(1, (int)Math.Ceiling(right) - x0), Math.Max(1, (int)Math.Ceiling(bottom) - y0));
		}

		/// <summary>Records a drawing beneath what was recorded so far</summary>
		internal void DrawUnder(System.Action draw)
		{
			int count = fills.Count;
			draw();
			List<Fill> under = fills.GetRange(count, fills.Count - count);
			fills.RemoveRange(count, under.Count);
			fills.InsertRange(0, under);
		}

		/// <summary>
		/// Makes an EMF metafile of what was recorded in a frame (device pixels) at a resolution,
		/// the frame filled with a background colour first unless it is transparent
		/// </summary>
		internal Metafile ToMetafile(Rectangle frame, float dpi, Color background)
		{
			int x0 = frame.X, y0 = frame.Y, w = frame.Width, h = frame.Height;
			MemoryStream body = new MemoryStream();
			BinaryWriter o = new BinaryWriter(body);
			int records = 0;
			System.Action<int, int[]> record = (type, values) =>
			{
				o.Write(type);
				o.Write(8 + 4 * values.Length);
				foreach (int v in values)
					o.Write(v);
				records++;
			};
			// Recorded coordinates are Sub to a device pixel, from the frame's corner. libgdiplus
			// scales x by viewport width / window width * frame width / viewport height (y the
			// other way round), so the extents are given as frame height by frame width
			record(17, new[] { 8 });                      // SETMAPMODE MM_ANISOTROPIC
			record(9, new[] { h * Sub, w * Sub });        // SETWINDOWEXTEX
			record(11, new[] { h, w });                   // SETVIEWPORTEXTEX
			record(37, new[] { unchecked((int)0x80000008) }); // SELECTOBJECT NULL_PEN
			int brush = -1, fillMode = 0;
			List<Fill> all = new List<Fill>(fills);
			if (background.A != 0)
				all.Insert(0, new Fill { Color = background, Polygons = new List<PointF[]> { Corners(frame) } });
			foreach (Fill fill in all)
			{
				// libgdiplus draws polygons that reach left of or above the frame across all of it
				List<PointF[]> polygons = new List<PointF[]>();
				foreach (PointF[] polygon in fill.Polygons)
				{
					PointF[] inside = Clip(Clip(polygon, x0, 1, false), y0, 1, true);
					if (inside.Length > 2)
						polygons.Add(inside);
				}
				if (polygons.Count == 0)
					continue;
				int rgb = fill.Color.R | fill.Color.G << 8 | fill.Color.B << 16;
				if (rgb != brush)
				{
					if (brush != -1)
					{
						record(37, new[] { unchecked((int)0x80000005) }); // SELECTOBJECT NULL_BRUSH
						record(40, new[] { 1 });                          // DELETEOBJECT
					}
					brush = rgb;
					record(39, new[] { 1, 0, rgb, 0 });             // CREATEBRUSHINDIRECT solid
					record(37, new[] { 1 });
				}
				if ((fill.Winding ? 2 : 1) != fillMode)
				{
					fillMode = fill.Winding ? 2 : 1;
					record(19, new[] { fillMode });                 // SETPOLYFILLMODE
				}
				// POLYPOLYGON: bounds, number of polygons, of points, the counts, the points
				List<int> values = new List<int> { 0, 0, w * Sub, h * Sub, polygons.Count, 0 };
				foreach (PointF[] polygon in polygons)
				{
					values.Add(polygon.Length);
					values[5] += polygon.Length;
				}
				foreach (PointF p in Concat(polygons))
				{
					values.Add((int)Math.Round((p.X - x0) * Sub));
					values.Add((int)Math.Round((p.Y - y0) * Sub));
				}
				record(8, values.ToArray());
			}
			record(14, new[] { 0, 16, 20 });                  // EOF
			// The header: bounds in device pixels, frame in hundredths of a millimetre, and a
			// reference device of as many pixels as its millimetres make at the resolution
			MemoryStream file = new MemoryStream();
			BinaryWriter hw = new BinaryWriter(file);
			foreach (int v in new[] { 1, 88, 0, 0, w - 1, h - 1, 0, 0, (int)(w * 2540 / dpi) - 1, (int)(h * 2540 / dpi) - 1,
				0x464D4520, 0x10000, 88 + (int)body.Length, records + 1, 2, 0, 0, 0, (int)(dpi * 10), (int)(dpi * 10), 254, 254 })
				hw.Write(v);
			body.WriteTo(file);
			file.Position = 0;
			return new Metafile(file);
		}

		private static IEnumerable<PointF> Concat(List<PointF[]> polygons)
		{
			foreach (PointF[] polygon in polygons)
			{
				foreach (PointF p in polygon)
					yield return p;
			}
		}

		#endregion
	}
}
