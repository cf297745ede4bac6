/*
 * Calls the mouse handlers of an AddFlow subclass directly with left-button events, in pixels at
 * zoom 1. The tests check selection, moving with grid snap, resizing by a handle, stretching and
 * reconnecting links, and drawing nodes and links. Flow builds 40 by 40 nodes and counts
 * SelectionChange events. Drag turns a list of (x, y) pairs into one press, the moves and one
 * release. Each test then reads back the items, the selection and the undo code.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Xunit;

namespace Tests
{
	public class MouseTests
	{
		/// <summary>A control whose mouse handlers the tests call, in pixels at zoom 1</summary>
		private class Flow : AddFlow
		{
			public int SelectionChanges;

			public Flow()
			{
				Size = new Size(800, 600);
				SelectionChange += (s, e) => SelectionChanges++;
			}

			public Node Node(float x, float y)
			{
				Node node = new Node(x, y, 40, 40, null, this);
				AddNode(node);
				return node;
			}

			public Link Link(Node org, Node dst)
			{
				Link link = new Link(org, dst, null, this);
				AddLink(link);
				return link;
			}

			/// <summary>Presses the left button at the first point, moves through the others and releases at the last</summary>
			public void Drag(params int[] xy)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, xy[0], xy[1], 0));
				for (int i = 2; i < xy.Length; i += 2)
					OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, xy[i], xy[i + 1], 0));
				// The release reuses the last pair, so with a single pair the press and the
				// release land on the same point: a click.
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, xy[xy.Length - 2], xy[xy.Length - 1], 0));
			}
		}

		[Fact]
		public void ClicksPassOverHiddenAndUnselectableItems()
		{
			Flow flow = new Flow();
			Node below = flow.Node(100, 100);
			Node hidden = flow.Node(100, 100);
			hidden.IsHitTestVisible = false;
			// hidden lies on top of below at the same place, and the click passes through it to
			// below.
			flow.Drag(120, 120);
			Assert.Equal(new Item[] { below }, flow.SelectedItems);
			Assert.Equal(1, flow.SelectionChanges);
			// Clicking the node that is already selected leaves the selection as it is, so no
			// second event is raised.
			flow.Drag(120, 120);
			Assert.Equal(1, flow.SelectionChanges);

			Node unselectable = flow.Node(300, 100);
			unselectable.IsSelectable = false;
			flow.Drag(320, 120);
			Assert.Empty(flow.SelectedItems);
			Assert.Equal(2, flow.SelectionChanges);

			// A rubber band takes only the items inside it that can be selected
			flow.Drag(50, 50, 200, 200, 400, 300);
			Assert.Equal(new Item[] { below }, flow.SelectedItems);
			Assert.Equal(3, flow.SelectionChanges);
		}

		[Fact]
		public void MovingSnapsToTheGridAndIsOneUndoStep()
		{
			Flow flow = new Flow();
			flow.GridSnap = true;
			flow.GridSize = new Size(10, 10);
			Node a = flow.Node(13, 17);
			Node b = flow.Node(200, 17);
			b.IsYMoveable = false;
			flow.SelectAll();
			flow.ResetChangedFlag();
			// The drag moves by (20, 20), which would put a at (33, 37); the grid of 10 snaps this
			// to (30, 40). b cannot move in Y, so it only goes to x 220 and keeps y 17.
			flow.Drag(30, 30, 40, 40, 50, 50);
			Assert.Equal(new PointF(30, 40), a.Location);
			Assert.Equal(new PointF(220, 17), b.Location);
			Assert.True(flow.IsChanged);
			Assert.Equal(Action.cmMove, flow.TaskManager.UndoCode);
			flow.TaskManager.Undo();
			Assert.Equal(new PointF(13, 17), a.Location);
			Assert.Equal(new PointF(200, 17), b.Location);
		}

		[Fact]
		public void ResizingByAHandleKeepsTheFixedSide()
		{
			Flow flow = new Flow();
			Node a = flow.Node(100, 100);
			a.IsXSizeable = false;
			flow.Drag(120, 120);
			// The earlier click selected a. This drag starts on its bottom-right handle at (140,
			// 140) and adds (20, 30). Because the width is fixed, only the height grows, from 40
			// to 70, and the top-left corner stays put.
			flow.Drag(140, 140, 160, 170);
			Assert.Equal(new RectangleF(100, 100, 40, 70), a.Bounds);
			Assert.Equal(Action.cmResize, flow.TaskManager.UndoCode);
			flow.CanSizeItems = false;
			flow.Drag(140, 170, 160, 200);
			Assert.Equal(new SizeF(40, 70), a.Size);
		}

		[Fact]
		public void StretchingAddsAPointAndAStraightenedPointIsRemoved()
		{
			Flow flow = new Flow();
			flow.RemovePointDistance = 5;
			Link link = flow.Link(flow.Node(100, 100), flow.Node(300, 100));
			// The link runs along y 120 from x 140 to x 300. Grabbing it at x 200 and dragging
			// down inserts a point where the mouse is released.
			flow.Drag(200, 120, 200, 160, 200, 200);
			Assert.Equal(3, link.Points.Count);
			Assert.Equal(new PointF(200, 200), link.Points[1]);
			Assert.Equal(Action.cmStretchLink, flow.TaskManager.UndoCode);
			// The point ends up 4 units from the straight line, which is within
			// RemovePointDistance 5, so it is dropped.
			flow.Drag(200, 200, 200, 150, 200, 124);
			Assert.Equal(2, link.Points.Count);
			flow.TaskManager.Undo();
			Assert.Equal(new PointF(200, 200), link.Points[1]);
			link.IsStretchable = false;
			// (170, 170) lies on the segment from a's corner (140, 140) to (200, 200). With
			// stretching off, this drag leaves the point where it is.
			flow.Drag(170, 170, 170, 270);
			Assert.Equal(new PointF(200, 200), link.Points[1]);
		}

		[Fact]
		public void DrawnLinksFollowTheRulesAndPins()
		{
			Flow flow = new Flow();
			flow.MouseAction = MouseAction.maNode;
			flow.CanReflexLink = false;
			flow.CanMultiLink = false;
			Node a = flow.Node(100, 100), b = flow.Node(300, 100), c = flow.Node(300, 300);
			flow.Link(a, b);
			int added = 0;
			flow.AfterAddLink += (s, e) => added++;
			// With maNode set, a drag that starts on a node draws a link. This one ends on a again
			// while CanReflexLink is off.
			flow.Drag(120, 120, 200, 200, 120, 125);
			// A link already joins a and b, so with CanMultiLink off this one is refused even
			// though it runs the other way.
			flow.Drag(320, 120, 200, 120, 120, 120);
			c.IsInLinkable = false;
			flow.Drag(120, 120, 200, 200, 320, 320);
			Assert.Equal(0, added);
			Assert.Single(flow.Items.OfType<Link>());

			c.IsInLinkable = true;
			c.Pins = new System.Collections.Generic.List<PointF> { new PointF(50, 0), new PointF(50, 100) };
			// The release is nearest c's bottom pin, (50, 100) on the box at (300, 300), which
			// lies at (320, 340).
			flow.Drag(120, 120, 200, 200, 318, 343);
			Assert.Equal(1, added);
			Link link = flow.Items.OfType<Link>().Last();
			Assert.Same(c, link.Dst);
			Assert.Equal(new PointF(320, 340), link.Points[link.Points.Count - 1]);
			Assert.Equal(new Item[] { link }, flow.SelectedItems);
			Assert.Equal(Action.cmCreateLink, flow.TaskManager.UndoCode);
		}

		[Fact]
		public void DraggingALinkEndReconnectsIt()
		{
			Flow flow = new Flow();
			Node a = flow.Node(100, 100), b = flow.Node(300, 100), c = flow.Node(300, 300);
			b.Pins = new System.Collections.Generic.List<PointF> { new PointF(50, 0), new PointF(50, 100) };
			c.Pins = b.Pins;
			Link link = flow.Link(a, b);
			flow.Drag(200, 120);
			PointF end = link.Points[1];
			// The end is grabbed and dropped beside c's bottom pin, so it reconnects to c at (320,
			// 340).
			flow.Drag((int)end.X, (int)end.Y, 310, 200, 318, 338);
			Assert.Same(c, link.Dst);
			Assert.Equal(new PointF(320, 340), link.Points[1]);
			Assert.Equal(Action.cmDestLink, flow.TaskManager.UndoCode);
			flow.TaskManager.Undo();
			Assert.Same(b, link.Dst);
			Assert.Equal(end, link.Points[1]);

			flow.CanReflexLink = false;
			// Dropping the end on a, the origin, would make a reflex link, so the end stays on b.
			flow.Drag((int)end.X, (int)end.Y, 200, 120, 120, 120);
			Assert.Same(b, link.Dst);
		}

		[Fact]
		public void DrawnNodesGoThroughBeforeAddNode()
		{
			Flow flow = new Flow();
			flow.MouseAction = MouseAction.maNode;
			// The handler sets the size before the node is added. The drawn 100 by 60 box
			// therefore becomes 24 by 24 at the press point.
			flow.BeforeAddNode += (s, e) => e.Size = new SizeF(24, 24);
			flow.Drag(100, 100, 150, 150, 200, 160);
			Node node = flow.Items.OfType<Node>().Single();
			Assert.Equal(new RectangleF(100, 100, 24, 24), node.Bounds);
			Assert.Equal(Action.cmCreateNode, flow.TaskManager.UndoCode);
			// This second handler sets Cancel, so no node is added for the next drag.
			flow.BeforeAddNode += (s, e) => e.Cancel.Cancel = true;
			flow.Drag(300, 300, 350, 350);
			Assert.Single(flow.Items);
		}
	}
}
