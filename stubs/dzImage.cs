// Replaces the dzImage library (dzImage.ImageClass): the size of a picture, and a picture turned by 90 or 270 degrees.
using System.Drawing;

namespace dzImage
{
	public class ImageClass
	{
		public int[] ImageSize(Bitmap b)
		{
			return new int[] { b.Width, b.Height };
		}

		public Bitmap RotateImage(Bitmap b, int degrees)
		{
			Bitmap turned = new Bitmap(b);
			turned.RotateFlip(degrees == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.Rotate90FlipNone);
			return turned;
		}
	}
}
