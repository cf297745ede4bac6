using System;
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

		/// <summary>Length of a polyline</summary>
		internal static float Length(PointF[] pts)
		{
			float total = 0;
			for (int i = 1; i < pts.Length; i++)
				total += Distance(pts[i - 1], pts[i]);
			return total;
		}

		/// <summary>The point at a fraction (0 to 1) of the length of a polyline, and the segment a-b it lies on</summary>
		internal static PointF PointAt(PointF[] pts, float fraction, out PointF a, out PointF b)
		{
			float rest = Length(pts) * Math.Max(0, Math.Min(1, fraction));
			for (int i = 1; i < pts.Length; i++)
			{
				a = pts[i - 1];
				b = pts[i];
				float len = Distance(a, b);
				if (rest <= len && len > 0 || i == pts.Length - 1)
				{
					float t = len > 0 ? Math.Min(1, rest / len) : 1;
					return new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
				}
				rest -= len;
			}
			a = b = pts.Length > 0 ? pts[0] : PointF.Empty;
			return a;
		}

		/// <summary>Centre of a rectangle</summary>
		internal static PointF Center(RectangleF r)
		{
			return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
		}
	}
}
