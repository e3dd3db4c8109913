/*
 * Value is always kept between Minimum and Maximum. Setting Minimum or Maximum moves the other
 * bound if needed and then reapplies the stored value, which re-clamps it and may raise
 * ValueChanged. OnPaint turns the value into the thumb's x position over ActualSliderWidth. It
 * draws the bar, the filled part and the thumb, each from its image or in a plain colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IpPbxOutlookAddin
{
    /// <summary>
    /// The player's slider for position and volume: a bar (BackTrackBarImage) filled up to the value
    /// (FrontTrackBarImage) with a thumb (ThumbTrackBarImage); plain colours where an image is missing.
    /// </summary>
    public class CustomTrackBar : Control
    {
        private int minimum;
        private int maximum = 100;
        private int value;

        public CustomTrackBar()
        {
            // Painting is done only in OnPaint, double-buffered, and the control is repainted
            // whenever it is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Image BackTrackBarImage { get; set; }
        public Image FrontTrackBarImage { get; set; }
        public Image ThumbTrackBarImage { get; set; }

        /// <summary>
        /// Example: with Value 80, setting Minimum to 90 clamps Value to 90 and raises
        /// ValueChanged.
        /// </summary>
        [DefaultValue(0)]
        public int Minimum { get => minimum; set { minimum = value; if (maximum < value) maximum = value; Value = this.value; } }

        [DefaultValue(100)]
        public int Maximum { get => maximum; set { maximum = value; if (minimum > value) minimum = value; Value = this.value; } }

        /// <summary>The value, kept between Minimum and Maximum.</summary>
        public int Value
        {
            get => value;
            set
            {
                int clamped = Math.Max(minimum, Math.Min(maximum, value));
                // Assigning the current value, or one that clamps to it, neither repaints nor
                // raises ValueChanged.
                if (clamped == this.value) return;
                this.value = clamped;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Without a thumb image the thumb is half the control's height, but at least 6 pixels
        /// wide.
        /// </summary>
        private int ThumbWidth => ThumbTrackBarImage?.Width ?? Math.Max(6, Height / 2);

        /// <summary>The width the thumb travels, the scale for mouse positions.</summary>
        public int ActualSliderWidth => Math.Max(1, Width - ThumbWidth);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int range = Math.Max(1, maximum - minimum);
            // Example: Width 206 with a 6-pixel thumb gives 200; with the range 0 to 100 and value
            // 50, x is 50 * 200 / 100 = 100. The long keeps the product from overflowing.
            int x = (int)((long)(value - minimum) * ActualSliderWidth / range);
            var bar = new Rectangle(0, Height / 2 - 2, Width, 4);
            if (BackTrackBarImage != null) e.Graphics.DrawImage(BackTrackBarImage, bar);
            else e.Graphics.FillRectangle(Enabled ? Brushes.LightGray : Brushes.Gainsboro, bar);
            // The filled part reaches the thumb's centre rather than its left edge.
            var filled = new Rectangle(0, bar.Y, x + ThumbWidth / 2, bar.Height);
            if (FrontTrackBarImage != null) e.Graphics.DrawImage(FrontTrackBarImage, filled);
            else e.Graphics.FillRectangle(Enabled ? Brushes.SteelBlue : Brushes.Gray, filled);
            var thumb = new Rectangle(x, 0, ThumbWidth, Height);
            if (ThumbTrackBarImage != null) e.Graphics.DrawImage(ThumbTrackBarImage, thumb);
            else e.Graphics.FillEllipse(Enabled ? Brushes.DimGray : Brushes.Silver, thumb.X, Height / 2 - ThumbWidth / 2, ThumbWidth, ThumbWidth);
        }
    }
}
