/*
 * Builds a composite button from a panel holding a ColorGrid dial image and two text labels, a
 * caption docked at the bottom, and two hidden icon labels. Mouse and click events from the child
 * controls are forwarded to the button's own events, so a host sees one control. A click on the
 * play icon also calls the registered handlers with that icon's Tag string. Most state lives in
 * fields and labels behind getter and setter pairs; some setters redraw the dial, while others
 * only record a value for the next redraw. ResetState returns the button to an empty dial and its
 * default caption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

public sealed class SpeechButton : UserControl
{
    public delegate void TagClickHandler(object sender, String tag);

    private bool bIsLightTheme;
    private bool bIsSelected;
    private int iValue;
    private int iSegmentCount;
    private ColorGrid dialGrid;
    private TagClickHandler delPanelClick;

    private System.ComponentModel.IContainer components;
    private Panel panDial;
    private Label labComment;
    private Label labNumber;
    private Label labSubtitle;
    private Label labLock;
    private Label labPlay;
    private String strSecondaryText = String.Empty;
    private String strCurrentCode = String.Empty;
    private String strDefaultComment = String.Empty;

    public SpeechButton()
    {
        InitializeComponent();
        // Sized once from the 60x60 designer panel; nothing here resizes it later.
        dialGrid = new ColorGrid(panDial.Width, panDial.Height, 0, 7);
        // Add events to each label and make it reference the panel event
        foreach (Control control in this.Controls)
        {
            control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            control.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            control.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            control.Click += new System.EventHandler(this.PanelClicked);
        }
        // The panel's own labels are not in this.Controls, so they need this second loop. Controls
        // nested deeper or added later are not wired.
        foreach (Control control in this.panDial.Controls)
        {
            control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            control.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            control.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            control.Click += new System.EventHandler(this.PanelClicked);
        }
    }

    /// <summary>
    /// Same compare-and-swap retry as the dial uses: the chain is replaced only if no other thread
    /// changed it since the snapshot.
    /// </summary>
    public void AddClickHandler(TagClickHandler handler)
    {
        // threadsafe additions, just in case (http://msdn.microsoft.com/en-us/magazine/cc163715.aspx#S3)
        TagClickHandler eventHandler = delPanelClick;
        TagClickHandler eventHandlerUpdate;
        do
        {
            eventHandlerUpdate = eventHandler;
            TagClickHandler comboEventHandler =
                (TagClickHandler)Delegate.Combine(eventHandlerUpdate, handler);
            eventHandler = System.Threading.Interlocked.CompareExchange<TagClickHandler>(ref delPanelClick, comboEventHandler, eventHandlerUpdate);
        } while (eventHandler != eventHandlerUpdate);
    }


    public void RemoveClickHandler(TagClickHandler handler)
    {
        // threadsafe removal
        TagClickHandler eventHandler = delPanelClick;
        TagClickHandler eventHandlerUpdate;
        do
        {
            eventHandlerUpdate = eventHandler;
            TagClickHandler removeEventHandler =
                (TagClickHandler)Delegate.Remove(eventHandlerUpdate, handler);
            eventHandler = System.Threading.Interlocked.CompareExchange<TagClickHandler>(ref delPanelClick, removeEventHandler, eventHandlerUpdate);
        } while (eventHandler != eventHandlerUpdate);
    }


    /// <summary>
    /// When a subcontrol is clicked, call this event to trigger our events
    /// </summary>
    private void PanelClicked(object sender, EventArgs e)
    {
        // Raising Click first makes any child click count as a click on the button. For the play
        // icon the tag handlers run afterwards, so both fire.
        this.OnClick(e);
        // Call any event handlers with the tag of the action icon when it is clicked
        if (object.ReferenceEquals(sender, labPlay) && delPanelClick != null)
        {
            // Tag is cast to string, so a null tag reaches the handlers as null.
            delPanelClick(this, (String)labPlay.Tag);
        }
    }

    #region event handlers for subcontrols

    // draws the dial when the control is loaded
    private void UserControl_Load(object sender, EventArgs e)
    {
        panDial.BackgroundImage = dialGrid.GetImage();
    }

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        // Raises the button's own MouseUp, but the coordinates stay relative to the child that was
        // hit, not to the button.
        this.OnMouseUp(e);
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        this.OnMouseMove(e);
    }

    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        this.OnMouseDown(e);
    }
    #endregion

    #region public properties
    /// <summary>
    /// Clears the value, the segments and the texts, and restores the default caption.
    /// </summary>
    public void ResetState()
    {
        // Segments and value go to zero before the colours are cleared. SetSegmentColors(null)
        // does not redraw, so the single GetImage at the end draws the cleared dial.
        iValue = 0;
        iSegmentCount = 0;
        dialGrid.Slices = iSegmentCount;
        dialGrid.Slice = iValue;
        strSecondaryText = String.Empty;
        strCurrentCode = String.Empty;
        SetSegmentColors(null);
        // Restores the same text InitializeComponent gives both labels, while the caption goes to
        // the default caption and not to its designer text.
        labNumber.Text = StringTable.lc(471805446);
        labSubtitle.Text = StringTable.lc(471805446);
        labComment.Text = strDefaultComment;
        panDial.BackgroundImage = dialGrid.GetImage();
    }

    /// <summary>
    /// Gets the current reference value of the button.
    /// </summary>
    public String GetCurrentCode()
    {
        return strCurrentCode;
    }

    public void SetCurrentCode(String code)
    {
        // Only stored; nothing in this control displays it.
        strCurrentCode = code;
    }

    /// <summary>
    /// Gets or sets the caption shown below the dial.
    /// </summary>
    public String GetCaption()
    {
        return labComment.Text;
    }

    public void SetCaption(String caption)
    {
        labComment.Text = caption;
    }

    public void SetTitle(String title)
    {
        labNumber.Text = title;
    }

    public void SetSubtitle(String subtitle)
    {
        labSubtitle.Text = subtitle;
    }

    /// <summary>
    /// Gets or sets the value shown on the dial.
    /// </summary>
    public int GetValue()
    {
        return iValue;
    }

    public void SetValue(int value)
    {
        dialGrid.Slice = value;
        panDial.BackgroundImage = dialGrid.GetImage();
        // The image is redrawn before the value is stored, and no handlers are called.
        iValue = value;
    }

    public String GetSecondaryText()
    {
        return strSecondaryText;
    }

    public void SetSecondaryText(String text)
    {
        // Only stored; no label shows it.
        strSecondaryText = text;
    }

    /// <summary>
    /// Gets or sets the number of segments on the dial.
    /// </summary>
    public int GetSegmentCount()
    {
        return iSegmentCount;
    }

    public void SetSegmentCount(int count)
    {
        iSegmentCount = count;
        dialGrid.Slices = iSegmentCount;
        panDial.BackgroundImage = dialGrid.GetImage();
    }

    /// <summary>
    /// Sets one colour per segment; null clears the colours.
    /// </summary>
    public void SetSegmentColors(Color[] colours)
    {
        // A colour array also sets the segment count to its length, so three colours give 3, and
        // it redraws. dialGrid.Slices keeps what SetSegmentCount last set. Null clears the colours
        // without redrawing.
        if (colours != null)
        {
            dialGrid.SliceColours = colours;
            iSegmentCount = colours.Length;
            panDial.BackgroundImage = dialGrid.GetImage();
            return;
        }
        dialGrid.SliceColours = null;
    }

    public void SetBaseColor(Color colour)
    {
        dialGrid.Background = colour;
        panDial.BackgroundImage = dialGrid.GetImage();
    }

    public void SetHighlightColor(Color colour)
    {
        // Takes effect on the next redraw, and SetLightTheme overwrites it with its own marker
        // colour.
        dialGrid.MarkerColour = colour;
    }

    /// <summary>
    /// Gets or sets the light colour scheme of the button.
    /// </summary>
    public bool IsLightTheme()
    {
        return bIsLightTheme;
    }

    public void SetLightTheme(bool light)
    {
        bIsLightTheme = light;
        // Background and marker share one colour: WhiteSmoke for the light theme, White otherwise.
        if (bIsLightTheme)
        {
            this.BackColor = Color.WhiteSmoke;
            dialGrid.MarkerColour = Color.WhiteSmoke;
        }
        else
        {
            this.BackColor = Color.White;
            dialGrid.MarkerColour = Color.White;
        }
        panDial.BackgroundImage = dialGrid.GetImage();
    }

    /// <summary>
    /// Gets the lock control visibility state.
    /// </summary>
    public bool IsLeftIconVisible()
    {
        return labLock.Visible;
    }

    public void SetLeftIconVisible(bool visible)
    {
        labLock.Visible = visible;
    }

    public bool IsActionIconVisible()
    {
        return labPlay.Visible;
    }

    public void SetActionIconVisible(bool visible)
    {
        labPlay.Visible = visible;
    }

    public String GetActionTag()
    {
        return (String)labPlay.Tag;
    }

    public void SetActionTag(String tag)
    {
        labPlay.Tag = tag;
    }

    public bool IsSelected()
    {
        return bIsSelected;
    }

    public void SetSelected(bool selected)
    {
        // Only stored; selection changes nothing on screen here.
        bIsSelected = selected;
    }

    /// <summary>
    /// Gets or sets the caption that is restored when the button is reset.
    /// </summary>
    public String GetDefaultCaption()
    {
        return strDefaultComment;
    }

    public void SetDefaultCaption(String caption)
    {
        // Used only by ResetState, which copies it to the caption label.
        strDefaultComment = caption;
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

    /// <summary>
    /// Lays out a 94x92 button with the 60x60 dial panel at x = 17, centred since (94 - 60) / 2 =
    /// 17. The icons load from the resources embedded for SpeechButton and start hidden, and Load
    /// triggers the first dial draw.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeechButton));
        this.panDial = new System.Windows.Forms.Panel();
        this.labNumber = new System.Windows.Forms.Label();
        this.labSubtitle = new System.Windows.Forms.Label();
        this.labComment = new System.Windows.Forms.Label();
        this.labLock = new System.Windows.Forms.Label();
        this.labPlay = new System.Windows.Forms.Label();
        this.panDial.SuspendLayout();
        this.SuspendLayout();
        // 
        // panDial
        // 
        this.panDial.Controls.Add(this.labNumber);
        this.panDial.Controls.Add(this.labSubtitle);
        this.panDial.Location = new System.Drawing.Point(17, 0);
        this.panDial.Name = StringTable.lc(471805437);
        this.panDial.Size = new System.Drawing.Size(60, 60);
        this.panDial.TabIndex = 0;
        // 
        // labNumber
        // 
        this.labNumber.BackColor = System.Drawing.Color.Transparent;
        this.labNumber.Font = new System.Drawing.Font(StringTable.lc(471807481), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labNumber.ForeColor = System.Drawing.Color.DarkRed;
        this.labNumber.Location = new System.Drawing.Point(13, 15);
        this.labNumber.Name = StringTable.lc(471805395);
        this.labNumber.Size = new System.Drawing.Size(35, 17);
        this.labNumber.TabIndex = 0;
        this.labNumber.Text = StringTable.lc(471805446);
        this.labNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // labSubtitle
        // 
        this.labSubtitle.BackColor = System.Drawing.Color.Transparent;
        this.labSubtitle.Font = new System.Drawing.Font(StringTable.lc(471807481), 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labSubtitle.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labSubtitle.Location = new System.Drawing.Point(15, 33);
        this.labSubtitle.Name = StringTable.lc(471805346);
        this.labSubtitle.Size = new System.Drawing.Size(30, 12);
        this.labSubtitle.TabIndex = 1;
        this.labSubtitle.Text = StringTable.lc(471805446);
        this.labSubtitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // labComment
        // 
        this.labComment.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.labComment.ForeColor = System.Drawing.Color.DarkRed;
        this.labComment.Location = new System.Drawing.Point(0, 63);
        this.labComment.Name = StringTable.lc(471805370);
        this.labComment.Size = new System.Drawing.Size(94, 29);
        this.labComment.TabIndex = 1;
        this.labComment.Text = StringTable.lc(471805322);
        this.labComment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // labLock
        // 
        this.labLock.BackColor = System.Drawing.Color.Transparent;
        this.labLock.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.lc(471805333))));
        this.labLock.Location = new System.Drawing.Point(6, 44);
        this.labLock.Name = StringTable.lc(471805040);
        this.labLock.Size = new System.Drawing.Size(16, 16);
        this.labLock.TabIndex = 2;
        this.labLock.Visible = false;
        // 
        // labPlay
        // 
        this.labPlay.BackColor = System.Drawing.Color.Transparent;
        this.labPlay.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.lc(471805001))));
        this.labPlay.Location = new System.Drawing.Point(73, 44);
        this.labPlay.Name = StringTable.lc(471804967);
        this.labPlay.Size = new System.Drawing.Size(16, 16);
        this.labPlay.TabIndex = 3;
        this.labPlay.Visible = false;
        // 
        // SpeechButton
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.labPlay);
        this.Controls.Add(this.labLock);
        this.Controls.Add(this.labComment);
        this.Controls.Add(this.panDial);
        this.Name = StringTable.lc(471804987);
        this.Size = new System.Drawing.Size(94, 92);
        this.Load += new System.EventHandler(this.UserControl_Load);
        this.panDial.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
