using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Norritia.Flow;
using Norritia.XMLFlow;
using Xunit;

namespace Tests
{
	public class SerialTests
	{
		private static MemoryStream Save(AddFlow af, bool selected)
		{
			MemoryStream stream = new MemoryStream();
			Serial.FlowToXML(new XmlTextWriter(stream, null), af, selected);
			stream.Position = 0;
			return stream;
		}

		private static AddFlow Load(MemoryStream stream, bool selected)
		{
			AddFlow af = new AddFlow();
			XmlTextReader reader = new XmlTextReader(stream);
			if (selected)
				Serial.XMLToFlow(reader, af, true, false);
			else
				Serial.XMLToFlow(reader, af);
			return af;
		}

		[Fact]
		public void ADiagramComesBackAsItWasSaved()
		{
			Node a, b;
			AddFlow af = ModelTests.Diagram(out a, out b);
			af.LinkModel.LineStyle = LineStyle.Polyline;
			a.Image = new Bitmap(4, 4);
			Link l = new Link(a, b, "l", af);
			af.AddLink(l);
			l.AddPoint(new PointF(70, 60));
			af.AddCaption(new Caption(0, 30, 20, 10, "c", b, af));
			AddFlow copy = Load(Save(af, false), false);
			Node[] nodes = copy.Items.OfType<Node>().ToArray();
			Link link = copy.Items.OfType<Link>().Single();
			Assert.Equal(l.Points, link.Points);
			Assert.Same(nodes[1], link.Dst);
			Assert.Same(nodes[1], copy.Items.OfType<Caption>().Single().Owner);
			Assert.NotNull(nodes[0].Image); Assert.Equal(new Size(4, 4), nodes[0].Image.Size);
		}

		[Fact]
		public void ACopiedSelectionKeepsTheLinksBetweenItsNodes()
		{
			Node a, b;
			AddFlow af = ModelTests.Diagram(out a, out b);
			Node c = new Node(0, 100, 10, 10, "c", af);
			af.AddNode(c);
			Link ab = new Link(a, b, "ab", af);
			af.AddLink(ab);
			Link ac = new Link(a, c, "ac", af);
			af.AddLink(ac);
			af.AddCaption(new Caption(0, 0, 10, 10, "on ac", ac, af));
			af.SelectAll();
			b.IsSelected = false;
			AddFlow copy = Load(Save(af, true), true);
			Link link = copy.Items.OfType<Link>().Single();
			Assert.Equal("ac", link.Text);
			Assert.Equal("c", link.Dst.Text);
			Assert.Same(link, copy.Items.OfType<Caption>().Single().Owner);
			Assert.Equal(4, copy.SelectedItems.Count);
		}
	}
}
