using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Represents a display type for the LoadingCircle.
    /// </summary>
    public enum LoadingCircleDisplayStyles
    {
        Text = 1,
        Symbol = 2,
        /// <summary>
        /// All is the bitwise union of the two flags (value 3), so OnPaint's flag tests match both
        /// parts; Enum.IsDefined accepts only 1, 2 and 3.
        /// </summary>
        All = Text | Symbol,
    };

    /// <summary>
    /// The controls to show the loading symbol.
    /// </summary>
    [ToolboxItem(false)]
    public class LoadingControl : Control
    {
        #region Member and Constants
        /// <summary>
        /// Keys into the inherited Events list, one per event; they are static so every instance
        /// uses the same keys.
        /// </summary>
        private static readonly object EventInnerCircleRadiusChanged = new object();
        private static readonly object EventOuterCircleRadiusChanged = new object();
        private static readonly object EventSpokeThicknessChanged = new object();
        private static readonly object EventSpokeCountChanged = new object();
        private static readonly object EventActiveChanged = new object();
        private static readonly object EventRotationSpeedChanged = new object();
        private static readonly object EventDisplayStyleChanged = new object();

        /// <summary>
        /// Holds the color exposed by the hiding BackColor property; the Control's own BackColor
        /// stays Transparent.
        /// </summary>
        private Color clrBack;
        #endregion

        #region Members for drawing
        private bool active = false;
        private System.Windows.Forms.Timer timer;

        private int rInnerCircle;
        private int rOuterCircle;
        private int spokeThickness;
        private int spokeCount;
        private PointF locCenter;
        private Pen[] symbolPens;
        private Brush textBrush;
        private Brush backgroundBrush;

        private double[] angles;
        private int current;

        private LoadingCircleDisplayStyles displayStyle = LoadingCircleDisplayStyles.All;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance by initializing variables and events.
        /// </summary>
        public LoadingControl()
        {
            // AllPaintingInWmPaint with OptimizedDoubleBuffer draws each frame off-screen, so the
            // spinner redraws every tick without flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // SupportsTransparentBackColor must be set before base.BackColor is given Transparent,
            // or Windows Forms rejects that color.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // This also runs the OnBackColorChanged override; the brush built here is replaced
            // when BackColor is assigned further down.
            base.BackColor = Color.Transparent;

            // A Windows Forms timer raises Tick on the UI thread, so timer_Tick can call
            // Invalidate directly.
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);

            // The fields are set directly, so no change events fire and no pens are built yet; the
            // ForeColor assignment below must come after these so the pens get the right count and
            // thickness.
            spokeThickness = 2;
            spokeCount = 12;
            rOuterCircle = 11;
            rInnerCircle = 5;

            this.Text = "Loading";
            this.BackColor = Color.White;
            // Pens and the text brush are first built here, through OnForeColorChanged, only
            // because Gray differs from the inherited default.
            this.ForeColor = Color.Gray;
            
            CalcSpokeAngles();
            // The center is cached for OnPaint and kept current by OnResize.
            locCenter = ClientRectangle.GetCenterPoint();
        }

        /// <summary>
        /// Releases the resources used by the Control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Timer, brushes and pens are released only on explicit disposal.
            if (disposing)
            {
                timer.Dispose();
                DisposeBackgroundBrush();
                DisposeTextBrush();
                DisposeSymbolPens();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text of the LoadingCircle.
        /// </summary>
        [DefaultValue("Loading")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color for the control.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public virtual new Color BackColor
        {
            get
            {
                return clrBack;
            }
            set
            {
                if (clrBack != value)
                {
                    clrBack = value;
                    // Called by hand because base.BackColor never changes here, so the base class
                    // would not raise it.
                    this.OnBackColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raises the BackColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The brush is rebuilt before base raises BackColorChanged, so handlers that repaint
            // see the new color.
            CreateBackgroundBrush();
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Gets or sets the fore color of the control.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Raises the ForeColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            // Both the text brush and every spoke pen carry the fore color, so both are rebuilt.
            CreateTextBrush();
            CreateSymbolPens();
            base.OnForeColorChanged(e);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles Tick event of he Timer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // With zero spokes the modulo below would divide by zero.
            if (this.spokeCount > 0)
            {
                // current cycles 0 to spokeCount-1; with 12 spokes, 11 becomes 0.
                this.current = ++this.current % this.spokeCount;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // ResizeRedraw repaints after this, so the new center is used on the next paint.
            locCenter = ClientRectangle.GetCenterPoint();
            base.OnResize(e);
        }

        #endregion

        #region Create & Dispose Methods

        /// <summary>
        /// Creates the Pens used to paint the symbol.
        /// </summary>
        private void CreateSymbolPens()
        {
            // Old pens are disposed first; the new array length always equals spokeCount, which
            // OnPaint relies on when indexing by spoke.
            DisposeSymbolPens();
            symbolPens = new Pen[this.spokeCount];
            if (this.spokeCount > 0)
            {
                // Integer division keeps alpha at most step × spokeCount ≤ 255, a valid value for
                // FromArgb. With 12 spokes, step is 21 and the alphas run 21, 42, … 252.
                int step = 255 / this.spokeCount;
                int alpha = 0;
                for (int i = 0; i < this.spokeCount; i++)
                {
                    alpha += step;
                    symbolPens[i] = new Pen(Color.FromArgb(alpha, this.ForeColor), this.SpokeThickness)
                    {
                        StartCap = System.Drawing.Drawing2D.LineCap.Round,
                        EndCap = System.Drawing.Drawing2D.LineCap.Round
                    };
                }
            }
        }

        /// <summary>
        /// Disposes the Pens used to paint the symbol.
        /// </summary>
        private void DisposeSymbolPens()
        {
            // Null until the first build, and again after disposal, so this may be called before
            // any pens exist.
            if (symbolPens != null)
            {
                foreach (Pen p in symbolPens)
                {
                    p.Dispose();
                }
                // Cleared so a second call does not dispose the same pens twice.
                symbolPens = null;
            }
        }

        /// <summary>
        /// Creates the Brush used to paint the text.
        /// </summary>
        private void CreateTextBrush()
        {
            DisposeTextBrush();
            textBrush = new SolidBrush(this.ForeColor);
        }

        /// <summary>
        /// Disposes the Brush used to paint the text.
        /// </summary>
        private void DisposeTextBrush()
        {
            if (textBrush != null)
            {
                textBrush.Dispose();
                textBrush = null;
            }
        }

        /// <summary>
        /// Creates the Brush used to paint the background. The backcolor includes a transparency to create gray out effect.
        /// </summary>
        private void CreateBackgroundBrush()
        {
            DisposeBackgroundBrush();
            // Alpha 127 makes the fill about half transparent; White becomes (127, 255, 255, 255),
            // lightening whatever lies behind.
            backgroundBrush = new SolidBrush(Color.FromArgb(127, this.BackColor));
        }

        /// <summary>
        /// Disposes the Brush used to paint the background.
        /// </summary>
        private void DisposeBackgroundBrush()
        {
            if (backgroundBrush != null)
            {
                backgroundBrush.Dispose();
                backgroundBrush = null;
            }
        }

        /// <summary>
        /// Calculates the angles on which the spoke will be drawn.
        /// </summary>
        private void CalcSpokeAngles()
        {
            // An empty array when spokeCount is 0; OnPaint then draws no spokes.
            angles = new double[this.spokeCount];
            if (this.spokeCount > 0)
            {
                // With 12 spokes, step is 30, giving angles 0, 30, … 330.
                double step = 360.0 / this.spokeCount;
                double angle =0.0;
                for (int i = 0; i < this.spokeCount; i++)
                {
                    angles[i] = angle;
                    angle += step;
                }
            }
        }

        #endregion

        #region Paint

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn while the control has zero width or height.
            if (Width > 0 && Height > 0)
            {
                Graphics g = e.Graphics;
                // The previous smoothing mode is restored at the end, so the antialiasing set here
                // does not carry over on the shared Graphics.
                System.Drawing.Drawing2D.SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Gray out the background
                g.FillRectangle(backgroundBrush, ClientRectangle);

                // Draw the text
                if ((displayStyle & LoadingCircleDisplayStyles.Text) == LoadingCircleDisplayStyles.Text)
                {
                    float strLength = g.MeasureString(this.Text, this.Font).Width;
                    PointF locText = locCenter;
                    // Shifting left by half the measured width centers the text on the symbol's
                    // center.
                    locText.X -= strLength / 2.0f;
                    // Places the text below the wheel; with the defaults, 2 + 11 + 5 puts it 18
                    // pixels below center.
                    locText.Y += this.SpokeThickness + this.rOuterCircle + 5;

                    g.DrawString(this.Text, this.Font, textBrush, locText);
                }

                // Draw the symbol
                if ((displayStyle & LoadingCircleDisplayStyles.Symbol) == LoadingCircleDisplayStyles.Symbol
                    && this.spokeCount > 0)
                {
                    // Drawing starts at spoke current with the faintest pen, so the most opaque
                    // pen lands on the spoke just before it. With 12 spokes and current = 3, spoke
                    // 2 is drawn at alpha 252, and the bright spoke advances one step per tick.
                    int curr = current;
                    for (int i = 0; i < this.spokeCount; i++)
                    {
                        // Wraps past the last spoke back to 0.
                        curr = curr % this.spokeCount;
                        PointF p1 = this.locCenter.GetCirclePoint(this.rInnerCircle, angles[curr]);
                        PointF p2 = this.locCenter.GetCirclePoint(this.rOuterCircle, angles[curr]);
                        // The pen is chosen by draw order i, not by spoke, which is what moves the
                        // fade around the wheel.
                        g.DrawLine(symbolPens[i], p1, p2);
                        ++curr;
                    }
                }
                g.SmoothingMode = old;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets the appearance of the symbol.
        /// </summary>
        /// <param name="innerCircleRadius">The radius of the inner circle (in pixels), on which the spokes ends are connected. This creates the wheel effect.</param>
        /// <param name="outerCircleRadius">The radius of the outer circle (in pixels), on which the spokes are projected.</param>
        /// <param name="spokeCount">The number of spokes.</param>
        /// <param name="spokeThickness">The line thickness (in pixels) of the spokes.</param>
        private void SetSymbolAppearance(int innerCircleRadius, int outerCircleRadius, int spokeCount, int spokeThickness)
        {
            // Fields are set without clamping, invalidation or change events; angles and pens are
            // rebuilt because both depend on count and thickness.
            this.rInnerCircle = innerCircleRadius;
            this.rOuterCircle = outerCircleRadius;
            this.spokeCount = spokeCount;
            this.spokeThickness = spokeThickness;
            this.CalcSpokeAngles();
            this.CreateSymbolPens();
        }
        #endregion

        #region Size-accociated Properties

        /// <summary>
        /// Gets or sets radius (in pixels) of the imaginary inner circle on which the spokes are connected. 
        /// This is the inner point of the wheel (symbol).
        /// </summary>
        [DefaultValue(5)]
        public int InnerCircleRadius
        {
            get
            {
                return rInnerCircle;
            }
            set
            {
                // Negative radii are clamped to 0.
                int newValue = Math.Max(value, 0);
                if (rInnerCircle != newValue)
                {
                    rInnerCircle = newValue;
                    this.Invalidate();
                    OnInnerCircleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when InnerCircleRadius has changed.
        /// </summary>
        public event EventHandler InnerCircleRadiusChanged
        {
            add { Events.AddHandler(EventInnerCircleRadiusChanged, value); }
            remove { Events.RemoveHandler(EventInnerCircleRadiusChanged, value); }
        }

        /// <summary>
        /// Raises the InnerCircleRadiusChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnInnerCircleChanged(EventArgs e)
        {
            EventHandler eh = Events[EventInnerCircleRadiusChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Gets or sets the radius (in pixels) of the imaginary outer circle on which the spokes are projected.
        /// This is the outter point of the wheel (symbol).
        /// </summary>
        [DefaultValue(11)]
        public int OuterCircleRadius
        {
            get
            {
                return rOuterCircle;
            }
            set
            {
                // Stored as given, without clamping; the text offset in OnPaint moves with it.
                if (rOuterCircle != value)
                {
                    rOuterCircle = value;
                    this.Invalidate();
                    OnOuterCircleRadiusChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when OuterCircleRadius has changed.
        /// </summary>
        public event EventHandler OuterCircleRadiusChanged
        {
            add { Events.AddHandler(EventOuterCircleRadiusChanged, value); }
            remove { Events.RemoveHandler(EventOuterCircleRadiusChanged, value); }
        }

        /// <summary>
        /// Raises the OuterCircleRadiusChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnOuterCircleRadiusChanged(EventArgs e)
        {
            EventHandler eh = Events[EventOuterCircleRadiusChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Gets or sets the line thickness (in pixels) of the spokes.
        /// </summary>
        [DefaultValue(2)]
        public int SpokeThickness
        {
            get
            {
                return spokeThickness;
            }
            set
            {
                // Clamped to at least 1 pixel.
                int newValue = Math.Max(value, 1);
                if (spokeThickness != newValue)
                {
                    spokeThickness = newValue;
                    // Each pen carries the thickness, so all are rebuilt.
                    CreateSymbolPens();
                    this.Invalidate();
                    OnSpokeThicknessChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when SpokeThickness has changed.
        /// </summary>
        public event EventHandler SpokeThicknessChanged
        {
            add { Events.AddHandler(EventSpokeThicknessChanged, value); }
            remove { Events.RemoveHandler(EventSpokeThicknessChanged, value); }
        }

        /// <summary>
        /// Raises the SpokeThicknessChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnSpokeThicknessChanged(EventArgs e)
        {
            EventHandler eh = Events[EventSpokeThicknessChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Gets or sets the number of the spokes.
        /// </summary>
        [DefaultValue(12)]
        public int SpokeCount
        {
            get
            {
                return spokeCount;
            }
            set
            {
                // Clamped to at least 0; zero spokes draws text only and stops the tick counter.
                int newValue = Math.Max(value, 0);
                if (spokeCount != newValue)
                {
                    spokeCount = newValue;
                    // Angles and pens are rebuilt together so both arrays keep length spokeCount,
                    // as OnPaint indexes both.
                    this.CalcSpokeAngles();
                    this.CreateSymbolPens();
                    this.Invalidate();
                    OnSpokeCountChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Occurs when SpokeCount has changed.
        /// </summary>
        public event EventHandler SpokeCountChanged
        {
            add { Events.AddHandler(EventSpokeCountChanged, value); }
            remove { Events.RemoveHandler(EventSpokeCountChanged, value); }
        }

        /// <summary>
        /// Raises the SpokeCountChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnSpokeCountChanged(EventArgs e)
        {
            EventHandler eh = Events[EventSpokeCountChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        #endregion

        #region Rotation-accociated Properties

        /// <summary>
        /// Gets or sets a boolean value indicating whether the wheel is rotating
        /// </summary>
        [DefaultValue(false)]
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                if (active != value)
                {
                    active = value;
                    // Every start and every stop resets the rotation to spoke 0.
                    current = 0;
                    // The timer runs only while Active; an inactive control still paints the
                    // symbol, without moving.
                    timer.Enabled = active;
                    CreateSymbolPens();
                    this.Invalidate();
                    OnActiveChanged(EventArgs.Empty);

                }
            }
        }

        /// <summary>
        /// Occurs when Active has changed.
        /// </summary>
        public event EventHandler ActiveChanged
        {
            add { Events.AddHandler(EventActiveChanged, value); }
            remove { Events.RemoveHandler(EventActiveChanged, value); }
        }

        /// <summary>
        /// Raises the ActiveChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnActiveChanged(EventArgs e)
        {
            EventHandler eh = Events[EventActiveChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Gets or sets a time (in milliseconds) between the updates of the rotation.
        /// </summary>
        [DefaultValue(100)]
        public int RotationSpeed
        {
            get
            {
                return timer.Interval;
            }
            set
            {
                // Zero or negative intervals are rejected; a new interval takes effect from the
                // timer's next tick, with no repaint.
                if (value > 0)
                {
                    if (timer.Interval != value)
                    {
                        timer.Interval = value;
                        OnRotationSpeedChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    throw new ArgumentException("The rotation speed should be more than 0.", "RotationSpeed");
                }
            }
        }

        /// <summary>
        /// Occurs when RotationSpeed has changed.
        /// </summary>
        public event EventHandler RotationSpeedChanged
        {
            add { Events.AddHandler(EventRotationSpeedChanged, value); }
            remove { Events.RemoveHandler(EventRotationSpeedChanged, value); }
        }

        /// <summary>
        /// Raises the RotationSpeedChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnRotationSpeedChanged(EventArgs e)
        {
            EventHandler eh = Events[EventRotationSpeedChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        #endregion

        #region Display Properties

        /// <summary>
        /// Gets or sets the display style of the control.
        /// </summary>
        [DefaultValue(typeof(LoadingCircleDisplayStyles), "All")]
        public LoadingCircleDisplayStyles DisplayStyle
        {
            get
            {
                return displayStyle;
            }
            set
            {
                // Only 1, 2 and 3 pass; 0 or any other combination throws.
                if (Enum.IsDefined(typeof(LoadingCircleDisplayStyles), value))
                {
                    // No equality check, so assigning the same style still repaints and raises
                    // DisplayStyleChanged.
                    displayStyle = value;
                    this.Invalidate();
                    OnDisplayStyleChanged(EventArgs.Empty);
                }
                else
                {
                    throw new InvalidEnumArgumentException("DisplayStyle", (int)value, typeof(LoadingCircleDisplayStyles));
                }
            }
        }

        /// <summary>
        /// Occurs when DisplayStyle has changed.
        /// </summary>
        public event EventHandler DisplayStyleChanged
        {
            add { Events.AddHandler(EventDisplayStyleChanged, value); }
            remove { Events.RemoveHandler(EventDisplayStyleChanged, value); }
        }

        /// <summary>
        /// Raises the DisplayStyleChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnDisplayStyleChanged(EventArgs e)
        {
            EventHandler eh = Events[EventDisplayStyleChanged] as EventHandler;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        #endregion
    }
}
