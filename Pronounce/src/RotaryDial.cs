/*
 * Implements a circular dial whose value is one of a set number of steps, drawn by a ColorGrid and
 * shown as the control's background image. The value changes in three ways: a click on the ring
 * between the grid's inner and outer radius picks the step under the pointer, a left-button drag
 * moves it relative to the step at press time, and the mouse wheel moves it one step. After each
 * change the grid image is fetched again and assigned to BackgroundImage, which is what makes the
 * new state visible. Handlers sit in one delegate chain updated by compare-and-swap loops. They
 * get the new step after a click, on drag release and on each wheel event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

public sealed class RotaryDial : UserControl
{
    public delegate void ValueChangedHandler(object sender, int value);

    private ColorGrid dialer;

    /// <summary>
    /// Committed value. During a drag it keeps the press-time step, which is the base the drag
    /// offset is added to.
    /// </summary>
    private int iValue;
    private bool bIsDragging;
    private ValueChangedHandler delValueChanged;
    private System.ComponentModel.IContainer components;
    private Point lastClick = new Point();
    /// <summary>
    /// The step count is kept apart from the grid's own, because disabling sets the grid to zero
    /// steps and enabling restores this value.
    /// </summary>
    private int iSlices = 10;

    public RotaryDial()
    {
        InitializeComponent();
        this.MouseWheel += new MouseEventHandler(OnMouseWheelScroll);
        this.MouseMove += new MouseEventHandler(OnMouseMove);
        this.MouseDown += new MouseEventHandler(OnMouseDown);
        this.MouseUp += new MouseEventHandler(OnMouseUp);
        this.Resize += new EventHandler(OnResize);
        this.EnabledChanged += new EventHandler(OnEnabledChanged);
        dialer = new ColorGrid(Width, Height, 5, 10);
        dialer.Slices = iSlices;
        dialer.Background = Color.White;
        dialer.MarkerColour = Color.FromArgb(35,39,43);
        dialer.DefaultSliceColour = Color.GhostWhite;
    }

    /// <summary>
    /// Takes a snapshot and combines it with the new handler. The result is swapped in only if the
    /// field still holds that snapshot; if another thread changed it meanwhile, the loop retries
    /// with the newer chain. Adding the same handler twice makes it run twice.
    /// </summary>
    public void AddValueChangedHandler(ValueChangedHandler handler)
    {
        // threadsafe additions, just in case (http://msdn.microsoft.com/en-us/magazine/cc163715.aspx#S3)
        ValueChangedHandler eventHandler = delValueChanged;
        ValueChangedHandler eventHandlerUpdate;
        do
        {
            eventHandlerUpdate = eventHandler;
            ValueChangedHandler comboEventHandler =
                (ValueChangedHandler)Delegate.Combine(eventHandlerUpdate, handler);
            eventHandler = System.Threading.Interlocked.CompareExchange<ValueChangedHandler>(ref delValueChanged, comboEventHandler, eventHandlerUpdate);
        } while (eventHandler != eventHandlerUpdate);
    }

    public void RemoveValueChangedHandler(ValueChangedHandler handler)
    {
        // threadsafe removal
        ValueChangedHandler eventHandler = delValueChanged;
        ValueChangedHandler eventHandlerUpdate;
        do
        {
            eventHandlerUpdate = eventHandler;
            ValueChangedHandler removeEventHandler =
                (ValueChangedHandler)Delegate.Remove(eventHandlerUpdate, handler);
            eventHandler = System.Threading.Interlocked.CompareExchange<ValueChangedHandler>(ref delValueChanged, removeEventHandler, eventHandlerUpdate);
        } while (eventHandler != eventHandlerUpdate);
    }

    #region event handlers for the Control and subcontrols

    /// <summary>
    /// Greys out the dial and hides its steps when the control is disabled, and restores them when it is enabled.
    /// </summary>
    private void OnEnabledChanged(object sender, EventArgs e)
    {
        if (this.Enabled)
        {
            dialer.DefaultSliceColour = Color.GhostWhite;
            dialer.Slices = iSlices;
        }
        else
        {
            dialer.DefaultSliceColour = Color.DimGray;
            dialer.Slices = 0;
        }

        // need to do this to force the dial to draw itself correctly
        this.BackgroundImage = dialer.GetImage();
    }


    private void OnResize(object sender, EventArgs e)
    {
        dialer.Size = new Size(Width, Height);
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        System.Console.WriteLine(@"OnMouseDown");
        // The drag flag is cleared on every press, so a release is treated as a click when the
        // last left-button move did not end below the press point.
        bIsDragging = false;
        if (e.Button == MouseButtons.Left)
        {
            lastClick = e.Location;
            iValue = dialer.Slice;
        }
    }

    /// <summary>
    /// Code handling for the MouseMove event.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            int deltaY = e.Y - lastClick.Y;
            bIsDragging = deltaY > 0;
            // Steps per pixel, capped at one. Example: 10 steps on a 70-pixel control give about
            // 0.143, so moving 20 pixels down gives floor(2.86) = 2 steps, and from step 8 the
            // dial shows (8 + 2) % 10 = 0.
            double sensitivity = (double)iSlices / Height;
            if (sensitivity > 1) //extra sensitive
            {
                sensitivity = 1;
            }
            int steps = (int)Math.Floor(sensitivity * deltaY);
            // With zero steps the dial is held at 0, which also keeps the modulo from dividing by
            // zero.
            dialer.Slice = iSlices > 0 ? ((iValue + steps) % iSlices) : 0;
            this.BackgroundImage = dialer.GetImage();
        }
        
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        // came from single click
        if (!bIsDragging)
        {
            Point center = new Point(Width / 2, Height / 2);

            // compute the distance
            double ptDist = Math.Sqrt(Math.Pow(e.Location.X - center.X, 2) + Math.Pow(e.Location.Y - center.Y, 2));

            // only take into account values WITHIN the circle
            if (ptDist > dialer.InnerRadius && ptDist < dialer.OuterRadius)
            {
                // compute the angle in radians because atan2 wants that
                double ptAngle = Math.Atan2(e.Location.Y - center.Y, e.Location.X - center.X);
                // convert the angle back to degrees to be useful
                double ptDeg = ptAngle * 180 / Math.PI;

                // align everything to a 90-degree offset
                ptDeg += 90;
                // negative should be positive
                if (ptDeg < 0)
                {
                    // Atan2 works in screen coordinates, where Y grows downward. After the +90
                    // offset, step 0 starts straight up and steps run clockwise: a point right of
                    // centre gives 90°, step 2 of 10 at 36° each. An upper-left point at -135°
                    // becomes -45° and then 315°, step 8.
                    ptDeg += 360;
                }
                // compute the denominator for the division
                double sliceDegrees = iSlices > 0 ? 360.0 / iSlices : 360;
                // get the slice at which the point lands in
                int slice = (int)Math.Floor(ptDeg / sliceDegrees);
                // plot a new dial
                dialer.Slice = slice;
                iValue = slice;
                this.BackgroundImage = dialer.GetImage();
                // do the callbacks
                if (delValueChanged != null) delValueChanged(this, slice);

                Console.WriteLine(@"Dist: " + ptDist + @", Rad: " + ptAngle + @", Degs: " + ptDeg + @", Slice: " + slice);
            }
        }
        // did come from drag across dial
        if (e.Button == MouseButtons.Left && bIsDragging)
        {
            // A drag commits only on release, so the handlers hear once, with the step the grid
            // holds, and not on each move.
            iValue = dialer.Slice;
            if (delValueChanged != null) delValueChanged(this, iValue);
        }

        bIsDragging = false;
    }

    /// <summary>
    /// Code handling for the MouseWheel event.
    /// </summary>
    private void OnMouseWheelScroll(object sender, MouseEventArgs e)
    {
        // Wheel up (positive Delta) moves one step back and wheel down one step forward, and
        // handlers are called for every wheel event.
        if (e.Delta > 0)
        {
            dialer.Slice--;
        }
        else
        {
            dialer.Slice++;
        }

        iValue = dialer.Slice;

        this.BackgroundImage = dialer.GetImage();
        if (delValueChanged != null)
        {
            delValueChanged(this, iValue);
        }
    }

    /// <summary>
    /// Code handling for the Load event.  Initializes the dial.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
        this.BackgroundImage = dialer.GetImage();
    }
    #endregion

    #region public properties

    public void SetStepCount(int count)
    {
        iSlices = count;
        dialer.Slices = iSlices;
    }

    public void SetReserved(int value)
    {
    }

    /// <summary>
    /// During a drag this still returns the press-time step; the dragged value becomes current only
    /// on release.
    /// </summary>
    public int GetCurrentValue()
    {
        return iValue;
    }

    /// <summary>
    /// Redraws the dial but does not call the value-changed handlers.
    /// </summary>
    public void SetCurrentValue(int value)
    {
        iValue = value;
        dialer.Slice = iValue;
        this.BackgroundImage = dialer.GetImage();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // RotaryDial
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Cursor = System.Windows.Forms.Cursors.Default;
        this.DoubleBuffered = true;
        this.Name = StringTable.lc(471798383);
        this.Size = new System.Drawing.Size(70, 70);
        this.Load += new System.EventHandler(this.OnLoad);
        this.ResumeLayout(false);
    }
}
