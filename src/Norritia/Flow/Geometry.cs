using System;
using System.Collections.Generic;
using System.Drawing;

namespace Norritia.Flow
{
	/// <summary>
	/// Plane geometry helpers of the control
	/// </summary>
	internal static class Geometry
	{
		/// <summary>
		/// Intersects segment a-b with segment c-d; t is the position of the crossing along a-b (0 to 1)
		/// </summary>
		internal static bool Intersect(PointF a, PointF b, PointF c, PointF d, out float t)
		{
			t = 0;
			float rx = b.X - a.X, ry = b.Y - a.Y;
			float sx = d.X - c.X, sy = d.Y - c.Y;
			float denom = rx * sy - ry * sx;
			if (Math.Abs(denom) < 1e-9f)
				return false;
			float qx = c.X - a.X, qy = c.Y - a.Y;
			t = (qx * sy - qy * sx) / denom;
			float u = (qx * ry - qy * rx) / denom;
			return t >= 0 && t <= 1 && u >= 0 && u <= 1;
		}

		/// <summary>Distance between two points</summary>
		internal static float Distance(PointF a, PointF b)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>Distance from p to the segment a-b</summary>
		internal static float DistanceToSegment(PointF p, PointF a, PointF b)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y;
			float len2 = dx * dx + dy * dy;
			if (len2 == 0)
				return Distance(p, a);
			float t = Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2));
			return Distance(p, new PointF(a.X + t * dx, a.Y + t * dy));
		}

		/// <summary>The point at a fraction (0 to 1) of the length of a polyline</summary>
		internal static PointF PointAt(IList<PointF> pts, float fraction)
		{
			if (pts.Count == 0)
				return PointF.Empty;
			float total = 0;
			for (int i = 1; i < pts.Count; i++)
				total += Distance(pts[i - 1], pts[i]);
			float rest = total * Math.Max(0, Math.Min(1, fraction));
			for (int i = 1; i < pts.Count; i++)
			{
				float len = Distance(pts[i - 1], pts[i]);
				if (rest <= len && len > 0)
				{
					float t = rest / len;
					return new PointF(pts[i - 1].X + (pts[i].X - pts[i - 1].X) * t, pts[i - 1].Y + (pts[i].Y - pts[i - 1].Y) * t);
				}
				rest -= len;
			}
			return pts[pts.Count - 1];
		}

		/// <summary>Centre of a rectangle</summary>
		internal static PointF Center(RectangleF r)
		{
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}
	}
}
