// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the Commander
// toolbar of a chart. It starts with 12 buttons (0-3 mouse modes, 5 3D, 7 Edit, 8 Close,
// 9 Export, 10 Copy, 11 Print Preview; 4 and 6 are separators) and an image list of 10 images.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Steema.TeeChart
{
	/// <summary>
	/// A ToolBar whose Close, Export, Copy and Print Preview buttons act on Chart. In this stub the
	/// Rotate, Move, Zoom, Depth, 3D and Edit buttons are shown but do nothing when clicked, unlike
	/// TeeChart, where they set the mouse mode, toggle 3D and open the chart editor.
	/// </summary>
	public class Commander : ToolBar
	{
		private static readonly string[] Names = { "Rotate", "Move", "Zoom", "Depth", "", "3D", "", "Edit...", "Close", "Export...", "Copy", "Print Preview..." };
		private static readonly string[] Glyphs = { "R", "M", "Z", "D", "", "3D", "", "E", "X", "S", "C", "P" };

		public Commander()
		{
			ImageList = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
			int image = 0;
			for (int i = 0; i < Names.Length; i++)
			{
				ToolBarButton button = new ToolBarButton { Tag = i, ToolTipText = Names[i] };
				if (Names[i].Length == 0)
				{
					button.Style = ToolBarButtonStyle.Separator;
				}
				else
				{
					ImageList.Images.Add(Glyph(Glyphs[i]));
					button.ImageIndex = image++;
				}
				base.Buttons.Add(button);
			}
		}

		/// <summary>The chart the buttons act on.</summary>
		public TChart Chart { get; set; }

		/// <summary>The toolbar's buttons as an array; assigning replaces them.</summary>
		public new ToolBarButton[] Buttons
		{
			get
			{
				ToolBarButton[] result = new ToolBarButton[base.Buttons.Count];
				((System.Collections.ICollection)base.Buttons).CopyTo(result, 0);
				return result;
			}
			set
			{
				base.Buttons.Clear();
				base.Buttons.AddRange(value);
			}
		}

		protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnButtonClick(e);
			if (!(e.Button.Tag is int)) return;
			switch ((int)e.Button.Tag)
			{
				case 8:
					Form form = Chart.FindForm();
					if (form != null) form.Close();
					break;
				case 9:
					ExportImage();
					break;
				case 10:
					using (Bitmap bitmap = Chart.ToBitmap()) Clipboard.SetImage(bitmap);
					break;
				case 11:
					PrintPreview();
					break;
			}
		}

		private void ExportImage()
		{
			using (SaveFileDialog dialog = new SaveFileDialog { Filter = "PNG image (*.png)|*.png|Bitmap (*.bmp)|*.bmp", FileName = "Chart.png" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
				using (Bitmap bitmap = Chart.ToBitmap())
				{
					bitmap.Save(dialog.FileName, dialog.FilterIndex == 2 ? ImageFormat.Bmp : ImageFormat.Png);
				}
			}
		}

		private void PrintPreview()
		{
			using (Bitmap bitmap = Chart.ToBitmap())
			using (PrintDocument document = new PrintDocument())
			using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
			{
				document.DefaultPageSettings.Landscape = true;
				document.PrintPage += delegate (object sender, PrintPageEventArgs e)
				{
					Rectangle m = e.MarginBounds;
					float scale = Math.Min(m.Width / (float)bitmap.Width, m.Height / (float)bitmap.Height);
					e.Graphics.DrawImage(bitmap, m.Left, m.Top, bitmap.Width * scale, bitmap.Height * scale);
				};
				dialog.ShowDialog(this);
			}
		}

		private static Bitmap Glyph(string text)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font font = new Font(FontFamily.GenericSansSerif, text.Length > 1 ? 6 : 8, FontStyle.Bold))
			{
				g.Clear(Color.Transparent);
				g.DrawRectangle(Pens.SteelBlue, 0, 0, 15, 15);
				g.DrawString(text, font, Brushes.Navy, new RectangleF(0, 0, 16, 16), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
			}
			return bitmap;
		}
	}
}
