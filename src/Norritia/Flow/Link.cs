using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Norritia.Flow
{
	/// <summary>
	/// A link of a diagram: a line from an origin node to a destination node through its points.
	/// The first and last points are the ends: on the node outline, on a pin, or where they were
	/// set when IsAdjustOrg or IsAdjustDst is true.
	/// </summary>
	public class Link : Item
	{
		private Node org;
		private Node dst;
		internal int pinOrg = -1;
		internal int pinDst = -1;
		private LineStyle lineStyle = LineStyle.Normal;
		private readonly PointCollection points;
		private bool isAdjustOrg;
		private bool isAdjustDst;
		private bool isStretchable = true;
		private bool isOrientedText;
		private bool isArrowOrg;
		private bool isArrowDst = true;
		private bool isArrowMid;
		private bool isCaptionsHilighted = true;
		private GraphicsPath arrowOrg;
		private GraphicsPath arrowDst;
		private GraphicsPath arrowMid;
		private float roundedCornerSize;
		private float jumpSize = 3;

		/// <summary>Creates a link with the default look and no nodes</summary>
		public Link()
		{
			points = new PointCollection(this);
		}

		/// <summary>
		/// Creates a link with the look of the control's LinkModel. The link is not added to the control.
		/// </summary>
		public Link(Node org, Node dst, string text, AddFlow addflow)
			: this(org, dst, text, addflow == null ? null : addflow.LinkModel)
		{
		}

		/// <summary>
		/// Creates a link from pin pinOrg of org to pin pinDst of dst
		/// </summary>
		public Link(Node org, Node dst, int pinOrg, int pinDst, string text, AddFlow addflow)
			: this(null, null, text, addflow == null ? null : addflow.LinkModel)
		{
			this.pinOrg = pinOrg;
			this.pinDst = pinDst;
			Org = org;
			Dst = dst;
		}

		/// <summary>
		/// Creates a link with the look of a model link
		/// </summary>
		public Link(Node org, Node dst, string text, Link model)
			: this()
		{
			if (model != null)
				CopyFrom(model);
			Text = text;
			Org = org;
			Dst = dst;
		}

		/// <summary>Gets or sets the origin node</summary>
		public Node Org
		{
			get { return org; }
			set { SetEnd(ref org, value, "Org"); }
		}

		/// <summary>Gets or sets the destination node</summary>
		public Node Dst
		{
			get { return dst; }
			set { SetEnd(ref dst, value, "Dst"); }
		}

		/// <summary>Gets or sets how the line goes through the points</summary>
		public LineStyle LineStyle
		{
			get { return lineStyle; }
			set
			{
				if (addflow != null)
					addflow.TaskManager.BeginAction((int)Action.cmModify);
				Set(ref lineStyle, value);
				ResetPointsIfNeeded();
				if (addflow != null)
					addflow.TaskManager.EndAction();
			}
		}

		/// <summary>Gets the points of the line; setting one works as SetPoint</summary>
		[Browsable(false)]
		public PointCollection Points
		{
			get { return points; }
		}

		/// <summary>Gets or sets whether the origin point stays where it is set instead of on the node</summary>
		public bool IsAdjustOrg
		{
			get { return isAdjustOrg; }
			set { Set(ref isAdjustOrg, value); UpdateEnds(); }
		}

		/// <summary>Gets or sets whether the destination point stays where it is set instead of on the node</summary>
		public bool IsAdjustDst
		{
			get { return isAdjustDst; }
			set { Set(ref isAdjustDst, value); UpdateEnds(); }
		}

		/// <summary>Gets or sets whether the user can bend the link</summary>
		public bool IsStretchable
		{
			get { return isStretchable; }
			set { Set(ref isStretchable, value); }
		}

		/// <summary>Gets or sets whether the text follows the direction of the link</summary>
		public bool IsOrientedText
		{
			get { return isOrientedText; }
			set { Set(ref isOrientedText, value); }
		}

		/// <summary>Gets or sets whether an arrow is drawn at the origin</summary>
		public bool IsArrowOrg
		{
			get { return isArrowOrg; }
			set { Set(ref isArrowOrg, value); }
		}

		/// <summary>Gets or sets whether an arrow is drawn at the destination</summary>
		public bool IsArrowDst
		{
			get { return isArrowDst; }
			set { Set(ref isArrowDst, value); }
		}

		/// <summary>Gets or sets whether an arrow is drawn at the middle</summary>
		public bool IsArrowMid
		{
			get { return isArrowMid; }
			set { Set(ref isArrowMid, value); }
		}

		/// <summary>Gets or sets whether the link's captions are shown selected with it</summary>
		public bool IsCaptionsHilighted
		{
			get { return isCaptionsHilighted; }
			set { Set(ref isCaptionsHilighted, value); }
		}

		/// <summary>Gets or sets the shape of the origin arrow; null draws the default arrow</summary>
		public GraphicsPath ArrowOrg
		{
			get { return arrowOrg; }
			set { Set(ref arrowOrg, value); }
		}

		/// <summary>Gets or sets the shape of the destination arrow; null draws the default arrow</summary>
		public GraphicsPath ArrowDst
		{
			get { return arrowDst; }
			set { Set(ref arrowDst, value); }
		}

		/// <summary>Gets or sets the shape of the middle arrow; null draws the default arrow</summary>
		public GraphicsPath ArrowMid
		{
			get { return arrowMid; }
			set { Set(ref arrowMid, value); }
		}

		/// <summary>Gets or sets the radius of the rounded corners of orthogonal links</summary>
		public float RoundedCornerSize
		{
			get { return roundedCornerSize; }
			set { Set(ref roundedCornerSize, value); }
		}

		/// <summary>Gets or sets the size of the jumps drawn where links cross</summary>
		public float JumpSize
		{
			get { return jumpSize; }
			set { Set(ref jumpSize, value); }
		}

		/// <summary>Gets the number of points</summary>
		public int CountPoints()
		{
			return points.Count;
		}

		/// <summary>Inserts a point before the destination point</summary>
		public void AddPoint(PointF pt)
		{
			EditPoints(list => list.Insert(Math.Max(0, list.Count - 1), pt));
		}

		/// <summary>Sets the point at index</summary>
		public void SetPoint(PointF pt, int index)
		{
			EditPoints(list => list[index] = pt);
		}

		/// <summary>Removes every point but the two ends</summary>
		public void ClearPoints()
		{
			EditPoints(list =>
			{
				if (list.Count > 2)
					list.RemoveRange(1, list.Count - 2);
			});
		}

		/// <summary>Applies a change to the points, updates the ends and records the change</summary>
		internal void EditPoints(Action<List<PointF>> edit)
		{
			PointF[] old = points.Raw.ToArray();
			edit(points.Raw);
			UpdateEnds();
			if (addflow != null)
				addflow.OnPointsChanged(this, old);
		}

		/// <summary>Puts back points saved by a task</summary>
		internal void RestorePoints(PointF[] pts)
		{
			points.Raw.Clear();
			points.Raw.AddRange(pts);
			UpdateEnds();
			if (addflow != null)
				addflow.Repaint();
		}

		/// <summary>Gets the points of the drawn line, curves flattened</summary>
		internal PointF[] GetPathPoints()
		{
			return AddFlow.GetLinePoints(lineStyle, points.Raw, roundedCornerSize);
		}

		private void SetEnd(ref Node end, Node value, string name)
		{
			if (end == value)
				return;
			bool wasLoop = org != null && org == dst;
			if (addflow != null)
			{
				addflow.TaskManager.BeginAction((int)(name == "Org" ? Action.cmOrgLink : Action.cmDestLink));
				end.links.Remove(this);
				value.links.Add(this);
			}
			Set(ref end, value, name);
			if (org != null && dst != null)
			{
				if (points.Count < 2 || wasLoop != (org == dst))
					ResetPoints();
				else
					UpdateEnds();
			}
			if (addflow != null)
				addflow.TaskManager.EndAction();
		}

		/// <summary>Gives the link the points of its line style when it lacks them, else updates its ends</summary>
		internal void ResetPointsIfNeeded()
		{
			if (NeedsNewPoints())
				ResetPoints();
			else
				UpdateEnds();
		}

		private bool NeedsNewPoints()
		{
			if (org == null || dst == null)
				return false;
			int n = points.Count;
			if (n < 2)
				return true;
			if (org == dst)
				return n < 4;
			switch (lineStyle)
			{
				case LineStyle.Bezier:
				case LineStyle.Spline:
				case LineStyle.CompatibilityLink:
					return n < 4;
				case LineStyle.VH:
					return n != 3;
				case LineStyle.Orthogonal:
					for (int i = 1; i < n; i++)
					{
						PointF a = points[i - 1], b = points[i];
						if (Math.Abs(a.X - b.X) > 0.01f && Math.Abs(a.Y - b.Y) > 0.01f)
							return true;
					}
					return n < 3;
			}
			return false;
		}

		/// <summary>Gives the link the points its line style starts with</summary>
		internal void ResetPoints()
		{
			if (org == null || dst == null)
				return;
			List<PointF> raw = points.Raw;
			PointF a = isAdjustOrg && raw.Count >= 2 ? raw[0] : Reference(org, pinOrg);
			PointF b = isAdjustDst && raw.Count >= 2 ? raw[raw.Count - 1] : Reference(dst, pinDst);
			EditPoints(list =>
			{
				list.Clear();
				list.Add(a);
				if (org == dst)
				{
					RectangleF r = org.Bounds;
					float d = Math.Max(20, r.Height / 2);
					list.Add(new PointF(r.X + r.Width * 3 / 4, r.Y - d));
					list.Add(new PointF(r.X + r.Width / 4, r.Y - d));
				}
				else if (lineStyle == LineStyle.Bezier || lineStyle == LineStyle.Spline || lineStyle == LineStyle.CompatibilityLink)
				{
					// Thirds of the way between the outlines, so that no inner point falls inside a node
					PointF p = isAdjustOrg || org.HasPin(pinOrg) ? a : org.GetOutlinePoint(b), q = isAdjustDst || dst.HasPin(pinDst) ? b : dst.GetOutlinePoint(a);
					list.Add(new PointF(p.X + (q.X - p.X) / 3, p.Y + (q.Y - p.Y) / 3));
					list.Add(new PointF(p.X + (q.X - p.X) * 2 / 3, p.Y + (q.Y - p.Y) * 2 / 3));
				}
				else if (lineStyle == LineStyle.VH)
					list.Add(new PointF(a.X, b.Y));
				else if (lineStyle == LineStyle.Orthogonal)
				{
					bool startH = IsHorizontalStart(a, b);
					bool endH = dst.HasPin(pinDst) ? IsSidePin(dst.Pins[pinDst].X) : startH;
					if (startH != endH)
						list.Add(startH ? new PointF(b.X, a.Y) : new PointF(a.X, b.Y));
					else if (startH)
					{
						float mx = (a.X + b.X) / 2;
						list.Add(new PointF(mx, a.Y));
						list.Add(new PointF(mx, b.Y));
					}
					else
					{
						float my = (a.Y + b.Y) / 2;
						list.Add(new PointF(a.X, my));
						list.Add(new PointF(b.X, my));
					}
				}
				list.Add(b);
			});
		}

		/// <summary>Whether an orthogonal route from a to b starts horizontally</summary>
		private bool IsHorizontalStart(PointF a, PointF b)
		{
			if (org.HasPin(pinOrg))
				return IsSidePin(org.Pins[pinOrg].X);
			if (dst.HasPin(pinDst))
				return IsSidePin(dst.Pins[pinDst].X);
			return Math.Abs(b.X - a.X) >= Math.Abs(b.Y - a.Y);
		}

		private static bool IsSidePin(float x)
		{
			return x <= 0 || x >= 100;
		}

		/// <summary>The pin of the node, or its centre</summary>
		private static PointF Reference(Node node, int pin)
		{
			return node.HasPin(pin) ? node.GetPinPoint(pin) : Geometry.Center(node.Bounds);
		}

		/// <summary>
		/// Puts the ends that are not adjusted on their node's outline or pin, and makes the
		/// captions of the link follow it.
		/// </summary>
		internal void UpdateEnds()
		{
			List<PointF> raw = points.Raw;
			int n = raw.Count;
			if (org == null || dst == null || n < 2)
				return;
			if (org == dst)
			{
				SetNormalEnds(raw);
			}
			else if (lineStyle == LineStyle.VH && n == 3)
			{
				PointF a = isAdjustOrg ? raw[0] : Reference(org, pinOrg);
				PointF b = isAdjustDst ? raw[2] : Reference(dst, pinDst);
				raw[1] = new PointF(a.X, b.Y);
				if (!isAdjustOrg && !org.HasPin(pinOrg))
					raw[0] = org.GetOutlinePoint(raw[1]);
				else
					raw[0] = a;
				if (!isAdjustDst && !dst.HasPin(pinDst))
					raw[2] = dst.GetOutlinePoint(raw[1]);
				else
					raw[2] = b;
			}
			else if (lineStyle == LineStyle.Orthogonal && n >= 3)
			{
				if (!isAdjustOrg)
					SetOrthogonalEnd(raw, org, pinOrg, 0, 1);
				if (!isAdjustDst)
					SetOrthogonalEnd(raw, dst, pinDst, n - 1, n - 2);
			}
			else
				SetNormalEnds(raw);
			foreach (Caption caption in captions)
				caption.FollowOwner();
		}

		private void SetNormalEnds(List<PointF> raw)
		{
			int n = raw.Count;
			if (!isAdjustOrg)
			{
				PointF target = n > 2 ? raw[1] : (isAdjustDst ? raw[n - 1] : Reference(dst, pinDst));
				raw[0] = org.HasPin(pinOrg) ? org.GetPinPoint(pinOrg) : org.GetOutlinePoint(target);
			}
			if (!isAdjustDst)
			{
				PointF target = n > 2 ? raw[n - 2] : raw[0];
				raw[n - 1] = dst.HasPin(pinDst) ? dst.GetPinPoint(pinDst) : dst.GetOutlinePoint(target);
			}
		}

		/// <summary>
		/// Puts an end of an orthogonal link on the middle of the node side the first segment
		/// leaves from (or on its pin), and moves the next point so that the segment stays
		/// horizontal or vertical.
		/// </summary>
		private static void SetOrthogonalEnd(List<PointF> raw, Node node, int pin, int end, int next)
		{
			PointF p = raw[end], q = raw[next];
			bool horizontal = Math.Abs(q.Y - p.Y) <= Math.Abs(q.X - p.X);
			RectangleF r = node.Bounds;
			PointF c = Geometry.Center(r);
			if (node.HasPin(pin))
			{
				p = node.GetPinPoint(pin);
				PointF pct = node.Pins[pin];
				if (IsSidePin(pct.X))
					horizontal = true;
				else if (pct.Y <= 0 || pct.Y >= 100)
					horizontal = false;
			}
			else if (horizontal)
				p = new PointF(q.X >= c.X ? r.Right : r.Left, c.Y);
			else
				p = new PointF(c.X, q.Y >= c.Y ? r.Bottom : r.Top);
			raw[end] = p;
			raw[next] = horizontal ? new PointF(q.X, p.Y) : new PointF(p.X, q.Y);
		}

		internal override void CopyFrom(Item model)
		{
			base.CopyFrom(model);
			Link link = (Link)model;
			lineStyle = link.lineStyle;
			isAdjustOrg = link.isAdjustOrg;
			isAdjustDst = link.isAdjustDst;
			isStretchable = link.isStretchable;
			isOrientedText = link.isOrientedText;
			isArrowOrg = link.isArrowOrg;
			isArrowDst = link.isArrowDst;
			isArrowMid = link.isArrowMid;
			isCaptionsHilighted = link.isCaptionsHilighted;
			arrowOrg = link.arrowOrg == null ? null : (GraphicsPath)link.arrowOrg.Clone();
			arrowDst = link.arrowDst == null ? null : (GraphicsPath)link.arrowDst.Clone();
			arrowMid = link.arrowMid == null ? null : (GraphicsPath)link.arrowMid.Clone();
			roundedCornerSize = link.roundedCornerSize;
			jumpSize = link.jumpSize;
		}
	}

	/// <summary>
	/// The points of a link. Setting a point works as Link.SetPoint.
	/// </summary>
	public class PointCollection : Collection<PointF>
	{
		private readonly Link link;

		internal PointCollection(Link link)
		{
			this.link = link;
		}

		/// <summary>The list itself, changed without notice</summary>
		internal List<PointF> Raw
		{
			get { return (List<PointF>)Items; }
		}

		/// <summary>Sets a point through the link</summary>
		protected override void SetItem(int index, PointF item)
		{
			link.SetPoint(item, index);
		}

		/// <summary>Inserts a point through the link</summary>
		protected override void InsertItem(int index, PointF item)
		{
			link.EditPoints(list => list.Insert(index, item));
		}

		/// <summary>Removes a point through the link</summary>
		protected override void RemoveItem(int index)
		{
			link.EditPoints(list => list.RemoveAt(index));
		}

		/// <summary>Removes the inner points through the link</summary>
		protected override void ClearItems()
		{
			link.ClearPoints();
		}
	}
}
