using System;
using System.Runtime.InteropServices;              // for DllImport
using System.Text;                                 // for StringBuilder
using System.Drawing;                              // for RectangleF inter alia
using System.Drawing.Imaging;                      // for ImageFormat
using System.Drawing.Printing;                     // for PrintDocument
using System.Globalization;                        // for RegionInfo
using System.Windows.Forms;                        // for PageSetupDialog, et al.

namespace Norritia.PrnFlow
{
	/// <summary>
	/// Prints an AddFlow diagram, either spread over several pages or
	/// scaled to fit a single page.
	/// <para><code>&#xA0;</code></para>
	/// To use <c>Norritia.PrnFlow</c>:
	/// <list type="bullet">
	/// <item>var prnflow=new PrnFlow(); // only instantiation required</item>
	/// <item>prnflow.Print(AddFlow ...); // does the printing</item>
	/// <item>prnflow.Preview(...); // print preview</item>
	/// <item>prnflow.GetHorzVertPageCount(...); // info about pages</item>
	/// </list> 
	/// <para><code>&#xA0;</code></para>
	/// <para><c>PrnFlow</c> contains four other methods of interest:</para>
	/// <list type="bullet">
	///		<item>
	///		<c>OnPrintPage</c> - a callback from <c>Print</c> to print a page
	///		</item>
	///		<item>
	///		<c>GetPageCount</c> - called to get the number of pages to print
	///		</item>
	///		<item>
	///		<c>GetPageSize</c> - returns the page size
	///		</item>
	///		<item>
	///		<c>ScaleImageIsotropically</c> - scales page for Xfer to printer
	///		</item>
	/// </list>
	/// </summary>
	public class PrnFlow
	{
		/// <summary>
		/// <c>PrintDocument</c> plus some Windows needed for printing
		/// </summary>
		private PrintDocument prndoc = new PrintDocument();
		private PageSetupDialog setdlg = new PageSetupDialog();
		private PrintDialog prndlg = new PrintDialog();
		private PrintPreviewDialog predlg = new PrintPreviewDialog();
		private Metafile metafile;

		/// <summary>
		/// <para>Printing state</para>
		/// <para>fitToPage - fits the whole flow onto one printed page
		/// instead of spreading it over several pages</para>
		/// </summary>
		private bool       fitToPage;
		private int        pageNumber;
		private int        pagesCount;
		private int        horzPagesCount;
		private int        vertPagesCount;
		private int        startPageNumber;
		private float      xOffsetPrint;
		private float      yOffsetPrint;

		[DllImport("Kernel32")]
		private static extern int GetUserDefaultLCID();

		[DllImport("Kernel32", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern int GetLocaleInfo(int lcid, int lctype, StringBuilder lcdata, int cchData);

		private const int LOCALE_IMEASURE = 0x0D;

		#region Constructors

		/// <summary>
		/// Constructs the class
		/// <para>Only line of code required is:</para>
		/// <para><code>var prnflow = new PrnFlow();</code></para> 
		/// </summary>
		public PrnFlow()
		{
			this.Reset();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Prints a page
		/// <para><code>prnflow.Print(addflow);</code></para>
		/// </summary>
		/// <param name="addflow"></param>
		public void Print(Norritia.Flow.AddFlow addflow)
		{
			// flow is converted to a metafile for faster printing
			if (this.metafile!=null) this.metafile.Dispose();
			this.metafile = addflow.ExportMetafile(false, false, true, true); 
            if (this.fitToPage)
			{
				// A fitted flow is always one page, so the page range choice is disabled.
				this.pagesCount = 1;
				this.prndlg.AllowSomePages = false;
				if (this.prndlg.ShowDialog()==DialogResult.OK)
				{
					this.prndoc.Print();
				}
			}
			else
			{
				this.pagesCount = this.GetPageCount(this.prndoc,this.metafile);
				this.prndlg.AllowSomePages = true;
				// ToPage is set before the dialog opens so the page range defaults to every tile
				// of the current flow.
				this.prndlg.PrinterSettings.ToPage = this.pagesCount;
				if (this.prndlg.ShowDialog()==DialogResult.OK)
				{
					// Tiling always restarts at the top-left tile; the range start only decides
					// which tiles are skipped without drawing.
					this.pageNumber=1;
					this.xOffsetPrint=0.0f;
					this.yOffsetPrint=0.0f;
					switch(this.prndlg.PrinterSettings.PrintRange)
					{
						case PrintRange.AllPages:
						{
							this.startPageNumber=1;
							break;
						}
						case PrintRange.SomePages:
						{
							this.startPageNumber=this.prndlg.PrinterSettings.FromPage;
							// Example: FromPage 3 and ToPage 5 give pagesCount 3, so OnPrintPage
							// stops once pageNumber reaches 6.
							this.pagesCount=this.prndlg.PrinterSettings.ToPage-this.startPageNumber+1;
							break;
						}
					}
					this.prndoc.Print(); // calls callback OnPrintPage
				}
			}
		}

		/// <summary>
		/// Optionally fit the output all to one page
		/// <para><code>prnflow.FitToPage=true;</code></para>
		/// </summary>
		public bool FitToPage
		{
			get
			{
				return this.fitToPage;
			}
			set
			{
				this.fitToPage=value;
			}
		}

		/// <summary>
		/// Displays print preview
		/// <para><code>prnflow.Preview(addflow);</code></para>
		/// </summary>
		/// <param name="addflow"></param>
		public void Preview(Norritia.Flow.AddFlow addflow)
		{
			// flow is converted to a metafile for faster printing
			if (this.metafile!=null) this.metafile.Dispose();
			this.metafile = addflow.ExportMetafile(false, false, true); 
			if (!this.fitToPage)
			{
				this.pagesCount = this.GetPageCount(this.prndoc,this.metafile);
				this.pageNumber = 1;
				this.startPageNumber = 1;
				this.xOffsetPrint = 0.0f;
				this.yOffsetPrint = 0.0f;
			}
			// In fit-to-page mode no state is set here because OnPrintPage always draws a single
			// page. Mono's preview leaves its own print controller on the document, which would
			// send later print jobs to a preview, so the document gets its own back.
			PrintController controller = this.prndoc.PrintController;
			this.predlg.ShowDialog();
			this.prndoc.PrintController = controller;
		}

		/// <summary>
		/// Pops up page setup dialog
		/// <para><code>prnflow.PageSetup();</code></para>
		/// </summary>
		public void PageSetup()
		{
			// The margins are kept so that a cancelled dialog leaves them as they were, including
			// any metric conversion applied below.
			Margins oldMargins = this.setdlg.PageSettings.Margins;

			// For Metric users, convert Display units (hundredths of an inch) to 
			//   Printer Units (tenths of millimeters); Mono's dialog converts them itself
			if (PrnFlow.IsMetric() && Type.GetType("Mono.Runtime") == null)
				this.setdlg.PageSettings.Margins = PrinterUnitConvert.Convert(
					this.setdlg.PageSettings.Margins,
					PrinterUnit.Display,
					PrinterUnit.TenthsOfAMillimeter);

		    // The dialog shows margins in the user's units, so without the earlier conversion a
		    // metric user would see inch values read as millimetres.
		    if (this.setdlg.ShowDialog()!=DialogResult.OK)
				this.setdlg.PageSettings.Margins = oldMargins;
		}

		/// <summary>
		/// Gets the number of pages
		/// <para><code>int pageCount = prnflow.PageCount(addflow);</code></para>
		/// </summary>
		/// <param name="addflow"></param>
		/// <returns></returns>
		public int PageCount(Norritia.Flow.AddFlow addflow)
		{
			// flow is converted to a metafile for faster printing
			if (this.metafile!=null) this.metafile.Dispose();
			this.metafile = addflow.ExportMetafile(false, false, true, true); 
			return this.GetPageCount(this.prndoc, this.metafile);
		}

		/// <summary>
		/// Gets number of horizontal and vertical pages with return value being
		/// total number of pages.
		/// <para><code>int pageCount=prnflow.GetHorzVertPageCount(addflow,ref horzPagesCount, ref vertPagesCount);</code></para>
		/// </summary>
		/// <param name="addflow"></param>
		/// <param name="horzPages"></param>
		/// <param name="vertPages"></param>
		/// <returns></returns>
		public int GetHorzVertPageCount(Norritia.Flow.AddFlow addflow, ref int horzPages, ref int vertPages)
		{
			// flow is converted to a metafile for faster printing
			if (this.metafile!=null) this.metafile.Dispose();
			this.metafile = addflow.ExportMetafile(false, false, true); 
			int pageCount= this.GetPageCount(this.prndoc, this.metafile);
			horzPages=this.horzPagesCount;
			vertPages=this.vertPagesCount;
			return pageCount;
		}

		/// <summary>
		/// Get page size
		/// <para><code>SizeF pageSize = prnflow.GetPageSize(addflow);</code></para>
		/// </summary>
		/// <param name="addflow"></param>
		/// <returns></returns>
		public SizeF GetPageSize(Norritia.Flow.AddFlow addflow)
		{
			// flow is converted to a metafile for faster printing
			if (this.metafile!=null) this.metafile.Dispose();
			this.metafile = addflow.ExportMetafile(false, false, true, true); 
			return this.GetPageSize(this.prndoc,this.metafile);
		}

		#endregion Methods

		#region Private Methods

		/// <summary>
		/// Internal constructor helper
		/// </summary>
		private void Reset()
		{
			// All the dialogs share one PrintDocument, so page settings from setup are the ones
			// printing and preview use.
			this.prndoc.PrintPage            += new PrintPageEventHandler(this.OnPrintPage);
			this.setdlg.Document              = this.prndoc; 
			this.predlg.Document              = this.prndoc; 
			this.prndlg.Document              = this.prndoc; 
			this.prndlg.AllowSomePages        = true; 
			this.prndlg.PrinterSettings.FromPage = 1; 
			// ToPage starts at the printer maximum; Print overwrites it with the real tile count.
			this.prndlg.PrinterSettings.ToPage   = this.prndlg.PrinterSettings.MaximumPage; 
			this.fitToPage                    = false; // fit to page 
		}

		/// <summary>
		/// Called back by event handler.
		/// <para>To print, call <c>this.prndoc.Print()</c></para>
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="ppea"></param>
		private void OnPrintPage(object obj, PrintPageEventArgs ppea)
		{
			if (this.fitToPage)
			{
				Graphics grfx = ppea.Graphics;
				RectangleF rcM;

				// Page the following since it might not contain a corect
				// margins bounds; MarginBounds doesn't always have a left>0

				if (grfx.VisibleClipBounds.X < 0 || grfx.VisibleClipBounds.IsEmpty) // empty on Mono's printer
					rcM = (RectangleF) ppea.MarginBounds;
				else
					rcM = new RectangleF(
						ppea.MarginBounds.Left  - (ppea.PageBounds.Width  - grfx.VisibleClipBounds.Width)/2,
						ppea.MarginBounds.Top    - (ppea.PageBounds.Height - grfx.VisibleClipBounds.Height)/2,
						ppea.MarginBounds.Width, ppea.MarginBounds.Height);

				this.ScaleImageIsotropically(grfx, this.metafile, rcM);
				Rectangle rci = Rectangle.Round(rcM); 
				// Growing the frame by one unit keeps its dashes visible where the image edge lies
				// on the rectangle's perimeter.
				rci.Inflate(1,1); // in case the perimeter coincides with cut
				// draw a thin rectangle around the flow on the page
				Pen penDash = new Pen(Color.Black);
				penDash.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
				grfx.DrawRectangle(penDash, rci);
				penDash.Dispose();
				ppea.HasMorePages=false;
			}
			else
			{
				float xDpiPrinter=this.metafile.GetMetafileHeader().DpiX; // dots per inch
				float yDpiPrinter=this.metafile.GetMetafileHeader().DpiY; // dots per inch

				// Pages before the chosen start are still counted and advance the offsets, but
				// nothing is drawn for them.
				if (this.pageNumber>=this.startPageNumber)
				{
					Graphics grfx = ppea.Graphics;
					RectangleF rcM;

					// Page the following since it might not contain a corect
					// margins bounds; MarginBounds doesn't always have a left>0

					if (grfx.VisibleClipBounds.X < 0 || grfx.VisibleClipBounds.IsEmpty) // empty on Mono's printer
						rcM = (RectangleF) ppea.MarginBounds;
					else
						rcM = new RectangleF(
							ppea.MarginBounds.Left  - (ppea.PageBounds.Width  - grfx.VisibleClipBounds.Width)/2,
							ppea.MarginBounds.Top    - (ppea.PageBounds.Height - grfx.VisibleClipBounds.Height)/2,
							ppea.MarginBounds.Width, ppea.MarginBounds.Height);

					// The offsets and margin size are in hundredths of an inch; scaling by dpi/100
					// turns them into metafile pixels, e.g. 650 at 96 dpi gives 624 pixels.
					RectangleF rcM1 =new RectangleF(this.xOffsetPrint,this.yOffsetPrint,rcM.Width, rcM.Height);
					rcM1.X      *= xDpiPrinter/100;
					rcM1.Y      *= yDpiPrinter/100;
					rcM1.Width  *= xDpiPrinter/100;
					rcM1.Height *= yDpiPrinter/100;

					// libgdiplus cannot draw part of a metafile, so the whole of it is drawn clipped
					// to the margins, scaled and shifted so that rcM1 falls on rcM.
					float xScale = rcM.Width/rcM1.Width, yScale = rcM.Height/rcM1.Height;
					PrnFlow.DrawMetafile(grfx, this.metafile, new RectangleF(rcM.X - rcM1.X*xScale, rcM.Y - rcM1.Y*yScale, this.metafile.Width*xScale, this.metafile.Height*yScale), rcM);
					Rectangle rci = Rectangle.Round(rcM); rci.Inflate(1,1); // in case the perimeter coincides with cut
					// draw a rectangle around the flow on the page
					Pen penDash = new Pen(Color.Black);
					penDash.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
					grfx.DrawRectangle(penDash, rci);
					penDash.Dispose();
					// the following line draw's the page number in the footer
					StringFormat strfmt = new StringFormat();
					strfmt.Alignment = StringAlignment.Center;
					String str="- page "+this.pageNumber+" -";
					Font font = new Font("Times New Roman",12);
					System.Drawing.Drawing2D.GraphicsState state = grfx.Save();
					float k = PrnFlow.ToPoints(grfx);
					grfx.DrawString(str, font, Brushes.Black, (rci.Left+rci.Width/2)*k, (rci.Bottom+4)*k, strfmt);
					grfx.Restore(state);
					strfmt.Dispose();
					font.Dispose();
				}

				this.pageNumber++;
				// Printing stops after pagesCount pages counted from startPageNumber, not from
				// page 1.
				ppea.HasMorePages = this.pageNumber < this.startPageNumber+this.pagesCount;
				if (ppea.HasMorePages)
				{
					// This is the metafile size in hundredths of an inch, e.g. 1920 pixels at 96
					// dpi gives 2000, the same units as MarginBounds.
					int nMetaFileWidth =(int)(metafile.Width*100/xDpiPrinter);
					int nMetaFileHeight=(int)(metafile.Height*100/yDpiPrinter);
					
					// Tiles advance left to right across a row, then wrap to the next row; if
					// neither fits, the offsets stay as they are.
					if (this.xOffsetPrint+ppea.MarginBounds.Width < nMetaFileWidth)
						this.xOffsetPrint+=ppea.MarginBounds.Width;
					else if (this.yOffsetPrint+ppea.MarginBounds.Height < nMetaFileHeight)
					{
						this.xOffsetPrint=0.0f;
						this.yOffsetPrint+=ppea.MarginBounds.Height;
					}
					// A tile before the chosen start takes no sheet: the next tile goes on this one.
					if (this.pageNumber<=this.startPageNumber)
						this.OnPrintPage(obj, ppea);
				}
				else
				{
					// The state is reset at the end of a job so a later print or preview from the
					// same dialog starts at the first tile again.
					this.pageNumber=1;
					this.startPageNumber=1;
					this.xOffsetPrint=0.0f;
					this.yOffsetPrint=0.0f;
					// The page count is recomputed here because a page range in Print shrinks
					// pagesCount for that job.
					this.pagesCount=this.GetPageCount(this.prndoc,this.metafile);
				}
			}
		}

		/// <summary>
		/// Gets page count.
		/// <para>Assumes page setup dialog has been called so as to get good
		/// margin and size information.</para>
		/// <para>This sets the horzPagesCount and vertPagesCount vars.</para>
		/// </summary>
		/// <param name="prndoc"></param>
		/// <param name="metafile"></param>
		/// <returns></returns>
		private int GetPageCount(PrintDocument prndoc, Metafile metafile)
		{
			this.horzPagesCount=0;
			this.vertPagesCount=0;

			float xDpiPrinter=metafile.GetMetafileHeader().DpiX; // dots per inch
			float yDpiPrinter=metafile.GetMetafileHeader().DpiY; // dots per inch
			int nMetaFileWidth =(int)(metafile.Width*100/xDpiPrinter);
			int nMetaFileHeight=(int)(metafile.Height*100/yDpiPrinter);

			Margins margins = this.setdlg.PageSettings.Margins;
			Rectangle rectPage = this.PageBounds();

			int nW = rectPage.Width - margins.Left - margins.Right;
			int nH = rectPage.Height - margins.Top- margins.Bottom;

			// A zero printable width or height would divide by zero, so both counts stay 0 and the
			// result is 0.
			if (nW!=0 && nH!=0)
			{
				// This is ceiling division: a 2000-wide flow on 650-wide pages gives 3 full pages
				// plus a remainder, so 4 pages.
				int nHorzPages = nMetaFileWidth/nW;
				if (nMetaFileWidth%nW > 0)
					nHorzPages++;
				int nVertPages = nMetaFileHeight/nH;
				if (nMetaFileHeight%nH > 0)
					nVertPages++;

				this.horzPagesCount=nHorzPages;
				this.vertPagesCount=nVertPages;
			}

			// Callers such as GetHorzVertPageCount read horzPagesCount and vertPagesCount after
			// this call, so both are set on every path.
			return this.horzPagesCount*this.vertPagesCount;
		}

		/// <summary>
		/// Returns a SizeF object that identifies the printable size of the
		/// page in pixels at the metafile's resolution.
		/// </summary>
		/// <param name="prndoc"></param>
		/// <param name="metafile"></param>
		/// <returns></returns>
		private SizeF GetPageSize(PrintDocument prndoc, Metafile metafile)
		{
			// rectPage.Width is measured in hundredths of an inch 
			// the following converts it (and the height) into pixels
			Margins margins = this.setdlg.PageSettings.Margins;
			Rectangle rectPage = this.PageBounds();

			float szWidth = (rectPage.Width - margins.Left - margins.Right);
			float szHeight = (rectPage.Height - margins.Top- margins.Bottom);

			float xDpiPrinter=metafile.GetMetafileHeader().DpiX; // dots per inch
			float yDpiPrinter=metafile.GetMetafileHeader().DpiY; // dots per inch
			szWidth  *= xDpiPrinter/100;
			szHeight *= yDpiPrinter/100;

			return new SizeF(szWidth,szHeight);
		}

		/// <summary>
		/// The whole page in hundredths of an inch, turned when Landscape, as Windows gives
		/// PageSettings.Bounds; Mono's leaves the margins out
		/// </summary>
		private Rectangle PageBounds()
		{
			PageSettings page = this.setdlg.PageSettings;
			PaperSize paper = page.PaperSize;
			return page.Landscape ? new Rectangle(0, 0, paper.Height, paper.Width) : new Rectangle(0, 0, paper.Width, paper.Height);
		}

		/// <summary>
		/// Draws the metafile scaled to fit and centered within a rectangle
		/// </summary>
		/// <param name="grfx"></param>
		/// <param name="metafile"></param>
		/// <param name="rc"></param>
		private void ScaleImageIsotropically(Graphics grfx, Metafile metafile, RectangleF rc)
		{
			// Get the size of the image
			SizeF size = new SizeF(metafile.Width, metafile.Height);

			// Calculate scaling factor that fits the image within the rectangle SizeF
			float fltScale = Math.Min(rc.Width/size.Width, rc.Height/size.Height);
			size.Width  *= fltScale;
			size.Height *= fltScale;

			// Display the image on the PDC
			PrnFlow.DrawMetafile(grfx, metafile, new RectangleF(rc.X + (rc.Width - size.Width)/2, rc.Y + (rc.Height - size.Height)/2, size.Width, size.Height), rc);
		}

		/// <summary>
		/// Draws a metafile into a rectangle, clipped to another, both in hundredths of an inch
		/// (the page unit of printing)
		/// </summary>
		private static void DrawMetafile(Graphics grfx, Metafile metafile, RectangleF rect, RectangleF clip)
		{
			System.Drawing.Drawing2D.GraphicsState state = grfx.Save();
			float k = PrnFlow.ToPoints(grfx);
			grfx.SetClip(new RectangleF(clip.X*k, clip.Y*k, clip.Width*k, clip.Height*k));
			grfx.DrawImage(metafile, rect.X*k, rect.Y*k, rect.Width*k, rect.Height*k);
			grfx.Restore(state);
		}

		/// <summary>
		/// On a printer's page of libgdiplus (known by its empty visible bounds) text and
		/// metafiles land right only in points: there this sets the page unit to points and
		/// returns the points in a hundredth of an inch; elsewhere it returns 1
		/// </summary>
		private static float ToPoints(Graphics grfx)
		{
			if (!grfx.VisibleClipBounds.IsEmpty)
				return 1;
			grfx.PageUnit = GraphicsUnit.Point;
			return 0.72f;
		}

		/// <summary>
		/// Helper for PageSetup
		/// </summary>
		/// <returns></returns>
		private static bool IsMetric()
		{
			StringBuilder sb = new StringBuilder(10);
			
			// A return of 0 means GetLocaleInfo failed, and the .NET region setting is used
			// instead; otherwise a value of "0" means metric.
			int written = PrnFlow.GetLocaleInfo(PrnFlow.GetUserDefaultLCID(),
				LOCALE_IMEASURE, sb, sb.Capacity);
			
			if (written==0)
				return RegionInfo.CurrentRegion.IsMetric;
			else
				return sb.ToString()=="0";
		}

		#endregion Private Methods
	}
}
