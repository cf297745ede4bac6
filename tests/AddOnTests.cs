/*
 * Tests graph algorithms from Connect (connected and biconnected parts, articulation points,
 * spanning tree and shortest-path tree) and the routing of an orthogonal link around a node. Each
 * graph is built by Graph, and every Connect query sits between Begin and End on the same node and
 * link arrays.
 */
using System.Drawing;
using System.Linq;
using Norritia.AlgoFlow;
using Norritia.Flow;
using Norritia.RouteFlow;
using Xunit;

namespace Tests
{
	public class AddOnTests
	{
		/// <summary>
		/// Nodes are 20 x 20 and labelled with their index, at x = i*60 and y alternating 0 and 60.
		/// ends is read in pairs (origin, destination), so for example 0, 1, 1, 2 gives links 0→1
		/// and 1→2; an odd count makes the last pair index past the array.
		/// </summary>
		private static Node[] Graph(AddFlow af, int count, params int[] ends)
		{
			Node[] nodes = new Node[count];
			for (int i = 0; i < count; i++)
			{
				nodes[i] = new Node(i * 60, (i % 2) * 60, 20, 20, i.ToString(), af);
				af.AddNode(nodes[i]);
			}
			for (int i = 0; i < ends.Length; i += 2)
				af.AddLink(new Link(nodes[ends[i]], nodes[ends[i + 1]], null, af));
			return nodes;
		}

		[Fact]
		public void BiconnectedPartsGiveEachLeafItsOwnPart()
		{
			AddFlow af = new AddFlow();
			// P-X, X-L1, X-L2: X is the only cut point.
			Node[] n = Graph(af, 4, 0, 1, 1, 2, 1, 3);
			// Links are later indexed in the order their pairs appear in ends, so this relies on
			// Items listing them in the order they were added.
			Link[] links = af.Items.OfType<Link>().ToArray();
			Connect.Begin(n, links);
			Connect.SeparateBiconnectedParts(n);
			int[] parts = n.Select(Connect.GetBiconnectedPart).ToArray();
			Connect.End(n, links);
			// The cut point gets part 0, and the other three nodes each get a different positive
			// part.
			Assert.Equal(0, parts[1]);
			Assert.Equal(3, parts.Where(p => p > 0).Distinct().Count());
		}

		[Fact]
		public void ConnectAnswersOnASmallGraph()
		{
			AddFlow af = new AddFlow();
			// Triangle 0-1-2 (costs 2, 2, 3), bridge 2-3, 3-4; apart 5-6.
			Node[] n = Graph(af, 7, 0, 1, 1, 2, 0, 2, 2, 3, 3, 4, 5, 6);
			Link[] l = af.Items.OfType<Link>().ToArray();
			Connect.Begin(n, l);
			// l[0], l[1] and l[2] are 0-1, 1-2 and 0-2.
			Connect.SetCost(l[0], 2);
			Connect.SetCost(l[1], 2);
			Connect.SetCost(l[2], 3);
			Connect.SeparateConnectedParts(n);
			Assert.Equal(2, n.Select(Connect.GetConnectedPart).Distinct().Count());
			Assert.Equal(Connect.GetConnectedPart(n[0]), Connect.GetConnectedPart(n[4]));
			// Distinct is needed because a point may be reported more than once; ordering by Text
			// gives "2" before "3".
			Assert.Equal(new[] { n[2], n[3] }, Connect.GetArticulationPoints(n).Distinct().OrderBy(x => x.Text));
			Connect.SeparateBiconnectedParts(n);
			int[] parts = n.Select(Connect.GetBiconnectedPart).ToArray();
			Assert.Equal(new[] { 0, 0 }, new[] { parts[2], parts[3] });
			Assert.Equal(parts[0], parts[1]);
			Assert.Equal(3, new[] { parts[0], parts[4], parts[5] }.Distinct().Count());
			Connect.FindSpanningTree(n, n[0]);
			// Links run 0-1, 1-2, 0-2, 2-3, 3-4, 5-6. From n[0], 0-2 would close the triangle, and
			// 5-6 cannot be reached.
			Assert.Equal(new[] { true, true, false, true, true, false }, l.Select(Connect.GetIsInSpanningTree));
			Connect.FindShortestPath(n, n[0]);
			// To reach 2, the direct link 0-2 costs 3 against 2 + 2 = 4 through node 1, so 1-2
			// drops out and 0-2 is kept.
			Assert.Equal(new[] { true, false, true, true, true, false }, l.Select(Connect.GetIsInPathTree));
			Connect.End(n, l);
		}

		[Fact]
		public void AutoroutingGoesAroundAnObstacle()
		{
			AddFlow af = new AddFlow();
			Node org = new Node(0, 100, 40, 40, null, af);
			// The wall spans y 40 to 200 between org (y 100 to 140) and dst, so the straight line
			// at y 120 would cross it.
			Node wall = new Node(120, 40, 40, 160, null, af);
			Node dst = new Node(240, 100, 40, 40, null, af);
			af.AddNode(org);
			af.AddNode(wall);
			af.AddNode(dst);
			af.LinkModel.LineStyle = LineStyle.OrthogonalSegment;
			af.LinkModel.IsAdjustOrg = true;
			af.LinkModel.IsAdjustDst = true;
			Link link = new Link(org, dst, null, af);
			af.AddLink(link);
			new Autorouting().FindRoute(link);
			PointF[] pts = link.Points.ToArray();
			Assert.True(pts.Length > 2);
			for (int i = 1; i < pts.Length; i++)
			{
				Assert.True(pts[i].X == pts[i - 1].X || pts[i].Y == pts[i - 1].Y);
				// Padding by 0.1 gives a horizontal or vertical segment a box with area to test
				// against the wall's bounds.
				RectangleF seg = RectangleF.FromLTRB(System.Math.Min(pts[i].X, pts[i - 1].X), System.Math.Min(pts[i].Y, pts[i - 1].Y),
					System.Math.Max(pts[i].X, pts[i - 1].X) + 0.1f, System.Math.Max(pts[i].Y, pts[i - 1].Y) + 0.1f);
				Assert.False(seg.IntersectsWith(wall.Bounds));
			}
		}
	}
}
