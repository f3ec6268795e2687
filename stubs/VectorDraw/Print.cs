// Plain stand-in for the VectorDraw CAD component: the layout's printer. Printing to a device does nothing; a
// PrinterName ending in ".pdf" writes the print window to that PDF file.
using System;
using System.Drawing.Printing;
using System.Reflection;
using VectorDraw.Geometry;

namespace VectorDraw.Professional.vdObjects
{
	public class PrinterScale
	{
		/// <summary>Drawing units per paper millimetre.</summary>
		public double Denumerator { get; set; } = 1.0;
	}

	public class vdPrint
	{
		internal vdLayout Layout;
		internal PaperSize[] Papers = new PaperSize[0];
		/// <summary>Paper width and height in hundredths of an inch (portrait).</summary>
		internal int PaperWidth = 850, PaperHeight = 1100;
		internal bool Centered;

		internal vdPrint(vdLayout layout)
		{
			Layout = layout;
		}

		public vdPrint(vdPrint source)
		{
			Layout = source.Layout;
			Papers = source.Papers;
			PaperWidth = source.PaperWidth;
			PaperHeight = source.PaperHeight;
			LandScape = source.LandScape;
			OutInBlackWhite = source.OutInBlackWhite;
			PrintWindow = source.PrintWindow;
			PrintScale = source.PrintScale;
			PrinterName = source.PrinterName;
		}

		public bool LandScape { get; set; }
		public bool OutInBlackWhite { get; set; }
		public Box PrintWindow { get; set; }
		public PrinterScale PrintScale { get; set; }
		public string PrinterName { get; set; } = "";

		/// <summary>Takes the papers known to the print document (its default page's paper among them).</summary>
		public void UpdatePropertiesFromPrinter(PrintDocument printDoc)
		{
			PaperSize paper;
			try
			{
				paper = printDoc.DefaultPageSettings.PaperSize;
			}
			catch (InvalidPrinterException)
			{
				// Mono with no printer installed will not read back the paper the program set; its page
				// settings keep it in this field.
				paper = (PaperSize)typeof(PageSettings).GetField("paperSize", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(printDoc.DefaultPageSettings);
			}
			Papers = new[] { paper };
			PaperWidth = paper.Width;
			PaperHeight = paper.Height;
		}

		public void SelectPaper(string name)
		{
			foreach (PaperSize paper in Papers)
				if (paper.PaperName == name)
				{
					PaperWidth = paper.Width;
					PaperHeight = paper.Height;
				}
		}

		public void InitializePreviewFormProperties(bool a, bool b, bool c, bool d)
		{
		}

		public void CenterDrawingToPaper()
		{
			Centered = true;
		}

		/// <summary>Prints without a preview: to a PDF when PrinterName ends in ".pdf" (true when written),
		/// otherwise nothing is printed (false).</summary>
		public bool DialogPreview()
		{
			if (PrinterName == null || !PrinterName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
				return false;
			PdfOut.Write(this, PrinterName);
			return true;
		}
	}
}
