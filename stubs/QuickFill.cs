// Stand-in for the NickHod.Drawing flood-fill library, which no registry serves: a plain flood fill.
using System.Collections.Generic;
using System.Drawing;

namespace NickHod.Drawing
{
	public static class QuickFill
	{
		/// <summary>
		/// Fills the region of the colour of pixel (x, y), joined to it across edges, with color.
		/// </summary>
		public static void Fill(Bitmap bitmap, int x, int y, Color color)
		{
			int from = bitmap.GetPixel(x, y).ToArgb();
			if (from == color.ToArgb())
			{
				return;
			}

			Stack<Point> points = new Stack<Point>();
			points.Push(new Point(x, y));
			while (points.Count > 0)
			{
				Point p = points.Pop();
				if (p.X < 0 || p.Y < 0 || p.X >= bitmap.Width || p.Y >= bitmap.Height || bitmap.GetPixel(p.X, p.Y).ToArgb() != from)
				{
					continue;
				}

				bitmap.SetPixel(p.X, p.Y, color);
				points.Push(new Point(p.X + 1, p.Y));
				points.Push(new Point(p.X - 1, p.Y));
				points.Push(new Point(p.X, p.Y + 1));
				points.Push(new Point(p.X, p.Y - 1));
			}
		}
	}
}
