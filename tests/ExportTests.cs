using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.PrnFlow;
using Xunit;

// Mono fills its list of printers without a lock, and the print dialogs of PrnFlow (also in each
// sample's Mainform) ask for it: with a printer installed, tests running at once collide there.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class ExportTests
	{
		/// <summary>On white, in points: a red box at (20, 20, 100, 50) pixels, a blue one at (200, 100, 80, 40) and a link</summary>
		private static AddFlow Diagram()
		{
			AddFlow af = new AddFlow { PageUnit = GraphicsUnit.Point, BackColor = Color.White };
			Node red = new Node(15, 15, 75, 37.5f, "red", af) { FillColor = Color.Red, GradientColor = Color.Red };
			Node blue = new Node(150, 75, 60, 30, null, af) { FillColor = Color.Blue, GradientColor = Color.Blue };
			af.AddNode(red);
			af.AddNode(blue);
			af.AddLink(new Link(red, blue, null, af));
			return af;
		}

		private static bool Is(Color expected, Color pixel)
		{
			return Math.Abs(expected.R - pixel.R) < 40 && Math.Abs(expected.G - pixel.G) < 40 && Math.Abs(expected.B - pixel.B) < 40;
		}

		[Fact]
		public void MetafileOfTheDiagramRunsFromTheOriginAndDrawsItsItems()
		{
			Metafile mf = Diagram().ExportMetafile(false, false, true);
			MetafileHeader header = mf.GetMetafileHeader();
			Assert.Equal(96, header.DpiX, 0);
			Assert.Equal(96, header.DpiY, 0);
			// The blue box ends at (280, 140), its outline half a pixel further
			Assert.InRange(mf.Width, 281, 283);
			Assert.InRange(mf.Height, 141, 143);
			using (Bitmap bmp = new Bitmap(mf))
			{
				Assert.True(Is(Color.White, bmp.GetPixel(5, 5)));
				Assert.True(Is(Color.Red, bmp.GetPixel(30, 30)));
				Assert.True(Is(Color.Blue, bmp.GetPixel(240, 130)));
				Assert.True(Is(Color.Black, bmp.GetPixel(20, 45)));
			}
		}

		[Fact]
		public void MetafileOfTheSelectionIsCroppedToIt()
		{
			AddFlow af = Diagram();
			af.Items[0].IsSelected = true;
			Metafile mf = af.ExportMetafile(true, true, false);
			Assert.InRange(mf.Width, 101, 103);
			Assert.InRange(mf.Height, 51, 53);
			using (Bitmap bmp = new Bitmap(mf))
			{
				Assert.True(Is(Color.Red, bmp.GetPixel(10, 10)));
				for (int x = 0; x < bmp.Width; x++)
					Assert.False(Is(Color.Blue, bmp.GetPixel(x, bmp.Height / 2)));
			}
		}

		/// <summary>Needs a printer: PrnFlow takes the default printer's page (stubs/setup-printer.sh)</summary>
		[Fact]
		public void PageCountsTileTheDiagramOverThePrintableArea()
		{
			PageSettings page = new PrintDocument().DefaultPageSettings;
			Margins m = page.Margins;
			// Printable size in hundredths of an inch, i.e. in pixels at 96 dpi times 0.96
			float w = (page.PaperSize.Width - m.Left - m.Right) * 0.96f, h = (page.PaperSize.Height - m.Top - m.Bottom) * 0.96f;
			AddFlow af = new AddFlow { PageUnit = GraphicsUnit.Pixel };
			af.AddNode(new Node(0, 0, 10, 10, null, af));
			af.AddNode(new Node(2.5f * w - 10, 1.5f * h - 10, 10, 10, null, af));
			PrnFlow prn = new PrnFlow();
			int horz = 0, vert = 0;
			Assert.Equal(6, prn.GetHorzVertPageCount(af, ref horz, ref vert));
			Assert.Equal(3, horz);
			Assert.Equal(2, vert);
			Assert.Equal(6, prn.PageCount(af));
			SizeF size = prn.GetPageSize(af);
			Assert.Equal(w, size.Width, 0);
			Assert.Equal(h, size.Height, 0);
		}

		/// <summary>Pages 2 to 3 of three print on two sheets (stubs/setup-printer.sh)</summary>
		[Fact]
		public void APageRangePrintsOnlyItsPages()
		{
			PageSettings page = new PrintDocument().DefaultPageSettings;
			float w = (page.PaperSize.Width - page.Margins.Left - page.Margins.Right) * 0.96f;
			AddFlow af = new AddFlow { PageUnit = GraphicsUnit.Pixel };
			af.AddNode(new Node(0, 0, 10, 10, null, af));
			af.AddNode(new Node(2.5f * w - 10, 0, 10, 10, null, af));
			PrnFlow prn = new PrnFlow();
			PreviewPrintController sheets = new PreviewPrintController();
			((PrintDocument)typeof(PrnFlow).GetField("prndoc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(prn)).PrintController = sheets;
			Tests.DemoTests.Dialogs(() => prn.Print(af), dialog =>
			{
				Control range = dialog.Controls.Cast<Control>().Single(c => c.Text == "Print range");
				range.Controls.OfType<RadioButton>().Single(r => r.Text == "Pa&ges").Checked = true;
				range.Controls.OfType<TextBox>().First().Text = "2";
				dialog.AcceptButton.PerformClick();
			});
			Assert.Equal(2, sheets.GetPreviewPageInfo().Length);
		}
	}
}
