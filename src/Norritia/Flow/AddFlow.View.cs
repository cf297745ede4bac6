using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Norritia.Flow
{
	/// <summary>
	/// The view of the diagram: the conversion between client pixels and diagram coordinates
	/// (PageUnit, Zoom and scroll position) and the scroll range.
	/// </summary>
	public partial class AddFlow
	{
		/// <summary>Resolution of the screen the control converts PageUnit with</summary>
		internal const float ScreenDpi = 96;

		/// <summary>Set when the scroll range must be computed again before the next paint</summary>
		private bool scrollRangeDirty = true;

		/// <summary>Gets the item under the mouse, or null</summary>
		[Browsable(false)]
		public Item HitItem
		{
			get { return GetItemAt(PointToAddFlow(PointToClient(Control.MousePosition))); }
		}

		/// <summary>Gets the size from the origin to the farthest right and bottom edge of the items</summary>
		[Browsable(false)]
		public SizeF Extent
		{
			get
			{
				float right = 0, bottom = 0;
				foreach (Item item in items)
				{
					RectangleF r = GetItemBounds(item);
					right = Math.Max(right, r.Right);
					bottom = Math.Max(bottom, r.Bottom);
				}
				return new SizeF(right, bottom);
			}
		}

		/// <summary>Converts a point in client pixels to diagram coordinates</summary>
		public PointF PointToAddFlow(Point pt)
		{
			Point scroll = AutoScrollPosition;
			float k = PixelsPerUnit;
			return new PointF((pt.X - scroll.X) / k, (pt.Y - scroll.Y) / k);
		}

		/// <summary>Zooms and scrolls so that a rectangle of the diagram fills the view</summary>
		public void ZoomRectangle(RectangleF rc)
		{
			if (rc.Width <= 0 || rc.Height <= 0)
				return;
			float unit = ScreenDpi / UnitsPerInch(pageUnit);
			// The view without its scroll bars (Mono counts them in ClientSize), less the pixel
			// the scroll range adds
			Size client = ClientSize;
			if (VScroll && Width - client.Width >= SystemInformation.VerticalScrollBarWidth)
				client.Width += SystemInformation.VerticalScrollBarWidth;
			if (HScroll && Height - client.Height >= SystemInformation.HorizontalScrollBarHeight)
				client.Height += SystemInformation.HorizontalScrollBarHeight;
			Zoom = Math.Min((client.Width - 2) / (rc.Width * unit), (client.Height - 2) / (rc.Height * unit));
			UpdateScrollRange();
			float k = PixelsPerUnit;
			AutoScrollPosition = new Point((int)(rc.X * k), (int)(rc.Y * k));
			Invalidate();
		}

		/// <summary>Gets the number of client pixels of one diagram unit at the current zoom</summary>
		internal float PixelsPerUnit
		{
			get { return ScreenDpi / UnitsPerInch(pageUnit) * zoom; }
		}

		/// <summary>Converts a point in diagram coordinates to client pixels</summary>
		internal PointF DiagramToClient(PointF pt)
		{
			Point scroll = AutoScrollPosition;
			float k = PixelsPerUnit;
			return new PointF(pt.X * k + scroll.X, pt.Y * k + scroll.Y);
		}

		/// <summary>Number of units of a GraphicsUnit in one inch</summary>
		internal static float UnitsPerInch(GraphicsUnit unit)
		{
			switch (unit)
			{
				case GraphicsUnit.Point:
					return 72;
				case GraphicsUnit.Inch:
					return 1;
				case GraphicsUnit.Millimeter:
					return 25.4f;
				case GraphicsUnit.Document:
					return 300;
				default:
					return ScreenDpi;
			}
		}

		/// <summary>
		/// Sets a Graphics so that it draws in diagram coordinates: PageUnit, Zoom and the scroll
		/// position, as a world transform over pixels (libgdiplus misplaces text and gradients in
		/// other page units). Text is drawn in fonts sized in diagram units.
		/// </summary>
		internal void SetViewTransform(Graphics g)
		{
			Point scroll = AutoScrollPosition;
			float k = PixelsPerUnit;
			g.PageUnit = GraphicsUnit.Pixel;
			g.PageScale = 1;
			g.TranslateTransform(scroll.X, scroll.Y);
			g.ScaleTransform(k, k);
		}

		/// <summary>Gets the box an item covers in diagram coordinates</summary>
		internal RectangleF GetItemBounds(Item item)
		{
			BoxItem box = item as BoxItem;
			if (box != null)
				return box.Bounds;
			PointF[] pts = ((Link)item).GetPathPoints();
			if (pts.Length == 0)
				return RectangleF.Empty;
			float left = pts[0].X, top = pts[0].Y, right = left, bottom = top;
			foreach (PointF p in pts)
			{
				left = Math.Min(left, p.X);
				top = Math.Min(top, p.Y);
				right = Math.Max(right, p.X);
				bottom = Math.Max(bottom, p.Y);
			}
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		/// <summary>Size of a selection handle, in client pixels</summary>
		internal const int HandleSize = 7;

		/// <summary>
		/// Gets the centres of the selection handles of an item: the four corners and the four side
		/// middles of a node or caption (left top, top, right top, right, right bottom, bottom,
		/// left bottom, left), the points of a link.
		/// </summary>
		internal PointF[] GetHandlePoints(Item item)
		{
			BoxItem box = item as BoxItem;
			if (box == null)
				return ((Link)item).Points.Raw.ToArray();
			RectangleF r = box.Bounds;
			float cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			return new PointF[]
			{
				new PointF(r.Left, r.Top), new PointF(cx, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, cy),
				new PointF(r.Right, r.Bottom), new PointF(cx, r.Bottom), new PointF(r.Left, r.Bottom), new PointF(r.Left, cy)
			};
		}

		/// <summary>Sets the scroll range to the extent of the diagram</summary>
		internal void UpdateScrollRange()
		{
			scrollRangeDirty = false;
			SizeF extent = Extent;
			float k = PixelsPerUnit;
			AutoScrollMinSize = new Size((int)Math.Ceiling(extent.Width * k) + 1, (int)Math.Ceiling(extent.Height * k) + 1);
		}
	}
}
