// Makes avatar pictures for generated users (not in the code; written from its caller).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DirectoryHelper.Helper
{
    public class BitmapGenerationHelper
    {
        private static readonly Random s_Random = new Random();

        /// <summary>
        /// Writes a bitmap of one random colour and a random size within the bounds to the temporary
        /// folder, named after the user, and returns its path.
        /// </summary>
        public string CreateRandomColorBitmap(int maxWidth, int maxHeight, int minWidth, int minHeight, string name)
        {
            int width = s_Random.Next(minWidth, Math.Max(minWidth, maxWidth) + 1);
            int height = s_Random.Next(minHeight, Math.Max(minHeight, maxHeight) + 1);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            string path = Path.Combine(Path.GetTempPath(), name + ".png");
            using (Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.FromArgb(s_Random.Next(256), s_Random.Next(256), s_Random.Next(256)));
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }
    }
}
