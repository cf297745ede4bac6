/*
 * Checks OrthogonalGridLayout on graphs built by SeriesParallelLayoutTests.Graph. Nodes land on
 * grid points, links run in horizontal and vertical segments with few bends, and the orientation
 * decides which way a path runs.
 */
using System;
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Xunit;

namespace Tests
{
	public class OrthogonalGridLayoutTests
	{
		/// <summary>Lays out the graph on a 40 by 40 grid, nodes half a cell, margin (10, 5)</summary>
		private static AddFlow Layout(Orientation orientation, int n, params int[] links)
		{
			AddFlow af = SeriesParallelLayoutTests.Graph(n, links);
			LayoutFlow.OrthogonalGridLayout(af, orientation, new SizeF(40, 40), 50, new SizeF(10, 5));
			return af;
		}

		[Fact]
		public void APathGoesStraightAwayFromTheOrientationSide()
		{
			AddFlow af = Layout(Orientation.North, 3, 0, 1, 1, 2);
			// grid points two cells apart, nodes 50% of a cell
			Assert.Equal(new[] { new RectangleF(10, 5, 20, 20), new RectangleF(10, 85, 20, 20), new RectangleF(10, 165, 20, 20) }, af.Items.OfType<Node>().Select(x => x.Bounds));
			// The first link runs straight down at x 20, from the bottom middle of the first node
			// (y 5 + 20 = 25) to the top middle of the second.
			SeriesParallelLayoutTests.AssertPoints(af.Items.OfType<Link>().First(), new PointF(20, 25), new PointF(20, 85));
			// East puts the first node on the right, at x 170, with the others stepping left by
			// 80.
			af = Layout(Orientation.East, 3, 0, 1, 1, 2);
			Assert.Equal(new[] { new PointF(170, 5), new PointF(90, 5), new PointF(10, 5) }, af.Items.OfType<Node>().Select(x => x.Location));
		}

		[Fact]
		public void AFourCycleBecomesASquareOfStraightLinks()
		{
			AddFlow af = Layout(Orientation.North, 4, 0, 1, 0, 2, 1, 3, 2, 3);
			PointF[] corners = { new PointF(10, 5), new PointF(90, 5), new PointF(10, 85), new PointF(90, 85) };
			// These are the corners of one 80 by 80 square, sorted by row and then column so that
			// the order the layout picks does not matter.
			Assert.Equal(corners, af.Items.OfType<Node>().Select(x => x.Location).OrderBy(p => p.Y).ThenBy(p => p.X));
			Assert.Equal(5, af.Items.OfType<Node>().First().Location.Y);
			Assert.All(af.Items.OfType<Link>(), l => Assert.True(l.Points.Count == 2 && (l.Points[0].X == l.Points[1].X || l.Points[0].Y == l.Points[1].Y)));
		}

		[Fact]
		public void ATriangleBendsOnceWithHorizontalAndVerticalSegmentsFromSideToSide()
		{
			AddFlow af = Layout(Orientation.North, 3, 0, 1, 1, 2, 0, 2);
			Node[] nodes = af.Items.OfType<Node>().ToArray();
			Assert.All(nodes, n => Assert.True((n.Location.X - 10) % 80 == 0 && (n.Location.Y - 5) % 80 == 0));
			Link[] links = af.Items.OfType<Link>().ToArray();
			// Points beyond the two ends are bends, and across the three links exactly one is
			// expected.
			Assert.Equal(1, links.Sum(l => l.Points.Count - 2));
			foreach (Link l in links)
			{
				for (int i = 1; i < l.Points.Count; i++)
					Assert.True(l.Points[i - 1].X == l.Points[i].X || l.Points[i - 1].Y == l.Points[i].Y);
				// the ends sit on the middle of a side of their node
				foreach (var end in new[] { Tuple.Create(l.Points[0], l.Org), Tuple.Create(l.Points[l.Points.Count - 1], l.Dst) })
				{
					RectangleF r = end.Item2.Bounds;
					PointF p = end.Item1;
					Assert.True((p.X == r.Left || p.X == r.Right) && p.Y == r.Top + r.Height / 2 || (p.Y == r.Top || p.Y == r.Bottom) && p.X == r.Left + r.Width / 2, p.ToString());
				}
			}
		}
	}
}
