using System.Drawing;

namespace NorlaRex.Watermark
{
	/// <summary>
	/// Class to hold Watermark Properties
	/// </summary>
    public class WaterMarkProperties
    {
        /// <summary>
        /// Holds the text and style for a watermark. The constructor defaults are Arial 50, red,
        /// and alpha 100 out of 255.
        /// </summary>
        private string text;
        private Font font;
        private Color color;
        private byte alpha;

        /// <summary>
        /// Constructor for Class
        /// </summary>
        /// <param name="s">Text of water mark</param>
        public WaterMarkProperties(string s)
        {
            text = s;
            // A new Font is created for each instance, and nothing here disposes it.
            font = new Font("Arial", 50f);
            color = Color.Red;
            alpha = 100;
        }

        /// <summary>
        /// detemine Watermark Text
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>
        /// detemine Watermark Font
        /// </summary>
        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        /// <summary>
        /// detemine Watermark Color
        /// </summary>
        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        /// <summary>
        /// detemine Watermark Alpha
        /// </summary>
        public byte Alpha
        {
            get { return this.alpha; }
            set { this.alpha = value; }
        }
    }
}
