/*
 * Saves a small BMP, loads it through Module.FreeImage_Load and checks what ConvertToBitmap makes
 * of it, with magenta as the colour argument. Background pixels joined to the image's corners must
 * come out fully transparent. The black ring and the white hole it encloses keep their colours.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using TQVault;
using Xunit;

public unsafe class ConvertToBitmapTests
{
	[Fact]
	public void BackgroundJoinedToTheCornersTurnsTransparentWhileFigureAndHoleStay()
	{
		// A white background, a black square ring near the top, and a white hole inside the ring
		string path = Path.Combine(Path.GetTempPath(), "convert-to-bitmap.bmp");
		using (Bitmap image = new Bitmap(40, 30, PixelFormat.Format24bppRgb))
		using (Graphics graphics = Graphics.FromImage(image))
		{
			graphics.Clear(Color.White);
			graphics.FillRectangle(Brushes.Black, 10, 2, 20, 20);
			// The hole spans 14 to 25 by 6 to 17, which leaves a four-pixel black border, so no
			// white path links it to the corners.
			graphics.FillRectangle(Brushes.White, 14, 6, 12, 12);
			image.Save(path, ImageFormat.Bmp);
		}

		Database.sDb = new Database();
		FIBITMAP* loaded;
		fixed (byte* name = Encoding.ASCII.GetBytes(path + "\0"))
		{
			loaded = Module.FreeImage_Load(0, (sbyte*)name, 0);
		}
		Bitmap result = Module.ConvertToBitmap(loaded, Color.Magenta);
		Module.FreeImage_Unload(loaded);

		Assert.Equal(new Size(40, 30), result.Size);
		foreach (Point background in new[] { new Point(0, 0), new Point(39, 0), new Point(0, 29), new Point(39, 29), new Point(20, 26) })
		{
			Assert.Equal(0, result.GetPixel(background.X, background.Y).A);
		}
		Assert.Equal(Color.Black.ToArgb(), result.GetPixel(11, 3).ToArgb());
		Assert.Equal(Color.White.ToArgb(), result.GetPixel(20, 12).ToArgb());
	}
}
