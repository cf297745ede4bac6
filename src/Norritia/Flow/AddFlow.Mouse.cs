using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Norritia.Flow
{
	/// <summary>
	/// Editing with the mouse and the keyboard: selection, moving, resizing, drawing nodes, links
	/// and captions, stretching and reconnecting links, panning, zooming, in-place text editing
	/// (F2) and tooltips. Each edit is one undo step.
	/// </summary>
	public partial class AddFlow
	{
		/// <summary>What the mouse is dragging</summary>
		private enum MouseDrag
		{
			None, Select, Move, Resize, LinkPoint, LinkSegment, LinkEnd, NewNode, NewCaption, NewLink, Pan, Zoom
		}

		private static readonly Cursor[] handleCursors =
		{
			Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE
		};

		private MouseDrag drag;
		/// <summary>Whether the mouse went farther than the drag threshold since the button went down</summary>
		private bool dragged;
		/// <summary>Whether the link being drawn left its origin node</summary>
		private bool leftOrigin;
		private Point downClient;
		private Point panOrigin;
		private PointF downPt;
		private PointF curPt;
		/// <summary>The item resized, the link edited, or the origin of the link being drawn</summary>
		private Item dragItem;
		/// <summary>The handle of the resized item, the link point dragged, or the segment bent</summary>
		private int dragIndex;
		private List<BoxItem> movedBoxes;
		private List<Link> movedLinks;
		private ToolTip toolTip;
		/// <summary>Shows the tooltip when the mouse has rested on an item</summary>
		private Timer tipTimer;
		private Item tipItem;
		private InPlaceEditor editor;

		#region Mouse and keyboard

		/// <summary>Starts a gesture of the current MouseAction</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || e.Clicks > 1)
				return;
			Focus();
			HideTooltip(null);
			downClient = e.Location;
			downPt = curPt = PointToAddFlow(e.Location);
			dragged = leftOrigin = false;
			dragItem = null;
			drag = StartDrag();
		}

		/// <summary>Follows the gesture, or shows the cursor and tooltip of what is under the mouse</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (drag == MouseDrag.None)
			{
				Hover(e.Location);
				return;
			}
			Size threshold = SystemInformation.DragSize;
			if (!dragged && Math.Abs(e.X - downClient.X) < threshold.Width && Math.Abs(e.Y - downClient.Y) < threshold.Height)
				return;
			dragged = true;
			if (drag == MouseDrag.Pan)
			{
				AutoScrollPosition = new Point(panOrigin.X - e.X + downClient.X, panOrigin.Y - e.Y + downClient.Y);
				return;
			}
			if (CanDragScroll && !ClientRectangle.Contains(e.Location))
			{
				int dx = e.X < 0 ? e.X : Math.Max(0, e.X - ClientSize.Width);
				int dy = e.Y < 0 ? e.Y : Math.Max(0, e.Y - ClientSize.Height);
				AutoScrollPosition = new Point(-AutoScrollPosition.X + dx, -AutoScrollPosition.Y + dy);
			}
			curPt = PointToAddFlow(e.Location);
			int pin;
			if (drag == MouseDrag.NewLink && LinkTarget(curPt, out pin) != dragItem)
				leftOrigin = true;
			Invalidate();
		}

		/// <summary>Ends the gesture: the change it makes is one undo step</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			MouseDrag kind = drag;
			if (kind != MouseDrag.None && e.Button == MouseButtons.Left)
			{
				drag = MouseDrag.None;
				curPt = PointToAddFlow(e.Location);
				try
				{
					EndDrag(kind, e.Location);
				}
				finally
				{
					Invalidate();
				}
			}
			base.OnMouseUp(e);
		}

		/// <summary>Frees the tooltip</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && toolTip != null)
			{
				toolTip.Dispose();
				tipTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Hides the tooltip</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			HideTooltip(null);
		}

		/// <summary>F2 edits the text of the selected item; Escape abandons the gesture</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.F2 && selectedItems.Count == 1 && selectedItems[0].IsEditable)
				BeginEdit(selectedItems[0]);
			else if (e.KeyCode == Keys.Escape && drag != MouseDrag.None)
			{
				drag = MouseDrag.None;
				Invalidate();
			}
		}

		private MouseDrag StartDrag()
		{
			if (MouseAction == MouseAction.maPan)
			{
				panOrigin = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
				return MouseDrag.Pan;
			}
			if (MouseAction == MouseAction.maZoom)
				return MouseDrag.Zoom;
			Item item;
			if (HandleAt(downClient, out item, out dragIndex))
			{
				dragItem = item;
				Link handleLink = item as Link;
				if (handleLink == null)
					return MouseDrag.Resize;
				return dragIndex == 0 || dragIndex == handleLink.Points.Count - 1 ? MouseDrag.LinkEnd : MouseDrag.LinkPoint;
			}
			int pin;
			Node node = MouseAction == MouseAction.maNode ? LinkTarget(downPt, out pin) : null;
			if (node != null && node.IsOutLinkable)
			{
				dragItem = node;
				return MouseDrag.NewLink;
			}
			item = items.LastOrDefault(i => i.IsSelectable && i.IsHitTestVisible && HitTest(i, downPt));
			if (item == null)
				return MouseAction == MouseAction.maNode ? MouseDrag.NewNode : MouseAction == MouseAction.maCaption ? MouseDrag.NewCaption : MouseDrag.Select;
			SelectByClick(item);
			if (!item.isSelected)
				return MouseDrag.None;
			dragItem = item;
			Link link = item as Link;
			if (link == null)
			{
				CollectMoved();
				return MouseDrag.Move;
			}
			dragIndex = SegmentAt(link, downPt);
			return dragIndex >= 0 ? MouseDrag.LinkSegment : MouseDrag.None;
		}

		private void EndDrag(MouseDrag kind, Point client)
		{
			if (!dragged && (kind == MouseDrag.NewNode || kind == MouseDrag.NewCaption))
				kind = MouseDrag.Select;
			if (!dragged && kind == MouseDrag.NewLink && dragItem.IsSelectable)
				SelectByClick(dragItem);
			if (!dragged && kind != MouseDrag.Select && kind != MouseDrag.Zoom)
				return;
			switch (kind)
			{
				case MouseDrag.Select:
					SelectInRectangle();
					break;
				case MouseDrag.Move:
					Step(Action.cmMove, MoveSelection);
					break;
				case MouseDrag.Resize:
					RectangleF r = ResizedBounds();
					BoxItem box = (BoxItem)dragItem;
					Step(Action.cmResize, () =>
					{
						box.Location = r.Location;
						box.Size = r.Size;
					});
					break;
				case MouseDrag.LinkPoint:
				case MouseDrag.LinkSegment:
					StretchLink(kind);
					break;
				case MouseDrag.LinkEnd:
					Reconnect();
					break;
				case MouseDrag.NewNode:
					AddDrawnNode();
					break;
				case MouseDrag.NewCaption:
					RectangleF c = SnapRectangle(DragRectangle());
					Caption caption = new Caption(c.X, c.Y, c.Width, c.Height, captionModel.Text, null, this);
					ChangeSelection(() => Step(Action.cmCreateCaption, () => AddAndSelect(caption)));
					break;
				case MouseDrag.NewLink:
					AddDrawnLink();
					break;
				case MouseDrag.Zoom:
					ZoomAt(client);
					break;
			}
		}

		/// <summary>Sets the cursor for the handle under the mouse and the tooltip of the item under it</summary>
		private void Hover(Point client)
		{
			Item item;
			int index;
			if (MouseAction == MouseAction.maPan)
				Cursor = Cursors.Hand;
			else if (HandleAt(client, out item, out index))
				Cursor = item is Link ? Cursors.SizeAll : handleCursors[index];
			else
				Cursor = Cursors.Default;
			item = GetItemAt(PointToAddFlow(client));
			if (item == tipItem)
				return;
			HideTooltip(item);
			if (item == null || string.IsNullOrEmpty(item.Tooltip))
				return;
			if (toolTip == null)
			{
				toolTip = new ToolTip();
				tipTimer = new Timer();
				tipTimer.Interval = toolTip.InitialDelay;
				tipTimer.Tick += (s, e) => ShowTooltip();
			}
			tipTimer.Start();
		}

		private void HideTooltip(Item item)
		{
			tipItem = item;
			if (toolTip == null)
				return;
			toolTip.Hide(this);
			tipTimer.Stop();
		}

		private void ShowTooltip()
		{
			tipTimer.Stop();
			Point p = PointToClient(MousePosition);
			if (tipItem != null && tipItem.AddFlow == this && drag == MouseDrag.None && ClientRectangle.Contains(p))
				toolTip.Show(tipItem.Tooltip, this, p.X, p.Y + SystemInformation.CursorSize.Height, toolTip.AutoPopDelay);
		}

		#endregion

		#region Hit testing

		/// <summary>
		/// Finds the selection handle under a client point that can be dragged: a handle of a box
		/// that can be resized, an end of a link, or an inner point of a stretchable link.
		/// </summary>
		private bool HandleAt(Point client, out Item item, out int index)
		{
			float reach = HandleSize / 2 + 1;
			for (int s = selectedItems.Count - 1; s >= 0; s--)
			{
				item = selectedItems[s];
				PointF[] pts = GetHandlePoints(item);
				for (index = 0; index < pts.Length; index++)
				{
					PointF c = DiagramToClient(pts[index]);
					if (Math.Abs(c.X - client.X) <= reach && Math.Abs(c.Y - client.Y) <= reach && IsHandleActive(item, index, pts.Length))
						return true;
				}
			}
			item = null;
			index = -1;
			return false;
		}

		private bool IsHandleActive(Item item, int index, int count)
		{
			BoxItem box = item as BoxItem;
			if (box != null)
				return CanSizeItems && (box.IsXSizeable || box.IsYSizeable);
			Link link = (Link)item;
			return index == 0 || index == count - 1 || (link.IsStretchable && link.LineStyle != LineStyle.Orthogonal && link.LineStyle != LineStyle.VH);
		}

		/// <summary>
		/// The node a link end at a point goes to: the topmost node the mouse finds there, else one
		/// with a pin near the point; pin is that pin or -1.
		/// </summary>
		private Node LinkTarget(PointF pt, out int pin)
		{
			Node node = (Node)(items.LastOrDefault(i => i is Node && i.IsHitTestVisible && HitTest(i, pt))
				?? items.LastOrDefault(i => i is Node && i.IsHitTestVisible && NearestPin((Node)i, pt) >= 0));
			pin = node == null ? -1 : NearestPin(node, pt);
			return node;
		}

		/// <summary>
		/// The segment of a stretchable link nearest to a point, if dragging it bends the link:
		/// any segment of a straight or spline link, an inner segment of an orthogonal link; else -1.
		/// </summary>
		private static int SegmentAt(Link link, PointF pt)
		{
			List<PointF> pts = link.Points.Raw;
			LineStyle style = link.LineStyle;
			bool orthogonal = style == LineStyle.Orthogonal;
			if (!link.IsStretchable || !(orthogonal || CanRemovePoints(style)))
				return -1;
			int best = -1;
			float bestDistance = float.MaxValue;
			for (int i = orthogonal ? 1 : 0; i < pts.Count - (orthogonal ? 2 : 1); i++)
			{
				float d = Geometry.DistanceToSegment(pt, pts[i], pts[i + 1]);
				if (d < bestDistance)
				{
					best = i;
					bestDistance = d;
				}
			}
			return best;
		}

		/// <summary>Whether points can be added to and removed from links of a line style</summary>
		private static bool CanRemovePoints(LineStyle style)
		{
			return style == LineStyle.Normal || style == LineStyle.Polyline || style == LineStyle.Spline;
		}

		/// <summary>The pin of a node nearest to a point, if it is near enough; else -1</summary>
		private int NearestPin(Node node, PointF pt)
		{
			int best = -1;
			float reach = pinSize + HandleSize / PixelsPerUnit;
			for (int i = 0; node.Pins != null && i < node.Pins.Count; i++)
			{
				float d = Geometry.Distance(node.GetPinPoint(i), pt);
				if (d <= reach)
				{
					best = i;
					reach = d;
				}
			}
			return best;
		}

		#endregion

		#region Selection

		/// <summary>Runs a change of the selection and raises SelectionChange once if it changed</summary>
		private void ChangeSelection(System.Action change)
		{
			Item[] before = selectedItems.ToArray();
			change();
			FireSelectionChange(!before.SequenceEqual(selectedItems));
		}

		/// <summary>Selects only the given items, without event</summary>
		private void SelectOnly(ICollection<Item> list)
		{
			HashSet<Item> keep = new HashSet<Item>(list);
			foreach (Item item in selectedItems.ToArray())
			{
				if (!keep.Contains(item))
					SetSelected(item, false);
			}
			foreach (Item item in list)
				SetSelected(item, true);
		}

		private static bool IsAddKey()
		{
			return (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
		}

		/// <summary>A click selects the item; with Ctrl or Shift it toggles it in the selection</summary>
		private void SelectByClick(Item item)
		{
			ChangeSelection(() =>
			{
				if (IsAddKey())
					SetSelected(item, !item.isSelected);
				else if (!item.isSelected)
					SelectOnly(new[] { item });
			});
		}

		/// <summary>Selects the items inside the dragged rectangle (none after a click), added to the selection with Ctrl or Shift</summary>
		private void SelectInRectangle()
		{
			RectangleF r = DragRectangle();
			List<Item> inside = dragged ? items.Where(i => i.IsSelectable && i.IsHitTestVisible && r.Contains(GetItemBounds(i))).ToList() : new List<Item>();
			ChangeSelection(() =>
			{
				if (!IsAddKey())
					SelectOnly(inside);
				foreach (Item item in inside)
					SetSelected(item, true);
			});
		}

		private void AddAndSelect(Item item)
		{
			if (item is Node)
				AddNode((Node)item);
			else if (item is Link)
				AddLink((Link)item);
			else
				AddCaption((Caption)item);
			SelectOnly(new[] { item });
		}

		#endregion

		#region Edits

		/// <summary>Makes one undo step of a change</summary>
		private void Step(Action code, System.Action change)
		{
			taskManager.BeginAction((int)code);
			try
			{
				change();
			}
			finally
			{
				taskManager.EndAction();
			}
		}

		private static float Snap(float value, int step, bool snap)
		{
			return snap ? (float)Math.Round(value / step) * step : value;
		}

		/// <summary>A point on the grid when GridSnap is on</summary>
		private PointF SnapPoint(PointF p)
		{
			return new PointF(Snap(p.X, gridSize.Width, gridSnap), Snap(p.Y, gridSize.Height, gridSnap));
		}

		private RectangleF SnapRectangle(RectangleF r)
		{
			PointF a = SnapPoint(r.Location), b = SnapPoint(new PointF(r.Right, r.Bottom));
			return RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y);
		}

		private RectangleF DragRectangle()
		{
			return RectangleF.FromLTRB(Math.Min(downPt.X, curPt.X), Math.Min(downPt.Y, curPt.Y), Math.Max(downPt.X, curPt.X), Math.Max(downPt.Y, curPt.Y));
		}

		/// <summary>
		/// Collects what a drag of the selection moves: the selected nodes and free captions that can
		/// move, and the links between two moved nodes (their inner points). Captions that follow a
		/// moved owner are left to follow it.
		/// </summary>
		private void CollectMoved()
		{
			HashSet<Item> nodes = new HashSet<Item>(selectedItems.OfType<Node>().Where(n => n.IsXMoveable || n.IsYMoveable));
			movedBoxes = nodes.Cast<BoxItem>().ToList();
			movedLinks = items.OfType<Link>().Where(l => nodes.Contains(l.Org) && nodes.Contains(l.Dst)).ToList();
			movedBoxes.AddRange(selectedItems.OfType<Caption>().Where(c => (c.IsXMoveable || c.IsYMoveable)
				&& !(c.Owner is Node && (c.Dock != DockStyle.None || nodes.Contains(c.Owner))) && !movedLinks.Contains(c.Owner as Link)));
		}

		/// <summary>Where a moved box goes: moved on the axes it can move along, snapped to the grid</summary>
		private PointF MovedLocation(BoxItem box)
		{
			PointF p = box.Location;
			float x = box.IsXMoveable ? Snap(p.X + curPt.X - downPt.X, gridSize.Width, gridSnap) : p.X;
			float y = box.IsYMoveable ? Snap(p.Y + curPt.Y - downPt.Y, gridSize.Height, gridSnap) : p.Y;
			return new PointF(x, y);
		}

		/// <summary>The points of a moved link: inner points and adjusted ends moved</summary>
		private PointF[] MovedPoints(Link link)
		{
			PointF[] pts = link.Points.Raw.ToArray();
			for (int i = 0; i < pts.Length; i++)
			{
				if ((i > 0 || link.IsAdjustOrg) && (i < pts.Length - 1 || link.IsAdjustDst))
					pts[i] = SnapPoint(new PointF(pts[i].X + curPt.X - downPt.X, pts[i].Y + curPt.Y - downPt.Y));
			}
			return pts;
		}

		private void MoveSelection()
		{
			foreach (BoxItem box in movedBoxes)
				box.Location = MovedLocation(box);
			foreach (Link link in movedLinks)
			{
				PointF[] pts = MovedPoints(link);
				link.EditPoints(list => SetList(list, pts));
			}
		}

		private static void SetList(List<PointF> list, IEnumerable<PointF> pts)
		{
			list.Clear();
			list.AddRange(pts);
		}

		/// <summary>The box of the item being resized by its handle, on the sides it can size, snapped to the grid</summary>
		private RectangleF ResizedBounds()
		{
			BoxItem box = (BoxItem)dragItem;
			RectangleF r = box.Bounds;
			float left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
			PointF p = SnapPoint(curPt);
			int i = dragIndex;
			if (box.IsXSizeable && (i == 0 || i == 6 || i == 7))
				left = Math.Min(p.X, right - 1);
			if (box.IsXSizeable && i >= 2 && i <= 4)
				right = Math.Max(p.X, left + 1);
			if (box.IsYSizeable && i <= 2)
				top = Math.Min(p.Y, bottom - 1);
			if (box.IsYSizeable && i >= 4 && i <= 6)
				bottom = Math.Max(p.Y, top + 1);
			return RectangleF.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// The points of the link being edited: the dragged point or end at the mouse, a point added
		/// in the bent segment, or the dragged inner segment of an orthogonal link moved across.
		/// </summary>
		private List<PointF> EditedPoints(MouseDrag kind)
		{
			Link link = (Link)dragItem;
			List<PointF> pts = link.Points.Raw.ToList();
			PointF p = SnapPoint(curPt);
			int i = dragIndex;
			if (kind != MouseDrag.LinkSegment)
				pts[i] = p;
			else if (link.LineStyle != LineStyle.Orthogonal)
				pts.Insert(i + 1, p);
			else if (Math.Abs(pts[i].Y - pts[i + 1].Y) < Math.Abs(pts[i].X - pts[i + 1].X))
			{
				pts[i] = new PointF(pts[i].X, p.Y);
				pts[i + 1] = new PointF(pts[i + 1].X, p.Y);
			}
			else
			{
				pts[i] = new PointF(p.X, pts[i].Y);
				pts[i + 1] = new PointF(p.X, pts[i + 1].Y);
			}
			return pts;
		}

		/// <summary>
		/// Moves or adds a point of a link, or moves a segment of an orthogonal link; a moved or
		/// added point that ends within RemovePointDistance of the line through its neighbours is
		/// removed.
		/// </summary>
		private void StretchLink(MouseDrag kind)
		{
			Link link = (Link)dragItem;
			List<PointF> pts = EditedPoints(kind);
			int k = kind == MouseDrag.LinkSegment ? dragIndex + 1 : dragIndex;
			if (CanRemovePoints(link.LineStyle) && k > 0 && k < pts.Count - 1)
			{
				// An end that is not adjusted will sit on the line from its node's pin or centre
				PointF a = k == 1 && !link.IsAdjustOrg ? Anchor(link.Org, link.pinOrg) : pts[k - 1];
				PointF b = k == pts.Count - 2 && !link.IsAdjustDst ? Anchor(link.Dst, link.pinDst) : pts[k + 1];
				float length = Geometry.Distance(a, b);
				float distance = length == 0 ? Geometry.Distance(pts[k], a) : Math.Abs((b.X - a.X) * (pts[k].Y - a.Y) - (b.Y - a.Y) * (pts[k].X - a.X)) / length;
				if (distance <= RemovePointDistance)
					pts.RemoveAt(k);
			}
			Step(Action.cmStretchLink, () => link.EditPoints(list => SetList(list, pts)));
		}

		private static PointF Anchor(Node node, int pin)
		{
			return node.HasPin(pin) ? node.GetPinPoint(pin) : Geometry.Center(node.Bounds);
		}

		/// <summary>
		/// Drops a dragged link end: on another node (or another pin) it changes the origin or
		/// destination when the rules allow it, and an orthogonal link is routed anew; elsewhere an
		/// adjusted end just moves.
		/// </summary>
		private void Reconnect()
		{
			Link link = (Link)dragItem;
			bool isOrg = dragIndex == 0;
			bool adjust = isOrg ? link.IsAdjustOrg : link.IsAdjustDst;
			int pin;
			Node node = LinkTarget(curPt, out pin);
			Node old = isOrg ? link.Org : link.Dst;
			PointF p = SnapPoint(curPt);
			if (node == null || (node == old && pin == (isOrg ? link.pinOrg : link.pinDst)))
			{
				if (adjust)
					Step(Action.cmStretchLink, () => link.SetPoint(p, dragIndex));
				return;
			}
			if (node != old && !IsLinkAllowed(isOrg ? node : link.Org, isOrg ? link.Dst : node, link))
				return;
			Step(isOrg ? Action.cmOrgLink : Action.cmDestLink, () =>
			{
				// Undone last, this puts back the points exactly as they were
				PointF[] before = link.Points.Raw.ToArray();
				Record(new PointsTask(link, before, before));
				if (isOrg)
					link.Org = node;
				else
					link.Dst = node;
				Record(new PinTask(link, isOrg, pin));
				if (adjust)
					link.SetPoint(p, isOrg ? 0 : link.Points.Count - 1);
				if (link.LineStyle == LineStyle.Orthogonal)
					link.ResetPoints();
			});
		}

		/// <summary>
		/// Whether the user may have a link from org to dst: org must be out-linkable, dst
		/// in-linkable, a self-link needs CanReflexLink and a second link between the same two
		/// nodes CanMultiLink. A refusal is reported when CanFireError is set.
		/// </summary>
		private bool IsLinkAllowed(Node org, Node dst, Link except)
		{
			string error = null;
			if (!org.IsOutLinkable)
				error = "No link can start from this node.";
			else if (!dst.IsInLinkable)
				error = "No link can end at this node.";
			else if (org == dst && !CanReflexLink)
				error = "A link cannot go from a node to itself here.";
			else if (!CanMultiLink && org.links.Any(l => l != except && ((l.Org == org && l.Dst == dst) || (l.Org == dst && l.Dst == org))))
				error = "These nodes are already linked.";
			if (error != null && CanFireError)
				MessageBox.Show(this, error, "Link refused", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return error == null;
		}

		/// <summary>Adds the link drawn from the origin node to the node under the mouse</summary>
		private void AddDrawnLink()
		{
			Node org = (Node)dragItem;
			int pin;
			Node dst = LinkTarget(curPt, out pin);
			if (dst == null || (dst == org && !leftOrigin) || !IsLinkAllowed(org, dst, null))
				return;
			Link link = new Link(org, dst, NearestPin(org, downPt), pin, linkModel.Text, this);
			ChangeSelection(() => Step(Action.cmCreateLink, () => AddAndSelect(link)));
			FireAfterAddLink(link);
		}

		/// <summary>
		/// Adds the node drawn with the NodeModel, unless BeforeAddNode cancels it; the handler may
		/// change its size, or add a node of its own (then in the same undo step).
		/// </summary>
		private void AddDrawnNode()
		{
			RectangleF r = SnapRectangle(DragRectangle());
			BeforeAddNodeEventArgs e = new BeforeAddNodeEventArgs(r.Location, r.Size);
			ChangeSelection(() => Step(Action.cmCreateNode, () =>
			{
				FireBeforeAddNode(e);
				if (!e.Cancel.Cancel && e.Size.Width > 0 && e.Size.Height > 0)
					AddAndSelect(new Node(r.X, r.Y, e.Size.Width, e.Size.Height, nodeModel.Text, this));
			}));
		}

		/// <summary>Zooms on the dragged rectangle, or in (out with Shift) around the clicked point</summary>
		private void ZoomAt(Point client)
		{
			if (dragged)
			{
				ZoomRectangle(DragRectangle());
				return;
			}
			Zoom = (ModifierKeys & Keys.Shift) != 0 ? zoom / 1.25f : zoom * 1.25f;
			float k = PixelsPerUnit;
			AutoScrollPosition = new Point((int)(downPt.X * k) - client.X, (int)(downPt.Y * k) - client.Y);
		}

		/// <summary>The change of the pin an end of a link is attached to</summary>
		private class PinTask : Task
		{
			private readonly Link link;
			private readonly bool isOrg;
			private readonly int oldPin;
			private readonly int newPin;

			internal PinTask(Link link, bool isOrg, int pin)
			{
				Code = isOrg ? Action.cmOrgLink : Action.cmDestLink;
				this.link = link;
				this.isOrg = isOrg;
				oldPin = isOrg ? link.pinOrg : link.pinDst;
				newPin = pin;
				Redo();
			}

			public override void Undo()
			{
				SetPin(oldPin);
			}

			public override void Redo()
			{
				SetPin(newPin);
			}

			private void SetPin(int pin)
			{
				if (isOrg)
					link.pinOrg = pin;
				else
					link.pinDst = pin;
				link.UpdateEnds();
				if (link.AddFlow != null)
					link.AddFlow.Repaint();
			}
		}

		#endregion

		#region Feedback

		/// <summary>
		/// Draws what the mouse is doing: the rubber band or zoom rectangle, the node or caption
		/// being drawn, the moved or resized outlines, the link being drawn or edited.
		/// </summary>
		partial void DrawMouseFeedback(Graphics g)
		{
			if (drag == MouseDrag.None || drag == MouseDrag.Pan || !dragged)
				return;
			using (Pen pen = new Pen(Color.Black, 1 / PixelsPerUnit))
			{
				pen.DashStyle = DashStyle.Dash;
				RectangleF r = DragRectangle();
				switch (drag)
				{
					case MouseDrag.Select:
					case MouseDrag.Zoom:
						g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
						break;
					case MouseDrag.NewNode:
						DrawOutline(g, pen, nodeModel, SnapRectangle(r));
						break;
					case MouseDrag.NewCaption:
						DrawOutline(g, pen, captionModel, SnapRectangle(r));
						break;
					case MouseDrag.Resize:
						DrawOutline(g, pen, (BoxItem)dragItem, ResizedBounds());
						break;
					case MouseDrag.Move:
						foreach (BoxItem box in movedBoxes)
							DrawOutline(g, pen, box, new RectangleF(MovedLocation(box), box.Size));
						foreach (Link link in movedLinks)
							g.DrawLines(pen, MovedPoints(link));
						break;
					case MouseDrag.NewLink:
						int pin = NearestPin((Node)dragItem, downPt);
						g.DrawLine(pen, pin >= 0 ? ((Node)dragItem).GetPinPoint(pin) : Geometry.Center(((Node)dragItem).Bounds), curPt);
						break;
					default:
						g.DrawLines(pen, EditedPoints(drag).ToArray());
						break;
				}
			}
		}

		/// <summary>Draws the outline of a box item's shape at another place</summary>
		private static void DrawOutline(Graphics g, Pen pen, BoxItem model, RectangleF r)
		{
			BoxItem ghost = model is Node ? (BoxItem)new Node(r.X, r.Y, r.Width, r.Height, null, (Node)model) : new Caption(r.X, r.Y, r.Width, r.Height, null, null, (Caption)model);
			using (GraphicsPath path = ghost.GetShapePath())
				g.DrawPath(pen, path);
		}

		#endregion

		#region In-place editing

		/// <summary>Opens a text box over an item to edit its text</summary>
		private void BeginEdit(Item item)
		{
			EndEdit(true);
			RectangleF r;
			BoxItem box = item as BoxItem;
			float k = PixelsPerUnit;
			if (box != null)
				r = box.Bounds;
			else
			{
				PointF from, to;
				PointF mid = Geometry.PointAt(((Link)item).GetPathPoints(), 0.5f, out from, out to);
				r = new RectangleF(mid.X - 60 / k, mid.Y - 12 / k, 120 / k, 24 / k);
			}
			PointF a = DiagramToClient(r.Location);
			editor = new InPlaceEditor(this, item);
			editor.Font = item.Font;
			editor.Text = (item.Text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
			editor.Bounds = new Rectangle((int)a.X, (int)a.Y, Math.Max(60, (int)(r.Width * k)), Math.Max(editor.Font.Height + 8, (int)(r.Height * k)));
			Controls.Add(editor);
			editor.Focus();
			editor.SelectAll();
		}

		/// <summary>Closes the text box; when committing, the new text is one undo step</summary>
		private void EndEdit(bool commit)
		{
			InPlaceEditor box = editor;
			if (box == null)
				return;
			editor = null;
			string text = box.Text.Replace("\r\n", "\n");
			Controls.Remove(box);
			box.Dispose();
			if (commit && text != (box.Item.Text ?? "").Replace("\r\n", "\n") && box.Item.AddFlow == this)
				box.Item.Text = text;
		}

		/// <summary>
		/// The text box of in-place editing: Enter commits, Shift+Enter starts a new line, Escape
		/// cancels, leaving it commits. The keys go to the text, not to the menu shortcuts of the form.
		/// </summary>
		private class InPlaceEditor : TextBox
		{
			private readonly AddFlow owner;
			internal readonly Item Item;

			internal InPlaceEditor(AddFlow owner, Item item)
			{
				this.owner = owner;
				Item = item;
				Multiline = true;
				AcceptsReturn = true;
			}

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (keyData != Keys.Enter && keyData != Keys.Escape)
					return false;
				owner.EndEdit(keyData == Keys.Enter);
				owner.Focus();
				return true;
			}

			protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus(e);
				owner.EndEdit(true);
			}
		}

		#endregion
	}
}
