/*
 * Tests AddFlow's static drawing helpers: the matrix that places an arrow head, where text or an
 * image goes inside margins, and how curved lines are flattened into points. It also tests that
 * docked captions share their owner's area, that a link caption follows its anchor when the line
 * moves, and how extent, zoom and point conversion follow PageUnit.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Xunit;

namespace Tests
{
	public class DrawingTests
	{
		/// <summary>
		/// TransformPoints works on the array in place, so the single point is read back from it.
		/// </summary>
		private static PointF Map(Matrix m, float x, float y)
		{
			PointF[] p = { new PointF(x, y) };
			m.TransformPoints(p);
			return p[0];
		}

		[Fact]
		public void ArrowTipSitsOnTheEndAndPointsAlongTheLine()
		{
			// A link arriving downwards at (100, 50): the head's back lies above the tip
			using (Matrix m = AddFlow.ArrowMatrix(new PointF(100, 50), new PointF(100, 0)))
			{
				// In arrow space the tip is at the origin, the back lies along negative x, and the
				// side is offset along y; the head keeps its scale.
				PointF tip = Map(m, 0, 0), back = Map(m, -10, 0), side = Map(m, -10, 4);
				Assert.Equal(100, tip.X, 3);
				Assert.Equal(50, tip.Y, 3);
				Assert.Equal(100, back.X, 3);
				Assert.Equal(40, back.Y, 3);
				Assert.Equal(4, System.Math.Abs(side.X - 100), 3);
			}
		}

		[Fact]
		public void TextIsPlacedInsideTheMargins()
		{
			RectangleF box = new RectangleF(10, 20, 100, 60);
			Padding margin = new Padding(5, 6, 7, 8);
			SizeF text = new SizeF(30, 10);
			// LeftTop gives 10 + 5 = 15 and 20 + 6 = 26. RightBottom gives 10 + 100 - 7 - 30 = 73
			// and 20 + 60 - 8 - 10 = 62. The inner area is 88 x 46 at (15, 26), so centring gives
			// 15 + (88 - 30) / 2 = 44 and 26 + (46 - 10) / 2 = 44.
			Assert.Equal(new RectangleF(15, 26, 30, 10), AddFlow.Align(box, margin, text, TextPosition.LeftTop));
			Assert.Equal(new RectangleF(73, 62, 30, 10), AddFlow.Align(box, margin, text, TextPosition.RightBottom));
			Assert.Equal(new RectangleF(44, 44, 30, 10), AddFlow.Align(box, margin, text, TextPosition.CenterMiddle));
			Assert.Equal(new RectangleF(44, 26, 30, 10), AddFlow.Align(box, margin, text, TextPosition.InsideTop));
			// An image too large for the area shrinks to fit, keeping its proportions
			Assert.Equal(new RectangleF(15, 26, 88, 44), AddFlow.Align(box, margin, new SizeF(176, 88), TextPosition.LeftTop, true));
		}

		[Fact]
		public void DockedCaptionsFillTheOwnerInOrderAndLinkCaptionsFollowTheirAnchor()
		{
			AddFlow af = new AddFlow();
			Node owner = new Node(0, 0, 100, 100, null, af);
			af.AddNode(owner);
			Caption top = new Caption(0, 0, 50, 20, "top", owner, af) { Dock = DockStyle.Top };
			Caption fill = new Caption(0, 0, 10, 10, "fill", owner, af) { Dock = DockStyle.Fill };
			Caption left = new Caption(0, 0, 30, 10, "left", owner, af) { Dock = DockStyle.Left };
			af.AddCaption(top);
			af.AddCaption(fill);
			af.AddCaption(left);
			Assert.Equal(new RectangleF(0, 0, 100, 20), top.Bounds);
			Assert.Equal(new RectangleF(0, 20, 30, 80), left.Bounds);
			// The fill caption was added before left, yet it gets only the space left after top
			// and left.
			Assert.Equal(new RectangleF(30, 20, 70, 80), fill.Bounds);

			Node a = new Node(0, 200, 20, 20, null, af), b = new Node(200, 200, 20, 20, null, af);
			af.AddNode(a);
			af.AddNode(b);
			Link link = new Link(a, b, null, af);
			af.AddLink(link);
			Caption c = new Caption(100, 180, 40, 10, "c", link, af) { AnchorPositionOnLink = 0.25f };
			af.AddCaption(c);
			b.Location = new PointF(400, 200);
			// The line now runs from x 20 to 400 at y 210: a quarter along is x 115, and the caption keeps its offset
			Assert.Equal(new PointF(115 + 100 - 65, 180), c.Location);
		}

		[Fact]
		public void CurvesAndRoundedCornersAreFlattenedThroughTheirPoints()
		{
			// With radius 10, the corner at (100, 0) becomes a curve starting at (90, 0), and no
			// flattened point comes within 3 of the sharp corner.
			PointF[] corner = AddFlow.GetLinePoints(LineStyle.Orthogonal, new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100) }, 10);
			Assert.Contains(new PointF(90, 0), corner);
			Assert.Equal(new PointF(100, 100), corner.Last());
			Assert.True(corner.Min(p => Distance(p, new PointF(100, 0))) > 3);

			PointF[] arc = AddFlow.GetLinePoints(LineStyle.Arc, new[] { new PointF(0, 0), new PointF(100, 0) }, 0);
			Assert.Equal(new PointF(100, 0), arc.Last());
			// The arc bulges towards negative y.
			Assert.Equal(-20.7, arc.Min(p => p.Y), 1);

			PointF[] bezier = AddFlow.GetLinePoints(LineStyle.Bezier, new[] { new PointF(0, 0), new PointF(0, 100), new PointF(100, 100), new PointF(100, 0) }, 0);
			Assert.Equal(new PointF(0, 0), bezier.First());
			Assert.Equal(new PointF(100, 0), bezier.Last());
			// At t = 0.5 the cubic gives y = 0.375*100 + 0.375*100 = 75, its highest point.
			Assert.Equal(75, bezier.Max(p => p.Y), 0);
		}

		private static float Distance(PointF a, PointF b)
		{
			return (float)System.Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
		}

		[Fact]
		public void ExtentZoomAndPointConversionFollowPageUnit()
		{
			AddFlow af = new AddFlow { PageUnit = GraphicsUnit.Point, Size = new Size(802, 602) };
			af.AddNode(new Node(100, 50, 300, 250, null, af));
			// The extent reaches the node's far corner: 100 + 300 and 50 + 250.
			Assert.Equal(new SizeF(400, 300), af.Extent);
			af.ZoomRectangle(new RectangleF(0, 0, 400, 300));
			// 400 points are 533 pixels at 100%: 800 pixels fit them at 150%
			Assert.Equal(1.5f, af.Zoom, 3);
			// At 150%, pixel (200, 100) is (133.3, 66.7) at 100%; times 72/96 this is (100, 50)
			// points.
			PointF p = af.PointToAddFlow(new Point(200, 100));
			Assert.Equal(100, p.X, 3);
			Assert.Equal(50, p.Y, 3);
		}
	}
}
