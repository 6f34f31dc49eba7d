/*
 * Draws a small round indicator lamp on a user control and makes it blink with a Windows Forms
 * timer. Each tick runs Blink, which picks the next value of the lit flag from Blinking and
 * Toggled and requests a repaint only when that value changes. OnPaint then draws the lit or unlit
 * lamp in ActiveColor or InactiveColor, or only an outline while the control is disabled. Callers
 * can replace the built-in drawing, and add extra click handling, through the Add/Remove handler
 * methods; a click also clears Toggled. The timer starts only outside design time and is disposed
 * with the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

public sealed class BlinkIndicator : XtraUserControl
{
    /// <summary>
    /// Read by Blink on each tick; while true, the lamp flips state on that tick.
    /// </summary>
    private bool blinking = true;
    /// <summary>
    /// While true, Blink keeps flipping the lamp; OnClick sets it back to false.
    /// </summary>
    private bool toggled;
    private Color activeColor = Color.Red;
    private Color inactiveColor = Color.Brown;
    /// <summary>
    /// Timer period in milliseconds; the constructor and BlinkInterval both keep it at 150 or more.
    /// </summary>
    private int intervalBlink = 150;
    /// <summary>
    /// Delegates added through AddPaintHandler; when any are present, they do all the drawing
    /// instead of the built-in lamp.
    /// </summary>
    private PaintEventHandler paint;
    /// <summary>
    /// Delegates added through AddClickHandler, run by OnClick before the base Click event.
    /// </summary>
    private EventHandler click;
    private Timer timerBlink;
    /// <summary>
    /// Current drawn state: true paints the ActiveColor lamp, false the InactiveColor lamp. Only
    /// Blink changes it.
    /// </summary>
    private bool lit;

    /// <summary>
    /// Constructor
    /// </summary>
    public BlinkIndicator()
    {
        // User painting with double buffering, and all painting inside WM_PAINT, keep the per-tick
        // redraws from flickering. ResizeRedraw repaints on every resize because each shape is
        // sized from Width and Height.
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        // Needed before BackColor can be set to Color.Transparent below; Windows Forms rejects a
        // transparent back color without this style.
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        this.BackColor = Color.Transparent;
        this.Width = 16;
        this.Height = 16;

        // Set Timer
        timerBlink = new Timer();
        timerBlink.Tick += new EventHandler(this.Blink);
        // Same 150 ms floor as the BlinkInterval setter.
        if (intervalBlink >= 150)
        {
            timerBlink.Interval = intervalBlink;
        }
        else
        {
            intervalBlink = 150;
            timerBlink.Interval = 150;
        }
        // DesignMode is not yet known in the constructor; the usage mode is.
        timerBlink.Enabled = LicenseManager.UsageMode != LicenseUsageMode.Designtime;
    }

    /// <summary>
    /// Blink the control
    /// </summary>
    [DefaultValue(true)]
    [Category("Behavior")]
    public bool Blinking
    {
        get
        {
            return this.blinking;
        }
        set
        {
            this.blinking = value;
        }
    }

    /// <summary>
    /// Flicker the control
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(false)]
    public bool Toggled
    {
        get
        {
            return this.toggled;
        }
        set
        {
            this.toggled = value;
        }
    }

    /// <summary>
    /// Get or set active color
    /// </summary>
    [Category("Appearance")]
    public Color ActiveColor
    {
        get
        {
            return this.activeColor;
        }

        set
        {
            this.activeColor = value;
            // Invalidates at once because Blink repaints only when the lit state changes, so
            // without this a new color would wait for the next state change.
            this.Invalidate();
        }
    }

    /// <summary>
    /// Get or set inactive color
    /// </summary>
    [Category("Appearance")]
    public Color InactiveColor
    {
        get
        {
            return this.inactiveColor;
        }
        set
        {
            this.inactiveColor = value;
            this.Invalidate();
        }
    }

    /// <summary>
    /// Get or set interval of blink control
    /// Unit is millisecond
    /// </summary>
    [DefaultValue("250")]
    [Category("Appearance")]
    public int BlinkInterval
    {
        get { return intervalBlink; }
        set
        {
            // The timer is stopped while the interval changes and then enabled again, whatever its
            // earlier state, so the next tick comes one full interval later. Values below 150 are
            // raised to 150; for example, 100 becomes 150.
            timerBlink.Enabled = false;

            if (value >= 150)
            {
                intervalBlink = value;
            }
            else
            {
                intervalBlink = 150;
            }

            timerBlink.Interval = intervalBlink;
            timerBlink.Enabled = true;
        }
    }

    /// <summary>
    /// Blend two colors by weight
    /// </summary>
    /// <param name="colorOne">First color</param>
    /// <param name="colorTwo">Second color</param>
    /// <param name="valueOne">First value</param>
    /// <param name="valueTwo">Second value</param>
    /// <returns>The blended color</returns>
    public static Color BlendColors(Color colorOne, Color colorTwo, int valueOne, int valueTwo)
    {
        // Weighted mean of each channel using integer division, which truncates. The weights must
        // not sum to zero or the division throws. Example: red (255,0,0) with white at weights 1
        // and 2 gives (255+510)/3 = 255 for red and (0+510)/3 = 170 for green and blue, so the
        // result is (255,170,170).
        int red = (valueOne * colorOne.R + valueTwo * colorTwo.R) / (valueOne + valueTwo);
        int green = (valueOne * colorOne.G + valueTwo * colorTwo.G) / (valueOne + valueTwo);
        int blue = (valueOne * colorOne.B + valueTwo * colorTwo.B) / (valueOne + valueTwo);
        // The three-argument FromArgb gives an opaque color, so any alpha in the inputs is
        // dropped.
        return Color.FromArgb(red, green, blue);
    }

    /// <summary>
    /// Blend color
    /// </summary>
    /// <param name="colorOne">First color</param>
    /// <param name="colorTwo">Second color</param>
    /// <returns>The blended color</returns>
    public static Color BlendColors(Color colorOne, Color colorTwo)
    {
        // Equal weights give the plain average; for example, red with black gives (127,0,0).
        return BlendColors(colorOne, colorTwo, 1, 1);
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
    /// delegate. Combining with an empty (null) list yields just the new delegate.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddPaintHandler(PaintEventHandler value)
    {
        this.paint = (PaintEventHandler)Delegate.Combine(this.paint, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemovePaintHandler(PaintEventHandler value)
    {
        // Removing a delegate that was never added leaves the list unchanged. Removing the last
        // one sets it to null, which turns the built-in drawing back on.
        this.paint = (PaintEventHandler)Delegate.Remove(this.paint, value);
    }

    /// <summary>
    /// Paint the user control
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
        // A registered paint handler takes over completely: base.OnPaint and the lamp drawing are
        // both skipped.
        if (this.paint != null)
        {
            this.paint(this, e);
        }
        else
        {
            base.OnPaint(e);

            if (this.Enabled)
            {
                if (lit == true)
                {
                    using (SolidBrush fill = new SolidBrush(this.ActiveColor))
                    using (Pen arc = new Pen(BlendColors(this.ActiveColor, Color.White, 1, 2), 2))
                    using (Pen outline = new Pen(BlendColors(this.ActiveColor, Color.Black), 1))
                    {
                        // The lamp is inset one pixel. On the default 16x16 control it is a 13x13
                        // ellipse at (1,1), and the arc sits inside it at (3,3) with size 9x9.
                        e.Graphics.FillEllipse(fill, 1, 1, this.Width - 3, this.Height - 3);
                        // Highlight mixes one part lamp color with two parts white and sweeps 90
                        // degrees counterclockwise from the top, covering the upper-left quarter.
                        e.Graphics.DrawArc(arc, 3, 3, this.Width - 7, this.Height - 7, -90, -90);
                        e.Graphics.DrawEllipse(outline, 1, 1, this.Width - 3, this.Height - 3);
                    }
                }
                else
                {
                    using (SolidBrush fill = new SolidBrush(this.InactiveColor))
                    using (Pen arc = new Pen(BlendColors(this.InactiveColor, Color.Black, 2, 1), 2))
                    using (Pen outline = new Pen(BlendColors(this.InactiveColor, Color.Black), 1))
                    {
                        e.Graphics.FillEllipse(fill, 1, 1, this.Width - 3, this.Height - 3);
                        // Shade mixes two parts lamp color with one part black and sweeps 90
                        // degrees clockwise from the right, covering the lower-right quarter, so
                        // the unlit lamp reads as darker.
                        e.Graphics.DrawArc(arc, 3, 3, this.Width - 7, this.Height - 7, 0, 90);
                        e.Graphics.DrawEllipse(outline, 1, 1, this.Width - 3, this.Height - 3);
                    }
                }
            }
            else
            {
                // When disabled, only a system-colored outline is drawn, with no fill and no arc.
                e.Graphics.DrawEllipse(SystemPens.ControlDark, 1, 1, this.Width - 3, this.Height - 3);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddClickHandler(EventHandler value)
    {
        // Same instance locking as the paint handler methods.
        this.click = (EventHandler)Delegate.Combine(this.click, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveClickHandler(EventHandler value)
    {
        this.click = (EventHandler)Delegate.Remove(this.click, value);
    }

    /// <summary>
    /// OnClick is executed when user control is clicked
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClick(EventArgs e)
    {
        // Clicks in the designer are ignored entirely, including the base Click event.
        if (DesignMode == true)
        {
            return;
        }

        if (click != null)
        {
            // Custom handlers run first; base.OnClick then raises the normal Click event.
            click(this, e);
        }
        base.OnClick(e);

        // Once Toggled is cleared and Blinking is false, later ticks set the lamp to unlit.
        this.toggled = false;
    }

    /// <summary>
    /// Blink control
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event argument</param>
    private void Blink(object sender, System.EventArgs e)
    {
        bool value;

        // Next state: flip while Blinking or Toggled is set, otherwise unlit.
        if (blinking)
        {
            value = !lit;
        }
        else
        {
            if (this.toggled)
            {
                value = !lit;
            }
            else
            {
                value = false;
            }
        }

        blinking = false;

        // Invalidating only on a change means a steady lamp costs no redraw per tick.
        if (lit != value)
        {
            lit = value;
            this.Invalidate();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The timer belongs to this control and is released only on an explicit dispose, not
            // from the finalizer path.
            timerBlink.Dispose();
        }
        base.Dispose(disposing);
    }
}
