/*
 * Checks SeriesParallelLayout on a three-node graph whose series branch 0-1-2 sits beside the
 * direct link 0-2. It is tried in each drawing style and in two orientations. Graphs the layout
 * cannot handle raise InvalidOperationException and keep their positions. Graph and AssertPoints
 * are internal so that OrthogonalGridLayoutTests can reuse them.
 */
using System;
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Xunit;

namespace Tests
{
	public class SeriesParallelLayoutTests
	{
		/// <summary>A diagram of n nodes of 20 by 10 and links between the pairs of node indexes given</summary>
		internal static AddFlow Graph(int n, params int[] links)
		{
			AddFlow af = new AddFlow();
			for (int i = 0; i < n; i++)
				af.AddNode(new Node(300 - 30 * i, 7 * i, 20, 10, null, af));
			Node[] nodes = af.Items.OfType<Node>().ToArray();
			for (int i = 0; i < links.Length; i += 2)
				af.AddLink(new Link(nodes[links[i]], nodes[links[i + 1]], null, af));
			return af;
		}

		/// <summary>Source 0, sink 2, the series 0-1-2 beside the link 0-2, laid out as one undo step</summary>
		private static AddFlow Layout(SPDrawingStyle style, Orientation orientation)
		{
			AddFlow af = Graph(3, 0, 1, 1, 2, 0, 2);
			// The layout is wrapped in one action, so a single Undo restores every node, as the
			// first test checks.
			af.TaskManager.BeginAction(1002);
			LayoutFlow.SeriesParallelLayout(af, style, orientation, 50, 40, new SizeF(20, 10), new SizeF(10, 5));
			af.TaskManager.EndAction();
			return af;
		}

		private static RectangleF[] Boxes(AddFlow af)
		{
			return af.Items.OfType<Node>().Select(n => n.Bounds).ToArray();
		}

		/// <summary>Checks the points of a link, to a hundredth</summary>
		internal static void AssertPoints(Link link, params PointF[] expected)
		{
			Assert.Equal(expected.Length, link.Points.Count);
			for (int i = 0; i < expected.Length; i++)
				Assert.True(Math.Abs(expected[i].X - link.Points[i].X) < 0.01f && Math.Abs(expected[i].Y - link.Points[i].Y) < 0.01f, "point " + i + ": " + link.Points[i]);
		}

		private static Link L(AddFlow af, int link)
		{
			// The index counts links only, in Items order: 0 is 0-1, 1 is 1-2 and 2 is 0-2.
			return af.Items.OfType<Link>().ElementAt(link);
		}

		[Fact]
		public void StraightLinesPutSeriesStepsAndBranchesApartAndUndoInOneStep()
		{
			AddFlow af = Layout(SPDrawingStyle.StraightLine, Orientation.North);
			// branch columns 60 apart (20 + 40), layers 60 apart (10 + 50); the series branch is
			// left of the link, the source and sink centred over both, moved to the margin
			Assert.Equal(new[] { new RectangleF(40, 5, 20, 10), new RectangleF(10, 65, 20, 10), new RectangleF(40, 125, 20, 10) }, Boxes(af));
			AssertPoints(L(af, 2), new PointF(50, 15), new PointF(50, 125));
			af.TaskManager.Undo();
			Assert.Equal(new[] { new RectangleF(300, 0, 20, 10), new RectangleF(270, 7, 20, 10), new RectangleF(240, 14, 20, 10) }, Boxes(af));
		}

		[Fact]
		public void BusOrthogonalLinksMeetOnBusesAThirdOfTheGapFromTheForkAndJoin()
		{
			AddFlow af = Layout(SPDrawingStyle.BusOrthogonal, Orientation.North);
			// The gap from the source's bottom (15) to the middle layer's top (65) is 50, so the
			// fork bus lies a third of the way down at 15 + 16.67 = 31.67. The join bus lies a
			// third above the sink's top: 125 - 16.67 = 108.33.
			AssertPoints(L(af, 0), new PointF(50, 15), new PointF(50, 31.67f), new PointF(20, 31.67f), new PointF(20, 65));
			// Link 0-2 drops to the fork bus and runs over to its column at x 80, 60 to the right
			// of the series column at x 20. It then goes down to the join bus and back to x 50.
			AssertPoints(L(af, 2), new PointF(50, 15), new PointF(50, 31.67f), new PointF(80, 31.67f), new PointF(80, 108.33f), new PointF(50, 108.33f), new PointF(50, 125));
		}

		[Fact]
		public void VisibilityMakesEachNodeABarAcrossItsBranches()
		{
			AddFlow af = Layout(SPDrawingStyle.Visibility, Orientation.North);
			// Source and sink stretch from x 10 to x 90 across both branch columns. Link 0-2 stays
			// straight at x 80, so both of its ends are adjusted.
			Assert.Equal(new[] { new RectangleF(10, 5, 80, 10), new RectangleF(10, 65, 20, 10), new RectangleF(10, 125, 80, 10) }, Boxes(af));
			Assert.True(L(af, 2).IsAdjustOrg && L(af, 2).IsAdjustDst);
			AssertPoints(L(af, 2), new PointF(80, 15), new PointF(80, 125));
		}

		[Fact]
		public void EastPutsTheSourceOnTheRight()
		{
			AddFlow af = Layout(SPDrawingStyle.StraightLine, Orientation.East);
			// the vertex size keeps its width and height; series steps go left
			Assert.Equal(new[] { new RectangleF(150, 30, 20, 10), new RectangleF(80, 5, 20, 10), new RectangleF(10, 30, 20, 10) }, Boxes(af));
		}

		[Fact]
		public void AGraphThatIsNotSeriesParallelThrowsAndStays()
		{
			// the bridge: 0 to 1 and 2, 1 to 2, both to 3
			AddFlow bridge = Graph(4, 0, 1, 0, 2, 1, 2, 1, 3, 2, 3);
			Exception e = Assert.Throws<InvalidOperationException>(() => LayoutFlow.SeriesParallelLayout(bridge, SPDrawingStyle.StraightLine, Orientation.North, 50, 40, new SizeF(20, 10), new SizeF(10, 5)));
			Assert.Contains("not series-parallel", e.Message);
			// The bridge's node 0 is still at (300, 0) after the throw.
			Assert.Equal(new RectangleF(300, 0, 20, 10), Boxes(bridge)[0]);
			// two sources
			AddFlow twoSources = Graph(3, 0, 2, 1, 2);
			e = Assert.Throws<InvalidOperationException>(() => LayoutFlow.SeriesParallelLayout(twoSources, SPDrawingStyle.StraightLine, Orientation.North, 50, 40, new SizeF(20, 10), new SizeF(10, 5)));
			Assert.Contains("2 source(s)", e.Message);
		}

		[Fact]
		public void AnExcludedNodeAndItsLinksAreLeftAlone()
		{
			AddFlow af = Graph(4, 0, 1, 1, 2, 0, 2, 3, 1);
			Node excluded = af.Items.OfType<Node>().Last();
			excluded.Properties["IsExcludedFromLayout"].Value = "true";
			LayoutFlow.SeriesParallelLayout(af, SPDrawingStyle.StraightLine, Orientation.North, 50, 40, new SizeF(20, 10), new SizeF(10, 5));
			// Node 3 and its link 3-1 are left out: node 3 stays at (210, 21), and node 1 gets the
			// same box it gets without them.
			Assert.Equal(new RectangleF(210, 21, 20, 10), excluded.Bounds);
			Assert.Equal(new RectangleF(10, 65, 20, 10), Boxes(af)[1]);
		}
	}
}
