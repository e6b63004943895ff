/*
 * Converts a Bitmap to a new grayscale Bitmap in two passes. ImageToArray reads a clone's pixels
 * through LockBits into a row-by-column byte matrix of luminance, and ArrayToImage writes each
 * value into the blue, green and red channels of a new opaque 32-bit image. The clone is disposed
 * after reading, and the caller owns the returned Bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;


namespace AlvaLix.Tools
{
    public class ImageGrayClass
    {
        // 返回亮度值(灰度值)
        // 计算公式：Y=0.3*R+0.59*G+0.11*B
        private static byte GrayValue(byte[] pp)
        {
            // The bytes are in memory order blue, green, red, so pp[2] is red. The weights are
            // fixed-point fractions of 65536 that add up to 65536, so a white pixel gives
            // 255*65536 >> 16 = 255 and the result always fits in a byte.
            return (byte)((19661 * pp[2] + 38666 * pp[1] + 7209 * pp[0]) >> 16);
        }

        // 将Bitmap图像转换成灰度图像，返回图像
        // 用矩阵保存每点的灰度值，再由矩阵生成新的位图.
        public static Bitmap ImageToGray(Bitmap origBmp)
        {
            // Reading from a clone means the caller's bitmap is never locked.
            Bitmap temp = (Bitmap)origBmp.Clone();

            byte[,] ImgArray = ImageToArray(temp);
            temp.Dispose();
            return ArrayToImage(ImgArray);
        }

        private static unsafe byte[,] ImageToArray(Bitmap bmp)
        {
            int wide = bmp.Width;
            int height = bmp.Height;
            byte[,] array = new byte[height, wide];

            BitmapData srcData = bmp.LockBits(
                new Rectangle(0, 0, wide, height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            byte* pixel = (byte*)(void*)srcData.Scan0;
            int dataWide = srcData.Stride;
            // Stride can include padding at the end of a row, which is skipped after each row; it
            // is zero when the stride equals width*4.
            int dataoffset = dataWide - wide * 4;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < wide; x++)
                {
                    // A pixel whose blue, green and red are already equal keeps that value and
                    // skips the weighted sum; alpha is dropped in both cases.
                    if (pixel[0] != pixel[1] || pixel[1] != pixel[2])
                    {
                        byte[] pp = new byte[] { pixel[0], pixel[1], pixel[2], pixel[3] };
                        array[y, x] = GrayValue(pp);
                    }
                    else
                        array[y, x] = pixel[0];
                    pixel += 4;
                }
                pixel += dataoffset;
            }
            bmp.UnlockBits(srcData);
            return array;
        }

        // 颜色矩阵转换成位图
        private static unsafe Bitmap ArrayToImage(byte[,] image)
        {
            // Despite the names, wide holds the row count and height the column count, so the
            // Bitmap built below has the source's width and height.
            int wide = image.GetLength(0);
            int height = image.GetLength(1);

            Bitmap res = new Bitmap(height, wide);

            BitmapData srcData = res.LockBits(
                new Rectangle(0, 0, height, wide),
                ImageLockMode.WriteOnly,
                PixelFormat.Format32bppArgb);

            byte* pixel = (byte*)(void*)srcData.Scan0;
            int dataWide = srcData.Stride;
            int dataoffset = dataWide - height * 4;

            for (int i = 0; i < wide; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    pixel[0] = image[i, j];
                    pixel[1] = image[i, j];
                    pixel[2] = image[i, j];
                    // Alpha is set to 255 so the output is fully opaque, whatever the source's
                    // transparency.
                    pixel[3] = 255;
                    pixel += 4;
                }
                pixel += dataoffset;
            }
            res.UnlockBits(srcData);
            return res;
        }
    }
}
