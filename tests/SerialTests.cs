/*
 * Saves diagrams with Serial.FlowToXML into a memory stream and reads them back with
 * Serial.XMLToFlow. The tests compare the copy with the original: model colours, pins, images,
 * link styles and points, link ends and caption owners, fractions under a comma culture, and
 * saving the selection only.
 */
using System.Drawing;
using System.Globalization;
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
			// Rewound so that the reader starts at the first byte written.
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
			af.NodeModel.FillColor = Color.Red;
			a.Pins = new System.Collections.Generic.List<PointF> { new PointF(0, 50), new PointF(100, 50) };
			a.Image = new Bitmap(4, 4);
			af.LinkModel.LineStyle = LineStyle.Polyline;
			Link polyline = new Link(a, b, "l", af);
			af.AddLink(polyline);
			polyline.AddPoint(new PointF(70, 60));
			af.LinkModel.LineStyle = LineStyle.Bezier;
			Link bezier = new Link(b, a, null, af);
			af.AddLink(bezier);
			bezier.SetPoint(new PointF(90, -40), 1);
			af.LinkModel.LineStyle = LineStyle.Orthogonal;
			af.AddLink(new Link(a, b, 1, -1, null, af));
			af.AddCaption(new Caption(0, 30, 20, 10, "c", b, af));
			af.AddCaption(new Caption(50, 50, 20, 10, "d", polyline, af));
			AddFlow copy = new AddFlow();
			Serial.XMLToFlow(new XmlTextReader(Save(af, false)), copy, false, true);
			// Compared as ARGB because Color equality also checks whether a colour is named, so
			// Color.Red would not equal an unnamed red that was read back.
			Assert.Equal(Color.Red.ToArgb(), copy.NodeModel.FillColor.ToArgb());
			Node[] nodes = copy.Items.OfType<Node>().ToArray();
			Assert.Equal(a.Pins, nodes[0].Pins);
			Assert.Equal(new Size(4, 4), nodes[0].Image.Size);
			Link[] links = copy.Items.OfType<Link>().ToArray();
			Link[] saved = af.Items.OfType<Link>().ToArray();
			// Links come back in the order they were saved, so they are matched by index: the
			// polyline with its added point, the Bezier with its moved point, and the orthogonal
			// link on pins.
			for (int i = 0; i < saved.Length; i++)
			{
				Assert.Equal(saved[i].LineStyle, links[i].LineStyle);
				Assert.Equal(saved[i].Points, links[i].Points);
			}
			Assert.Same(nodes[1], links[0].Dst);
			Caption[] captions = copy.Items.OfType<Caption>().ToArray();
			Assert.Same(nodes[1], captions[0].Owner);
			Assert.Same(links[0], captions[1].Owner);
		}

		/// <summary>A file saved where the decimal separator is a comma reads back there</summary>
		[Fact]
		public void FractionsComeBackUnderACommaCulture()
		{
			Node a, b;
			AddFlow af = ModelTests.Diagram(out a, out b);
			a.Thickness = 1.5f;
			af.AddLink(new Link(a, b, null, af) { RoundedCornerSize = 2.5f, JumpSize = 4.5f });
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE formats 1.5 as "1,5". Both the save and the load run under it, and the finally
			// restores the culture for the other tests.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				AddFlow copy = Load(Save(af, false), false);
				Assert.Equal(1.5f, copy.Items.OfType<Node>().First().Thickness);
				Link link = copy.Items.OfType<Link>().Single();
				Assert.Equal(2.5f, link.RoundedCornerSize);
				Assert.Equal(4.5f, link.JumpSize);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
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
			// With b left out, the link ab loses an end and is not copied. a, c, the link ac and
			// its caption are copied and come back selected, which makes four items.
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
