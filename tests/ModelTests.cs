/*
 * Checks the diagram model through its public members. The tests cover how nodes copy the model
 * when they are created, where link ends sit, how many points each line style starts with, how
 * captions follow their owners, and how the task manager turns changes into undo steps. Each test
 * builds its own AddFlow, mostly through Diagram, which is internal so that the serial tests can
 * reuse it.
 */
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Xunit;

namespace Tests
{
	public class ModelTests
	{
		/// <summary>
		/// Two 40 by 20 nodes on one row with a 60-unit gap between them. A straight link between
		/// them runs along y 10, from a's right side at x 40 to b's left side at x 100.
		/// </summary>
		internal static AddFlow Diagram(out Node a, out Node b)
		{
			AddFlow af = new AddFlow();
			a = new Node(0, 0, 40, 20, "a", af);
			b = new Node(100, 0, 40, 20, "b", af);
			af.AddNode(a);
			af.AddNode(b);
			return af;
		}

		[Fact]
		public void ItemsCopyTheModelOfTheirCreationOnly()
		{
			AddFlow af = new AddFlow();
			af.NodeModel.FillColor = Color.Red;
			Node n = new Node(0, 0, 10, 10, null, af);
			// The change to the model after the node exists does not reach the node, so the node
			// stays red.
			af.NodeModel.FillColor = Color.Blue;
			Assert.Equal(Color.Red, n.FillColor);
			Assert.Equal("false", n.Properties["IsNotObstacle"].Value);
			Assert.Null(n.Properties["Author"].Value);
		}

		[Fact]
		public void LinkEndsSitOnTheOutlineAndFollowTheNode()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			Link l = new Link(a, b, null, af);
			af.AddLink(l);
			Assert.Equal(new PointF(40, 10), l.Points[0]);
			Assert.Equal(new PointF(100, 10), l.Points[1]);
			// With b at (100, 100), the line from a's centre (20, 10) to b's centre (120, 110) has
			// slope 1. It therefore meets b's top edge, y 100, at x 110.
			b.Location = new PointF(100, 100);
			Assert.Equal(new PointF(110, 100), l.Points[1]);
			Assert.Same(a, b.GetLinkedNode(l));
			Assert.Equal(new[] { l }, a.Links);
		}

		[Fact]
		public void PinsAndAdjustedEndsPlaceTheEnds()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			a.Pins = new System.Collections.Generic.List<PointF> { new PointF(50, 100) };
			Link l = new Link(a, b, 0, -1, null, af);
			af.AddLink(l);
			// The expected point treats pin (50, 100) as percentages of a's 40 by 20 size: 50% of
			// 40 is 20 and 100% of 20 is 20, which is the middle of the bottom side.
			Assert.Equal(new PointF(20, 20), l.Points[0]);
			// With IsAdjustDst set, the end placed by SetPoint stays where it is when b moves and
			// is not put back on b's outline.
			l.IsAdjustDst = true;
			l.SetPoint(new PointF(90, 50), 1);
			b.Location = new PointF(200, 0);
			Assert.Equal(new PointF(90, 50), l.Points[1]);
		}

		[Fact]
		public void EachLineStyleStartsWithItsPointCount()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			LineStyle[] styles = { LineStyle.Normal, LineStyle.Arc, LineStyle.Polyline, LineStyle.Bezier, LineStyle.Spline, LineStyle.Orthogonal, LineStyle.CompatibilityLink, LineStyle.VH };
			int[] counts = { 2, 2, 2, 4, 4, 4, 4, 3 };
			for (int i = 0; i < styles.Length; i++)
			{
				af.LinkModel.LineStyle = styles[i];
				Link l = new Link(a, b, null, af);
				af.AddLink(l);
				Assert.Equal(counts[i], l.CountPoints());
			}
			Link loop = new Link(a, a, null, af);
			af.AddLink(loop);
			Assert.Equal(4, loop.CountPoints());
			Assert.True(loop.Points[1].Y < a.Bounds.Top);
		}

		[Fact]
		public void OrthogonalLinksStayOrthogonalWhenANodeMoves()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			af.LinkModel.LineStyle = LineStyle.Orthogonal;
			Link l = new Link(a, b, null, af);
			af.AddLink(l);
			a.Pins = new System.Collections.Generic.List<PointF> { new PointF(100, 50) };
			b.Pins = new System.Collections.Generic.List<PointF> { new PointF(50, 0) };
			// Both ends use pin 0, which puts the origin at a's right middle (40, 10). Once b
			// moves to (120, 80), the destination is at b's top middle (140, 80). A single bend
			// joins the two, which gives the three points checked below.
			Link corner = new Link(a, b, 0, 0, null, af);
			af.AddLink(corner);
			b.Location = new PointF(120, 80);
			Assert.Equal(3, corner.CountPoints());
			foreach (Link link in new[] { l, corner })
			{
				for (int i = 1; i < link.Points.Count; i++)
					Assert.True(link.Points[i].X == link.Points[i - 1].X || link.Points[i].Y == link.Points[i - 1].Y);
			}
		}

		[Fact]
		public void OwnedCaptionsFollowTheirOwner()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			// The caption is owned by a and sits 20 above it. Moving a by (10, 30) moves the
			// caption by the same amount, from (0, -20) to (10, 10).
			Caption c = new Caption(0, -20, 40, 20, "c", a, af);
			af.AddCaption(c);
			a.Location = new PointF(10, 30);
			Assert.Equal(new PointF(10, 10), c.Location);
		}

		[Fact]
		public void DeleteSelTakesLinksAndCaptionsAndUndoesInOneStep()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			Link l = new Link(a, b, null, af);
			af.AddLink(l);
			af.AddCaption(new Caption(0, 0, 10, 10, "c", l, af));
			// Only a is selected, but DeleteSel also takes the link attached to a and the caption
			// owned by that link.
			a.IsSelected = true;
			af.DeleteSel();
			Assert.Equal(new Item[] { b }, af.Items);
			Assert.Equal(Action.cmDelete, af.TaskManager.UndoCode);
			af.TaskManager.Undo();
			Assert.Equal(4, af.Items.Count);
			Assert.Equal(new[] { l }, b.Links);
			Assert.Equal(Action.cmDelete, af.TaskManager.RedoCode);
			af.TaskManager.Redo();
			Assert.Single(af.Items);
			Assert.True(af.IsChanged);
		}

		[Fact]
		public void ChangesBetweenBeginAndEndActionAreOneStep()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			af.TaskManager.BeginAction((int)Action.cmLayout);
			a.Location = new PointF(5, 5);
			b.Size = new SizeF(10, 10);
			// ZOrder 0 moves b to the front of Items. The last assert checks that the undo puts a
			// back in that place.
			b.ZOrder = 0;
			af.TaskManager.EndAction();
			a.Text = "x";
			Assert.Equal(Action.cmModify, af.TaskManager.UndoCode);
			af.TaskManager.Undo();
			Assert.Equal(Action.cmLayout, af.TaskManager.UndoCode);
			af.TaskManager.Undo();
			Assert.Equal(new PointF(0, 0), a.Location);
			Assert.Equal(new SizeF(40, 20), b.Size);
			Assert.Same(a, af.Items[0]);
		}

		/// <summary>
		/// Counts calls: Undo adds one and Redo takes one away, so the test can tell which of them
		/// ran. The Code set here is the value UndoCode reports once the task has been submitted.
		/// </summary>
		private class CountTask : Task
		{
			internal int undone;

			internal CountTask()
			{
				Code = (Action)1001;
			}

			public override void Undo()
			{
				undone++;
			}

			public override void Redo()
			{
				undone--;
			}
		}

		[Fact]
		public void SubmittedTasksAreUndoneAndRedone()
		{
			Node a, b;
			AddFlow af = Diagram(out a, out b);
			CountTask task = new CountTask();
			af.TaskManager.SubmitTask(task);
			Assert.Equal((Action)1001, af.TaskManager.UndoCode);
			af.TaskManager.Undo();
			Assert.Equal(1, task.undone);
			af.TaskManager.Redo();
			Assert.Equal(0, task.undone);
		}
	}
}
