/*
 * Checks SymmetricLayout through the distances between the points LayoutDiagram.C returns for
 * named nodes. The tests cover link lengths, equal angles around a centre, components kept apart,
 * excluded nodes left in place, the margin, results that do not depend on starting positions when
 * the third flag is off, an animated run that ends where the plain one does, and overlap removal
 * for wide nodes.
 */
using System;
using System.Drawing;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Xunit;

public class SymmetricLayoutTests
{
	[Fact]
	public void StarGetsLinksOfTheVertexDistanceAndEqualAngles()
	{
		AddFlow af = LayoutDiagram.Make("cxyzq", "cx", "cy", "cz");
		Node q = LayoutDiagram.Get(af, 'q');
		q.Properties["IsExcludedFromLayout"].Value = "true";
		PointF qBefore = q.Location;
		LayoutFlow.SymmetricLayout(af, 50, new SizeF(10, 10), true, true, true, false);
		PointF c = LayoutDiagram.C(af, 'c');
		// 30 x 30 nodes: a link is about 50 between the outlines, 80 between the centres; the
		// leaves, pulled to 160 from each other, come a little farther out at equal angles
		float length = LayoutDiagram.Distance(c, LayoutDiagram.C(af, 'x'));
		// A tolerance of 8 is allowed around 80.
		Assert.Equal(80f, length, 8.0);
		Assert.All("yz", n => Assert.Equal(length, LayoutDiagram.Distance(c, LayoutDiagram.C(af, n)), 0.5));
		// Leaves at equal angles, 120 degrees apart, lie 2 * length * sin 60 = length * sqrt(3)
		// from each other, about 139 for a length of 80.
		Assert.All(new[] { "xy", "yz", "zx" }, p => Assert.Equal(length * Math.Sqrt(3), LayoutDiagram.Distance(LayoutDiagram.C(af, p[0]), LayoutDiagram.C(af, p[1])), 0.5));
		Assert.Equal(qBefore, q.Location);
		// The lowest X and Y over the laid-out nodes equal the margin (10, 10). q is not included
		// because it is not moved.
		Assert.Equal(10f, "cxyz".Min(n => LayoutDiagram.Get(af, n).Location.X), 2);
		Assert.Equal(10f, "cxyz".Min(n => LayoutDiagram.Get(af, n).Location.Y), 2);
	}

	[Fact]
	public void SeparateComponentsAreLaidOutApart()
	{
		AddFlow af = LayoutDiagram.Make("abcd", "ab", "cd");
		LayoutFlow.SymmetricLayout(af, 50, new SizeF(0, 0), true, true, true, false);
		Assert.Equal(80f, LayoutDiagram.Distance(LayoutDiagram.C(af, 'a'), LayoutDiagram.C(af, 'b')), 1.0);
		Assert.Equal(80f, LayoutDiagram.Distance(LayoutDiagram.C(af, 'c'), LayoutDiagram.C(af, 'd')), 1.0);
		RectangleF ab = RectangleF.Union(LayoutDiagram.Get(af, 'a').Bounds, LayoutDiagram.Get(af, 'b').Bounds);
		RectangleF cd = RectangleF.Union(LayoutDiagram.Get(af, 'c').Bounds, LayoutDiagram.Get(af, 'd').Bounds);
		// Because the inflated box still does not touch cd, the two components are more than 25
		// apart.
		ab.Inflate(25, 25);
		Assert.False(ab.IntersectsWith(cd));
	}

	[Fact]
	public void WithoutCurrentPositionsTheResultDoesNotDependOnThem()
	{
		AddFlow one = LayoutDiagram.Make("abcde", "ab", "bc", "cd", "de", "ea", "ac");
		AddFlow two = LayoutDiagram.Make("abcde", "ab", "bc", "cd", "de", "ea", "ac");
		foreach (Node n in two.Items.OfType<Node>())
			n.Location = new PointF(n.Location.Y * 3, n.Location.X);
		LayoutFlow.SymmetricLayout(one, 50, new SizeF(0, 0), true, true, false, false);
		LayoutFlow.SymmetricLayout(two, 50, new SizeF(0, 0), true, true, false, false);
		Assert.Equal(one.Items.OfType<Node>().Select(n => n.Location), two.Items.OfType<Node>().Select(n => n.Location));
	}

	[Fact]
	public void AnimatedRunEndsAsThePlainOneAndUndoesAtOnce()
	{
		AddFlow plain = LayoutDiagram.Make("abcd", "ab", "bc", "cd", "da", "ac");
		AddFlow animated = LayoutDiagram.Make("abcd", "ab", "bc", "cd", "da", "ac");
		PointF[] before = animated.Items.OfType<Node>().Select(n => n.Location).ToArray();
		LayoutFlow.SymmetricLayout(plain, 50, new SizeF(0, 0), true, true, true, false);
		// The animated run is one action, so a single Undo brings back the locations saved before
		// it.
		animated.TaskManager.BeginAction(1002);
		LayoutFlow.SymmetricLayout(animated, 50, new SizeF(0, 0), true, true, true, true);
		animated.TaskManager.EndAction();
		Assert.Equal(plain.Items.OfType<Node>().Select(n => n.Location), animated.Items.OfType<Node>().Select(n => n.Location));
		animated.TaskManager.Undo();
		Assert.Equal(before, animated.Items.OfType<Node>().Select(n => n.Location));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RemoveOverlapsPartsWideNodes(bool removeOverlaps)
	{
		AddFlow af = LayoutDiagram.Make("cuvwxyz", "cu", "cv", "cw", "cx", "cy", "cz");
		foreach (char n in "uvwxyz")
			LayoutDiagram.Get(af, n).Size = new SizeF(200, 10);
		LayoutFlow.SymmetricLayout(af, 20, new SizeF(0, 0), true, removeOverlaps, true, false);
		Node[] nodes = af.Items.OfType<Node>().ToArray();
		bool overlap = nodes.Any(a => nodes.Any(b => a != b && a.Bounds.IntersectsWith(b.Bounds)));
		Assert.Equal(!removeOverlaps, overlap);
	}
}
