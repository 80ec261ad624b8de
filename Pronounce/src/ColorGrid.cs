using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// The ring image RotaryDial and SpeechButton draw: Slices segments round the centre, starting at the
/// top and going clockwise, the selected Slice in the marker colour. The ring lies inset from the
/// image's edge by the margin and is thickness wide.
/// </summary>
internal sealed class ColorGrid
{
    private readonly int margin;
    private readonly int thickness;
    private int slice;

    public Size Size;
    public int Slices;
    public Color Background = Color.White;
    public Color MarkerColour = Color.Black;
    public Color DefaultSliceColour = Color.LightGray;
    public Color[] SliceColours;

    public ColorGrid(int width, int height, int margin, int thickness)
    {
        Size = new Size(width, height);
        this.margin = margin;
        this.thickness = thickness;
    }

    /// <summary>
    /// The selected segment; values past either end wrap round the ring.
    /// </summary>
    public int Slice
    {
        get { return slice; }
        set { slice = Slices > 0 ? ((value % Slices) + Slices) % Slices : 0; }
    }

    public double OuterRadius
    {
        get { return Math.Min(Size.Width, Size.Height) / 2.0 - margin; }
    }

    public double InnerRadius
    {
        get { return OuterRadius - thickness; }
    }

    public Bitmap GetImage()
    {
        var image = new Bitmap(Math.Max(1, Size.Width), Math.Max(1, Size.Height));
        using (Graphics g = Graphics.FromImage(image))
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Background);
            float outer = (float)OuterRadius;
            if (Slices <= 0 || outer <= 0)
            {
                return image;
            }
            var bounds = new RectangleF(Size.Width / 2f - outer, Size.Height / 2f - outer, 2 * outer, 2 * outer);
            float sweep = 360f / Slices;
            for (int i = 0; i < Slices; i++)
            {
                Color colour = i == slice ? MarkerColour : SliceColours != null && i < SliceColours.Length ? SliceColours[i] : DefaultSliceColour;
                using (var brush = new SolidBrush(colour))
                {
                    g.FillPie(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, -90f + i * sweep, sweep);
                }
                using (var pen = new Pen(Background))
                {
                    g.DrawPie(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height, -90f + i * sweep, sweep);
                }
            }
            float inner = (float)Math.Max(0, InnerRadius);
            using (var brush = new SolidBrush(Background))
            {
                g.FillEllipse(brush, Size.Width / 2f - inner, Size.Height / 2f - inner, 2 * inner, 2 * inner);
            }
        }
        return image;
    }
}
