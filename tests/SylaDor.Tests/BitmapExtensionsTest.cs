using System.Drawing;
using System.IO;
using SylaDor.Utils;
using Xunit;

namespace SylaDor.Tests
{
    public class BitmapExtensionsTest
    {
        [Fact]
        public void SaveJPG100WritesAJpegToAFileAndToAStream()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".jpg");
            using (var bitmap = new Bitmap(8, 8))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(1, 1, Color.Red);
                bitmap.SaveJPG100(path);
                bitmap.SaveJPG100(stream);

                stream.Position = 0;
                using (var fromStream = Image.FromStream(stream))
                using (var fromFile = Image.FromFile(path))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, fromStream.RawFormat.Guid);
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, fromFile.RawFormat.Guid);
                }
            }
            File.Delete(path);
        }
    }
}
