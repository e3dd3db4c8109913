/*
 * Value converter that turns a System.Drawing Bitmap into a WPF BitmapImage by encoding it as BMP
 * into a memory stream and loading that stream. Anything that is not a Bitmap converts to null,
 * and ConvertBack is not supported.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace IpPbx.Client.View.Converters {
   public class BitmapToBitmapImageConverter : IValueConverter {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         Bitmap bmp = value as Bitmap;
         if (bmp == null) {
            return null;
         }
         MemoryStream memoryStream = new MemoryStream();
         bmp.Save(memoryStream, ImageFormat.Bmp);

         BitmapImage bmpImg = new BitmapImage();
         bmpImg.BeginInit();
         // Save leaves the stream positioned at its end, so it is rewound before the image reads
         // it.
         memoryStream.Seek(0, SeekOrigin.Begin);
         bmpImg.StreamSource = memoryStream;
         bmpImg.EndInit();
         return bmpImg;
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotImplementedException();
      }
   }
}
