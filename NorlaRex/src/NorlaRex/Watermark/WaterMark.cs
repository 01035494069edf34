/*
 * Stamps one line of semi-transparent text diagonally across a copy of a bitmap. The constructor
 * fixes the text, font, style and colour. Apply steps the point size down until the rotated text
 * fits inside the image. It then draws the text centred on the top-left to bottom-right diagonal.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorlaRex.Watermark
{
    public class WaterMark
    {
        string waterMarkText, fontName;
        FontStyle fontStyle;
        Color color;
        int maxFontSize;
        public WaterMark(string waterMarkText, string fontName, int maxFontSize, FontStyle fontStyle, Color color, byte alpha)
        {
            this.waterMarkText = waterMarkText;
            this.fontName = fontName;
            this.fontStyle = fontStyle;
            // The alpha argument replaces any alpha the given colour had.
            this.color = Color.FromArgb(alpha, color);
            this.maxFontSize = maxFontSize;
        }
        public Bitmap Apply(Bitmap bitmap)
        {

            // Drawing on a copy leaves the caller's bitmap unchanged.
            Bitmap _bitmap = new Bitmap(bitmap);
            Graphics _graphics = Graphics.FromImage(_bitmap);

            double height_to_length_ratio = (double)_bitmap.Height / _bitmap.Width;
            // This is the diagonal's angle. For a 400x300 image, atan(0.75) gives about 36.87
            // degrees.
            double angle = Math.Atan(height_to_length_ratio) * (180.0 / Math.PI);
            // This is half the diagonal, for example 250 for 400x300. After rotation, the point
            // (rotate_length, 0) lies at the image centre.
            double rotate_length = Math.Sqrt((_bitmap.Height * _bitmap.Height) + (_bitmap.Width * _bitmap.Width)) / 2;

            StringFormat string_format = new StringFormat();
            string_format.Alignment = StringAlignment.Center;
            string_format.LineAlignment = StringAlignment.Center;

            Font font = new Font(fontName, maxFontSize, fontStyle);
            for (int i = maxFontSize; i > 0; i--)
            {
                font.Dispose();
                font = new Font(fontName, i, fontStyle);
                SizeF size_of_string = _graphics.MeasureString(waterMarkText, font,int.MaxValue);
                double sine_of_angle = Math.Sin(angle * (Math.PI / 180.0));
                double cosine_of_angle = Math.Cos(angle * (Math.PI / 180.0));
                double horisontal_length = sine_of_angle * size_of_string.Width;
                double vertical_length = cosine_of_angle * size_of_string.Height;
                double corner_length = sine_of_angle * size_of_string.Height;
                double diagonal_length = cosine_of_angle * size_of_string.Width;
                // Both rotated extents must stay below the image size. If no size fits, the loop
                // ends holding the size 1 font.
                if ((horisontal_length + vertical_length) < _bitmap.Height && (corner_length + diagonal_length) < _bitmap.Width)
                    break;
                
            }
            _graphics.SmoothingMode = SmoothingMode.AntiAlias;
            _graphics.RotateTransform((float) angle);
            _graphics.DrawString(waterMarkText, font, new SolidBrush(color), new Point((int)rotate_length, 0), string_format);
            font.Dispose();
            _graphics.Dispose();
            return _bitmap;
        }
    }
}
