/*
 * Tests LayoutFlow.HierarchicLayout on letter-named diagrams from LayoutDiagram: layer and sibling
 * spacing, bends where a link skips a layer, crossing removal, orientation, cycle breaking, the
 * layer width limit, nodes excluded from layout, one-step undo and refusal of a negative width.
 * The numbers show layers 30 + 50 apart, neighbours 30 + 40 apart, and the SizeF acting as the
 * top-left margin.
 */
using System;
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Xunit;

/// <summary>Small diagrams for the layout tests</summary>
internal static class LayoutDiagram
{
	/// <summary>
	/// A control with one 30 x 30 node a letter, scattered, and a link for each pair of letters
	/// ("ab": a to b)
	/// </summary>
	internal static AddFlow Make(string nodes, params string[] links)
	{
		AddFlow addflow = new AddFlow();
		for (int i = 0; i < nodes.Length; i++)
			addflow.AddNode(new Node(i * 37 % 200, i * 53 % 170, 30, 30, nodes[i].ToString(), addflow));
		foreach (string l in links)
			addflow.AddLink(new Link(Get(addflow, l[0]), Get(addflow, l[1]), null, addflow));
		return addflow;
	}

	internal static Node Get(AddFlow addflow, char name)
	{
		// With repeated letters, the earliest node with that text is returned.
		return addflow.Items.OfType<Node>().First(n => n.Text == name.ToString());
	}

	/// <summary>The centre of a node</summary>
	internal static PointF C(AddFlow addflow, char name)
	{
		RectangleF r = Get(addflow, name).Bounds;
		return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
	}

	internal static float Distance(PointF a, PointF b)
	{
		return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
	}
}

public class HierarchicLayoutTests
{
	[Fact]
	public void LayersAreApartAndLongLinksBendThroughTheLayersTheyCross()
	{
		AddFlow af = LayoutDiagram.Make("abc", "ab", "bc", "ac");
		LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(10, 20), 0);
		// The margin of 20 puts the first layer at y 20, and each further layer is 30 + 50 lower.
		Assert.Equal(new[] { 20f, 100f, 180f }, "abc".Select(c => LayoutDiagram.Get(af, c).Location.Y));
		Assert.Equal(10f, af.Items.OfType<Node>().Min(n => n.Location.X), 3);
		Link ac = af.Items.OfType<Link>().Single(l => l.Dst.Text == "c" && l.Org.Text == "a");
		Assert.Equal(3, ac.Points.Count);
		// The bend lies in the middle layer at 100 + 15, the centre height of b.
		Assert.Equal(115f, ac.Points[1].Y, 3);
		// The bend passes b at a distance of at least half a node plus 20 from its centre.
		Assert.True(Math.Abs(ac.Points[1].X - LayoutDiagram.C(af, 'b').X) >= 15 + 20);
		Assert.All(af.Items.OfType<Link>().Where(l => l != ac), l => Assert.Equal(2, l.Points.Count));
	}

	[Fact]
	public void OrderingRemovesCrossingsAndKeepsNeighboursApart()
	{
		AddFlow af = LayoutDiagram.Make("abcd", "ad", "bc");
		LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(0, 0), 0);
		PointF a = LayoutDiagram.C(af, 'a'), b = LayoutDiagram.C(af, 'b'), c = LayoutDiagram.C(af, 'c'), d = LayoutDiagram.C(af, 'd');
		// a→d and b→c do not cross when both layers keep the same left-right order.
		Assert.Equal(a.X < b.X, d.X < c.X);
		// 70 is the node width of 30 plus the gap of 40.
		Assert.Equal(70f, Math.Abs(a.X - b.X), 2);
		Assert.Equal(70f, Math.Abs(c.X - d.X), 2);
	}

	[Theory]
	[InlineData(Orientation.North, 0, 1)]
	[InlineData(Orientation.South, 0, -1)]
	[InlineData(Orientation.West, 1, 0)]
	[InlineData(Orientation.East, -1, 0)]
	public void OrientationIsTheSideOfTheSources(Orientation orientation, int dx, int dy)
	{
		AddFlow af = LayoutDiagram.Make("ab", "ab");
		LayoutFlow.HierarchicLayout(af, 50, 40, orientation, new SizeF(0, 0), 0);
		PointF a = LayoutDiagram.C(af, 'a'), b = LayoutDiagram.C(af, 'b');
		// 80 is the node size of 30 plus the layer gap of 50, taken in the direction away from the
		// sources; for example South puts b above a.
		Assert.Equal(new PointF(80 * dx, 80 * dy), new PointF(b.X - a.X, b.Y - a.Y));
	}

	[Fact]
	public void CycleIsBrokenAndItsBackLinkBent()
	{
		AddFlow af = LayoutDiagram.Make("abc", "ab", "bc", "ca");
		LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(0, 0), 0);
		// Three distinct layers mean one cycle link was turned round; c→a then spans two layers
		// and gets one bend.
		Assert.Equal(3, "abc".Select(c => LayoutDiagram.Get(af, c).Location.Y).Distinct().Count());
		Assert.Equal(3, af.Items.OfType<Link>().Single(l => l.Org.Text == "c").Points.Count);
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(2, 3)]
	public void LayerWidthLimitsTheNodesOfALayer(int layerWidth, int layers)
	{
		AddFlow af = LayoutDiagram.Make("abcd", "ab", "ac", "ad");
		LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(0, 0), layerWidth);
		// Nodes that share a Y form one layer.
		var rows = af.Items.OfType<Node>().GroupBy(n => n.Location.Y).ToList();
		Assert.Equal(layers, rows.Count);
		// A width of 0 sets no limit: the three children share one layer. A width of 2 pushes one
		// child into a third layer.
		Assert.True(layerWidth == 0 || rows.All(r => r.Count() <= layerWidth));
	}

	[Fact]
	public void ExcludedNodeStaysAndTheLayoutIsOneUndoStep()
	{
		AddFlow af = LayoutDiagram.Make("abce", "ab", "bc", "ac", "ae");
		Node e = LayoutDiagram.Get(af, 'e');
		e.Properties["IsExcludedFromLayout"].Value = "true";
		PointF[] before = af.Items.OfType<Node>().Select(n => n.Location).ToArray();
		// BeginAction and EndAction group every move of the layout into one undo step with code
		// 1002.
		af.TaskManager.BeginAction(1002);
		LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(20, 20), 0);
		af.TaskManager.EndAction();
		// Items list a, b, c, e, so before[3] is e.
		Assert.Equal(before[3], e.Location);
		Assert.NotEqual(before.Take(3), af.Items.OfType<Node>().Take(3).Select(n => n.Location));
		Assert.Equal((Norritia.Flow.Action)1002, af.TaskManager.UndoCode);
		af.TaskManager.Undo();
		Assert.NotEqual((Norritia.Flow.Action)1002, af.TaskManager.UndoCode);
		Assert.Equal(before, af.Items.OfType<Node>().Select(n => n.Location));
		// Undo also removes the bends, so every link is back to two points.
		Assert.All(af.Items.OfType<Link>(), l => Assert.Equal(2, l.Points.Count));
	}

	[Fact]
	public void NegativeLayerWidthIsRefused()
	{
		AddFlow af = LayoutDiagram.Make("ab", "ab");
		// -1 is refused with an ArgumentException that names the layer width.
		ArgumentException ex = Assert.Throws<ArgumentException>(() => LayoutFlow.HierarchicLayout(af, 50, 40, Orientation.North, new SizeF(0, 0), -1));
		Assert.Contains("layer width", ex.Message);
	}
}
