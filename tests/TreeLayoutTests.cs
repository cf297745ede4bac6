/*
 * Checks TreeLayout in its layered and radial styles. For graphs that are not trees it throws with
 * a message naming the cause and leaves every node where it was.
 */
using System;
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Xunit;

public class TreeLayoutTests
{
	[Fact]
	public void LayeredCentresParentsOverChildrenAndKeepsSubtreesApart()
	{
		// Added children first: the root is found by its links, not by its place
		AddFlow af = LayoutDiagram.Make("cdabr", "ac", "ad", "ra", "rb");
		LayoutFlow.TreeLayout(af, 50, 20, TreeDrawingStyle.Layered, Orientation.North, new SizeF(0, 0));
		// Layers are 80 apart and c and d are 50 apart. a's x 40 is halfway between c's 15 and d's
		// 65, and r's 65 is halfway between a's 40 and b's 90.
		Assert.Equal(new[] { new PointF(65, 15), new PointF(40, 95), new PointF(90, 95), new PointF(15, 175), new PointF(65, 175) },
			"rabcd".Select(c => LayoutDiagram.C(af, c)));
	}

	[Fact]
	public void RadialPutsDepthsOnCirclesAroundTheRoot()
	{
		AddFlow af = LayoutDiagram.Make("rabcd", "ra", "rb", "rc", "ad");
		LayoutFlow.TreeLayout(af, 50, 20, TreeDrawingStyle.Radial, Orientation.North, new SizeF(0, 0));
		PointF r = LayoutDiagram.C(af, 'r'), a = LayoutDiagram.C(af, 'a'), d = LayoutDiagram.C(af, 'd');
		Assert.All("abc", c => Assert.Equal(80f, LayoutDiagram.Distance(r, LayoutDiagram.C(af, c)), 2));
		Assert.Equal(160f, LayoutDiagram.Distance(r, d), 2);
		// d is a child of a, so it lies 80 from a and 160 from r, one ring further out.
		Assert.Equal(80f, LayoutDiagram.Distance(a, d), 2);
		Assert.Equal(0f, af.Items.OfType<Node>().Min(n => n.Location.X), 2);
	}

	[Theory]
	[InlineData("ac,bc", "two links enter the node \"c\"")]
	[InlineData("ab,cd", "no link enters the nodes \"a\", \"c\"")]
	[InlineData("ab,ba,cd", "the links form a cycle")]
	[InlineData("ab,bc,ca", "there is no root")]
	public void GraphThatIsNotATreeIsRefusedUntouched(string links, string message)
	{
		AddFlow af = LayoutDiagram.Make("abcd", links.Split(','));
		// d is excluded, so only the cycle a-b-c is laid out, and every node in it has a link
		// entering it.
		if (links == "ab,bc,ca")
			LayoutDiagram.Get(af, 'd').Properties["IsExcludedFromLayout"].Value = "true";
		PointF[] before = af.Items.OfType<Node>().Select(n => n.Location).ToArray();
		Exception ex = Assert.Throws<InvalidOperationException>(() => LayoutFlow.TreeLayout(af, 50, 20, TreeDrawingStyle.Layered, Orientation.North, new SizeF(0, 0)));
		Assert.Contains(message, ex.Message);
		Assert.Equal(before, af.Items.OfType<Node>().Select(n => n.Location));
	}
}
