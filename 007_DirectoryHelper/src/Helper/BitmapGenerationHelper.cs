using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DirectoryHelper.Helper
{
    /// <summary>
    /// Creates avatar pictures for generated users.
    /// </summary>
    public class BitmapGenerationHelper
    {
        private static Random random = new Random();

        /// <summary>
        /// Writes a bitmap of random colour and size (within the bounds) with the text drawn on it
        /// to the temp folder and returns the file's path.
        /// </summary>
        public string CreateRandomColorBitmap(int maxWidth, int maxHeight, int minWidth, int minHeight, string text)
        {
            int width = random.Next(minWidth, Math.Max(minWidth, maxWidth) + 1);
            int height = random.Next(minHeight, Math.Max(minHeight, maxHeight) + 1);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            using (Bitmap bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1)))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8))
            {
                Color color = Color.FromArgb(random.Next(256), random.Next(256), random.Next(256));
                graphics.Clear(color);
                Brush brush = color.GetBrightness() > 0.5 ? Brushes.Black : Brushes.White;
                graphics.DrawString(text, font, brush, new RectangleF(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(path, ImageFormat.Bmp);
            }
            return path;
        }
    }
}
