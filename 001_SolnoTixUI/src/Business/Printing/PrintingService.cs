/*
 * Renders a chart image for print preview, printing or PNG export. Every output path first calls
 * CreateImageToDraw, which adds a title band above the image and turns it gray when color printing
 * is off. Printer and page settings live in fields shared across calls. InitializePageSettings
 * copies the color and margin options into the page settings before preview, printing and page
 * setup, and an accepted page setup dialog writes its values back into those options.
 * PrepareDocument wires print events so each page uses the stored page settings and scales the
 * image to fit the margins.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.Business.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties;
using win = System.Windows.Forms;

namespace SolnoTix.UI.Business.Printing
{
	public class PrintingService : IPrintingService
	{
		/// <summary>
		/// Hundredths of an inch in one centimetre: 1 cm is about 0.3937 in, or 39.37 hundredths.
		/// HundrInchToCm and CmToHundrInch use it in opposite directions.
		/// </summary>
		private const double HundrInchPerCm = 39.3700787;
		/// <summary>
		/// Vertical offset, in pixels, of the title text from the top of the title band.
		/// </summary>
		private const int TitlePadding = 5;
		
		/// <summary>
		/// Handed to every printed page by OnQueryPageSettings. It starts as the default printer's
		/// page settings and is replaced when the page setup dialog is accepted.
		/// </summary>
		private PageSettings _pageSettings;

		private readonly ICommonPropertyRegistry _propertyRegistry;
		private readonly IInteractionService _interactionService;
		private readonly ILogger _logger;
		private readonly WpfWindowAdapter _windowAdapter;

		/// <summary>
		/// Read from the property registry on every access, so option changes are seen by the next
		/// call.
		/// </summary>
		private PrintOptionsPropertyViewModel PrintOptions
		{
			get
			{
				return _propertyRegistry.GetProperies<IUIPropertyViewModel>().PrintOptions;
			}
		}

		/// <summary>
		/// Shared by the setup dialogs and by every prepared document; an accepted page setup
		/// dialog replaces it.
		/// </summary>
		private PrinterSettings _printerSettings = new PrinterSettings();

		public PrintingService(
			ICommonPropertyRegistry propertyRegistry,
			IInteractionService interactionService,
			ILogger logger)
		{
			// Gives the WinForms dialogs the WPF main window as their owner.
			_windowAdapter = new WpfWindowAdapter();
			_propertyRegistry = propertyRegistry;
			_interactionService = interactionService;
			_logger = logger;
			_pageSettings = _printerSettings.DefaultPageSettings;
		}

		/// <summary>
		/// Returns a new bitmap that carries the title band. When color printing is off, that
		/// bitmap is redrawn through a grayscale matrix into another new bitmap.
		/// </summary>
		public Image CreateImageToDraw(Image image, string title)
		{
			Image imageToDraw = AddTitle(title, image);
			return PrintOptions.IsColorPrint ? imageToDraw : MakeGrayscale(imageToDraw);
		}

		public void ShowPrintPreviewDialog(Image image, string documentName)
		{
			// Margins and color must be copied into _pageSettings before the document is prepared,
			// because OnQueryPageSettings hands out that object.
			InitializePageSettings();
		    // The document's PrintPage handler draws the image, so the image must outlive the
		    // document. The using blocks dispose in reverse order, document first.
		    using (var ppd = new win.PrintPreviewDialog())
            using (Image imageToDraw = CreateImageToDraw(image, documentName))
            using (PrintDocument document = PrepareDocument(imageToDraw, documentName))
            {
                ppd.ShowIcon = false;
                ppd.WindowState = win.FormWindowState.Maximized;
                ppd.Document = document;
                // The dialog is modal and renders pages while it is open, so the image and
                // document are still alive during rendering.
                ppd.ShowDialog(_windowAdapter);
            }
        }

		public void PrintImage(Image image, string documentName)
		{
			InitializePageSettings();

			using (Image imageToDraw = CreateImageToDraw(image, documentName))
			using (PrintDocument document = PrepareDocument(imageToDraw, documentName))
			{
				// A Win32Exception from printing is logged and shown as a warning instead of
				// propagating; any other exception reaches the caller.
				try
				{
					document.Print();
				}
				catch (Win32Exception e)
				{
					_logger.Warning(e);
					_interactionService.ShowMessageBox(e.Message, MessageBoxImage.Warning);
				}
			}
		}

		public void ShowPrintSetupDialog()
		{
			// The dialog works on the shared _printerSettings object, so later documents use
			// whatever it holds after the dialog closes.
			using (var dlg = new win.PrintDialog { PrinterSettings = _printerSettings })
			{
				dlg.ShowDialog();
			}
		}

		public void ShowPageSetupDialog()
		{
			InitializePageSettings();

			using (var dlg = new win.PageSetupDialog { EnableMetric = true, PageSettings = _pageSettings, PrinterSettings = _printerSettings })
			{
				// Cancel leaves both the settings and the options unchanged.
				if (dlg.ShowDialog(_windowAdapter) != win.DialogResult.OK)
				{
					return;
				}

				_printerSettings = dlg.PrinterSettings;
				_pageSettings = dlg.PageSettings;

				// The dialog reports margins in hundredths of an inch, converted back to the
				// option's units. For example, 100 becomes 1 in inches, or Math.Round(100 / 39.37)
				// = 3 in centimetres.
				PrintOptions.Margins = ConvertHundrInch(dlg.PageSettings.Margins, PrintOptions.MarginUnits);
				PrintOptions.IsColorPrint = dlg.PageSettings.Color;
			}
		}

		public void PrintToFile(string fileName, string title, Image image)
		{
			var parameters = new EncoderParameters();
			// Quality 100 is passed along with the encoder picked by MIME type from the installed
			// encoders.
			parameters.Param[0] = new EncoderParameter(Encoder.Quality, (byte)(100));

			ImageCodecInfo encoder = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.MimeType == "image/png");

			using (Image imageToDraw = CreateImageToDraw(image, title))
			{
				imageToDraw.Save(fileName, encoder, parameters);
			}
		}

		#region Internals

		/// <summary>
		/// Builds a bitmap as tall as the source plus a title band of the text height + 10 pixels.
		/// The source is drawn below the band, the title is centred, and frames are drawn around
		/// the whole image and the band. Example: a 400x300 source with 20-pixel text gives a
		/// 400x330 result, with the source starting at y = 30.
		/// </summary>
		private Image AddTitle(string chartTitle, Image source)
		{
			// Falls back to the default font when no title font is set.
			FontModel font = PrintOptions.TitleFont ?? PrintOptions.GetDefaultFont();

			Font titleFont = FontHelper.CreateFont(font.Family.ToString(), (float)font.Size, System.Drawing.FontStyle.Regular);

			var size = win.TextRenderer.MeasureText(chartTitle, titleFont);

			int titleWindowHeight = size.Height + 10;
			int resultWindowHeight = source.Height + titleWindowHeight;
			var result = new Bitmap(source.Width, resultWindowHeight);

			Color color = ColorHelper.ToDrawingColor(font.Color);
			var pen = new Pen(color);

			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(System.Drawing.SystemColors.Window);
				g.DrawImageUnscaled(source, new System.Drawing.Point(0, titleWindowHeight));

				// The x position is (source width - text width) / 2 in integer division. A title
				// wider than the source gets a negative x and is clipped at both sides.
				g.DrawString(
					chartTitle,
					titleFont,
					new SolidBrush(color),
					Convert.ToInt32((source.Width - size.Width) / 2),
					TitlePadding
					);

				// The rectangles start at 1 and are 2 pixels smaller, so the 1-pixel pen stays
				// inside the bitmap; the second rectangle outlines only the title band.
				int width = result.Width - 2;
				g.DrawRectangle(pen, 1, 1, width, result.Height - 2);
				g.DrawRectangle(pen, 1, 1, width, titleWindowHeight - 1);
			}

			return result;
		}

		/// <summary>
		/// OriginAtMargins puts the graphics origin at the top-left margin corner, so OnPrintPage
		/// draws at (0, 0) inside the margins. The PrintPage lambda captures the image.
		/// </summary>
		private PrintDocument PrepareDocument(Image image, string documentName)
		{
			var document = new PrintDocument { PrinterSettings = _printerSettings, OriginAtMargins = true };
			
			document.QueryPageSettings += OnQueryPageSettings;
			document.PrintPage += (s, e) => OnPrintPage(image, e);

			document.DocumentName = documentName;

			return document;
		}

		/// <summary>
		/// Each page gets the shared _pageSettings, so the margins and color set by
		/// InitializePageSettings apply to it.
		/// </summary>
		private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
		    e.PageSettings = _pageSettings;
		}

		/// <summary>
		/// Converts the image size from pixels to hundredths of an inch using its DPI. If either
		/// dimension exceeds the margin bounds, both shrink by the larger ratio; otherwise the
		/// image keeps its natural size. Example: 1000x500 pixels at 100 DPI is 1000x500
		/// hundredths, so 800x1000 bounds give scaleWidth 1.25 and a 800x400 result.
		/// </summary>
		private static void OnPrintPage(Image image, PrintPageEventArgs e)
		{
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

			float widthInHundInch = image.Width * 100 / image.HorizontalResolution;
			float heightInHundInch = image.Height * 100 / image.VerticalResolution;
			float scaleWidth = widthInHundInch / e.MarginBounds.Width;
			float scaleHeight = heightInHundInch / e.MarginBounds.Height;

			if (scaleWidth > 1 || scaleHeight > 1)
			{
				if (scaleWidth > scaleHeight)
				{
					widthInHundInch /= scaleWidth;
					heightInHundInch /= scaleWidth;
				}
				else
				{
					widthInHundInch /= scaleHeight;
					heightInHundInch /= scaleHeight;
				}
			}

			e.Graphics.DrawImage(image, 0, 0, (int)widthInHundInch, (int)heightInHundInch);
		}

		private static int HundrInchToCm(int inch)
		{
			return Convert.ToInt32(Math.Round(inch / HundrInchPerCm));
		}

		/// <summary>
		/// Inch values use integer division, so 150 hundredths becomes 1 inch; centimetre values
		/// are rounded to whole centimetres.
		/// </summary>
		private static Margins ConvertHundrInch(Margins margin, MarginUnits marginUnits)
		{
			return marginUnits == MarginUnits.Inches
				? new Margins(
					margin.Left / 100,
					margin.Right / 100,
					margin.Top / 100,
					margin.Bottom / 100)
				: new Margins(
					HundrInchToCm(margin.Left),
					HundrInchToCm(margin.Right),
					HundrInchToCm(margin.Top),
					HundrInchToCm(margin.Bottom));
		}

		private static int CmToHundrInch(int cm)
		{
			return Convert.ToInt32(Math.Round(cm * HundrInchPerCm));
		}

		/// <summary>
		/// Inverse of ConvertHundrInch: 1 inch becomes 100 hundredths, and 2 cm becomes
		/// Math.Round(78.74) = 79.
		/// </summary>
		private static Margins ToHundrInch(MarginUnits marginUnits, Margins margin)
		{
			return marginUnits == MarginUnits.Inches
				? new Margins(
					margin.Left * 100,
					margin.Right * 100,
					margin.Top * 100,
					margin.Bottom * 100)
				: new Margins(
					CmToHundrInch(margin.Left),
					CmToHundrInch(margin.Right),
					CmToHundrInch(margin.Top),
					CmToHundrInch(margin.Bottom));
		}

		/// <summary>
		/// Null margins fall back to the option defaults before conversion to hundredths of an
		/// inch.
		/// </summary>
		private void InitializePageSettings()
		{
			_pageSettings.Color = PrintOptions.IsColorPrint;
			_pageSettings.Margins = ToHundrInch(PrintOptions.MarginUnits, PrintOptions.Margins ?? PrintOptions.GetDefaultMargins());
		}

		/// <summary>
		/// Each output channel becomes 0.3 R + 0.59 G + 0.11 B. The weights sum to 1, so white
		/// stays white, and alpha passes through unchanged.
		/// </summary>
		private static Image MakeGrayscale(Image original)
		{
			//create a blank bitmap the same size as original
			var newBitmap = new Bitmap(original.Width, original.Height);

			//get a graphics object from the new image
			using (Graphics g = Graphics.FromImage(newBitmap))
			{

				//create the grayscale ColorMatrix
				var colorMatrix = new ColorMatrix(
					new[]
					{
						new float[] {.3f, .3f, .3f, 0, 0},
						new float[] {.59f, .59f, .59f, 0, 0},
						new float[] {.11f, .11f, .11f, 0, 0},
						new float[] {0, 0, 0, 1, 0},
						new float[] {0, 0, 0, 0, 1}
					});

				//create some image attributes
				var attributes = new ImageAttributes();
				attributes.SetColorMatrix(colorMatrix);

				//draw the original image on the new image
				//using the grayscale color matrix
				g.DrawImage(original,
					new Rectangle(0, 0, original.Width, original.Height),
					0, 0, original.Width, original.Height,
					GraphicsUnit.Pixel, attributes);
			}

			return newBitmap;
		}

		#endregion
	}
}
