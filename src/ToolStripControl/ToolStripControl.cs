/*
 * Supplies the parts for dark, custom-drawn tool strips: a color-table base with system colors
 * turned off, marker item types for title-bar buttons and text, a renderer that paints those
 * markers, check marks and the status-strip sizing grip, and ToolStripControlHost wrappers that
 * put hosted button, color-picker and spinner controls on a strip. The renderer takes most of its
 * colors from the ProfessionalColorTable it was built with, so pairing it with
 * WindowsDarkColorTable gives the dark look. The marker classes add no behavior; they only steer
 * the renderer onto a different drawing path. The wrappers forward properties to their hosted
 * control and relay its change events as standard EventHandler events. TZFontIcons and
 * TZDarkModeColor hold shared glyph codes and palette values.
 */
using ControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ToolStripControl
{
    /// <summary>
    /// Turning UseSystemColors off in the constructor means every subclass, such as
    /// WindowsDarkColorTable, reports false. That steers RendererBase.OnRenderItemCheck and the
    /// fill helpers onto their color-table paths instead of their system-color paths.
    /// </summary>
    public class ColorTableBase : ProfessionalColorTable
    {
        public ColorTableBase() : base()
        {
            this.UseSystemColors = false;
        }
    }

    /// <summary>
    /// These three empty subclasses only mark items. RendererBase.OnRenderButtonBackground checks
    /// for them and paints a flat hover fill instead of the professional button background. The
    /// attribute lets the designer add them to a ToolStrip or a StatusStrip.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class TZTitleBarMinButton : System.Windows.Forms.ToolStripButton { }

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class TZTitleBarMaxButton : System.Windows.Forms.ToolStripButton { }

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class TZTitleBarCloseButton : System.Windows.Forms.ToolStripButton { }

    /// <summary>
    /// Marker label. RendererBase.OnRenderItemText draws its text itself, left-aligned and cut with
    /// an ellipsis, instead of passing it to the base renderer.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    internal class TZTitleBarText : ToolStripLabel { }

    /// <summary>
    /// Shared sizing constants; the private constructor keeps the class from being instantiated.
    /// LOGICAL_DPI is the 96 DPI baseline that OnRenderItemCheck compares the window DPI against.
    /// </summary>
    public class TZConstraints
    {
        private TZConstraints() { }
        public const Int32 LOGICAL_DPI = 96;
        internal static readonly int TitleBarHeight = 30;
        /// <summary>
        /// Buttons are one pixel shorter than the bar, so with TitleBarHeight 30 this is 45 by 29.
        /// Static initializers run in textual order, so this field must stay below TitleBarHeight;
        /// above it, it would read 0 and get a height of -1.
        /// </summary>
        internal static readonly Size TitleBarButtonSize = new Size(45, TitleBarHeight - 1);
    }

    /// <summary>
    /// Professional renderer that applies ForeColor to strips and item text. It adds custom
    /// painting for the title-bar marker buttons, check marks and the status-strip sizing grip,
    /// using the table passed to the constructor and exposed through ColorTable.
    /// </summary>
    public class RendererBase : ToolStripProfessionalRenderer
    {
        protected Color CloseButtonHoverColor { get; set; }

        /// <summary>
        /// The strip's own ForeColor is set from this value only when the renderer is attached, in
        /// Initialize. Item text picks up a new value on the next paint, because OnRenderItemText
        /// reads it each time.
        /// </summary>
        public Color ForeColor { get; set; }

        /// <summary>
        /// Passes a null table up the chain and takes SystemColors.ControlText as the foreground
        /// color.
        /// </summary>
        public RendererBase() : this(null)
        {
        }

        public RendererBase(ProfessionalColorTable colorTable) : this(SystemColors.ControlText, colorTable)
        {
        }

        public RendererBase(Color foreColor, ProfessionalColorTable colorTable) : base(colorTable)
        {
            this.ForeColor = foreColor;
        }

        /// <summary>
        /// Runs when the renderer is attached to a strip. Copying ForeColor onto the strip here is
        /// what makes the enabled check-mark glyph in OnRenderItemCheck, which reads the strip's
        /// ForeColor, follow this renderer.
        /// </summary>
        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            toolStrip.ForeColor = this.ForeColor;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBorder(e);
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            var rectangle = e.ToolStrip.ClientRectangle;
            if (!(toolStrip is StatusStrip))
            {
            }
        }

        /// <summary>
        /// Draws the grip as six 2-by-2 dots anchored to the bottom-right corner; strips that are
        /// not a StatusStrip get nothing drawn. Each template entry is scaled from 96-DPI logical
        /// units with LogicalToDeviceUnits, and its X and Y are then read as distances back from
        /// the right and bottom edges. Example at 200% scaling on a 200-by-22 strip: (11, 5, 2, 2)
        /// becomes (22, 10, 4, 4) and is placed at X 178, Y 12.
        /// </summary>
        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            Graphics graphics = e.Graphics;
            StatusStrip statusStrip = e.ToolStrip as StatusStrip;
            if (statusStrip == null)
            {
                return;
            }
            Rectangle[] array = new Rectangle[sizeGripRectangles.Length];
            for (int i = 0; i < sizeGripRectangles.Length; i++)
            {
                // Rectangle is a struct, so changing rect leaves the static template untouched for
                // the next paint.
                Rectangle rect = sizeGripRectangles[i];
                rect.X = e.ToolStrip.LogicalToDeviceUnits(rect.X);
                rect.Y = e.ToolStrip.LogicalToDeviceUnits(rect.Y);
                rect.Width = e.ToolStrip.LogicalToDeviceUnits(rect.Width);
                rect.Height = e.ToolStrip.LogicalToDeviceUnits(rect.Height);
                rect.X = e.ToolStrip.Width - rect.X;
                rect.Y = e.ToolStrip.Height - rect.Y;
                array[i] = rect;
            }
            using (SolidBrush brush = new SolidBrush(SystemColors.ControlDark))
            {
                graphics.FillRectangles(brush, array);
            }
        }

        /// <summary>
        /// Items other than the three title-bar marker types keep the professional background. For
        /// a marker that is not selected nothing is painted, so the strip background shows through.
        /// A selected close button gets a solid red fill and returns before any border is drawn.
        /// The other two markers get a vertical selected-gradient fill plus a one-pixel
        /// ButtonSelectedBorder outline.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (!(e.Item is TZTitleBarMinButton) && !(e.Item is TZTitleBarMaxButton) && !(e.Item is TZTitleBarCloseButton))
            {
                base.OnRenderButtonBackground(e);
            }
            else
            {
                // rc stops one pixel short of the right edge and is used for the fills. rect
                // covers the full item size and is used for the outline, which is drawn at Width-1
                // and Height-1 so it stays inside the item.
                Rectangle rc = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height);
                // This cast succeeds for all three marker types because each derives from the
                // WinForms ToolStripButton. The full name is needed because, inside this
                // namespace, ToolStripButton means the host wrapper declared below.
                System.Windows.Forms.ToolStripButton tsItem = e.Item as System.Windows.Forms.ToolStripButton;
                Rectangle rect = new Rectangle(Point.Empty, tsItem.Size);
                if (e.Item is TZTitleBarCloseButton && e.Item.Selected)
                {
                    e.Graphics.FillRectangle(Brushes.Red, rc);
                    return;
                }

                if (e.Item.Selected)
                {
                    using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rc,
                                                                ColorTable.ButtonSelectedGradientBegin,
                                                                ColorTable.ButtonSelectedGradientEnd,
                                                                LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(linearGradientBrush, rc);
                    }
                    using (Pen penButtonSelectedBorder = new Pen(ColorTable.ButtonSelectedBorder))
                    {
                        e.Graphics.DrawRectangle(penButtonSelectedBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the base check rendering with a highlight box around the item's image area,
        /// then draws a check glyph from the icon font centered in the same box. The box is filled
        /// from the color table when UseSystemColors is false. Otherwise it goes through the fill
        /// helpers and the system highlight pen. e.ImageRectangle supplies the position and size
        /// the box and the glyph are derived from.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            // The DPI sets both the box shape and the glyph's point size. Reading
            // e.ToolStrip.Handle creates the strip's window handle if it does not exist yet.
            var dpiX = Win32API.GetDpiForWindow(e.ToolStrip.Handle);
            //adjusts the highlight based on the location in e.ImageRec
            //large highlight
            var isHiDPIX = (dpiX != TZConstraints.LOGICAL_DPI);
            // At 96 DPI the box spans the item height, less one pixel at the top and bottom. At
            // any other DPI it hugs the image and is centered vertically, and in both cases it is
            // two pixels wider than the image on each side. Example: an image at Left 4, 16 wide,
            // in a 22-high item at 96 DPI gives (2, 1, 20, 20). A 32-by-32 image at Left 4 in a
            // 44-high item at another DPI gives (2, 5, 36, 34).
            var rect = !isHiDPIX ? new Rectangle(e.ImageRectangle.Left - 2, 1, e.ImageRectangle.Width + 4, e.Item.Height - 2) :
                                                  new Rectangle(e.ImageRectangle.Left - 2,
                                                  (e.Item.Height - e.ImageRectangle.Height) / 2 - 1,
                                                  e.ImageRectangle.Width + 4,
                                                  e.ImageRectangle.Height + 2);
            // ColorTableBase subclasses always take this branch, because their constructor turns
            // UseSystemColors off.
            if (!(this.ColorTable.UseSystemColors))
            {
                var g = e.Graphics;
                Color backColor;
                if(!e.Item.Selected) //背景顏色
                {
                    backColor = this.ColorTable.CheckBackground;
                }
                else
                {
                    backColor = this.ColorTable.CheckSelectedBackground;
                }

                // Checked after Selected so that a pressed item takes the pressed color even while
                // it is also selected.
                if(e.Item.Pressed)
                {
                    backColor = this.ColorTable.CheckPressedBackground;
                }
                // The try/finally disposal works like a using block: the brush and the pen are
                // released as soon as the fill and the outline are done.
                var br = new SolidBrush(backColor);
                try
                {
                    g.FillRectangle(br, rect);
                }
                finally
                {
                    br?.Dispose();
                }

                var p = new Pen(this.ColorTable.ButtonSelectedBorder);
                try
                {
                    g.DrawRectangle(p, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
                finally
                {
                    p?.Dispose();
                }
            }
            else
            {
                if (e.Item.Pressed)
                {
                    this.RenderPressedButtonFill(e.Graphics, rect);
                }
                else
                {
                    this.RenderSelectedButtonFill(e.Graphics, rect);
                }
                // SystemPens.Highlight is a shared system pen, so it is used directly and not
                // disposed.
                e.Graphics.DrawRectangle(SystemPens.Highlight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            //這個地方就是處理Icon
            var Img = e.Image;
            // The glyph is drawn only when the item has an image; the image itself is not painted
            // here and only gates the glyph.
            if (rect != Rectangle.Empty && Img != null)
            {
                // Converts the image width from pixels at the window DPI into points. A 16-pixel
                // image at 96 DPI gives 16 × 72 / 96 = 12 points, and a 24-pixel image at 144 DPI
                // also gives 12, so the glyph keeps its physical size.
                var fontSize = (Int32)Math.Round((e.ImageRectangle.Width * 72d) / dpiX);
                var tFont = new Font("Segoe MDL2 Assets", fontSize, FontStyle.Regular);
                // Enabled items use the strip's ForeColor, which Initialize sets; disabled items
                // use a fixed gray.
                var textColor = e.Item.Enabled ? e.ToolStrip.ForeColor : Color.FromArgb(109, 109, 109);
                try
                {
                    // The code point drawn is the same as TZFontIcons.CheckMark. The Font is
                    // created anew for each draw and disposed right after it.
                    TextRenderer.DrawText(e.Graphics, "\uE73E", tFont, rect, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                finally
                {
                    tFont?.Dispose();
                }
            }
        }

        /// <summary>
        /// Every item's text color is forced to ForeColor before any drawing. Both the title-bar
        /// path and the base renderer therefore use it, and any per-item text color is overridden.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = this.ForeColor;

            if (e.ToolStrip is StatusStrip && e.Item is ToolStripDropDownButton)
            {
                e.ToolStrip.PointToClient(Cursor.Position);
                var item = e.Item;
            }

            //TitleBarText
            if (e.Item is TZTitleBarText)
            {
                // Title text is drawn at the item's own origin in the strip's font, vertically
                // centered and cut with an ellipsis when it is wider than the item.
                var stringFormat = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(e.Graphics, e.Item.Text, e.ToolStrip.Font, new Rectangle(0, 0, e.Item.Size.Width, e.Item.Size.Height), e.TextColor, stringFormat);
            }
            else
            {
                base.OnRenderItemText(e);
            }
        }


    #region Private Function

    /// <summary>
    /// With UseSystemColors false this uses the pressed gradient pair; otherwise it uses a solid
    /// ButtonPressedHighlight. OnRenderItemCheck calls it only on its system-colors path, so that
    /// caller always gets the solid fill.
    /// </summary>
    private void RenderPressedButtonFill(Graphics g, Rectangle bounds)
        {
            // The LinearGradientBrush constructor rejects a rectangle with zero width or height,
            // so this early return also keeps the gradient branch from throwing.
            if (bounds.Width == 0 || bounds.Height == 0)
            { //Sometimes the bounds can be 0 (Extremely Large Icons and small lists) so we skip drawing this
                return;
            }

            if (!ColorTable.UseSystemColors)
            {
                using (LinearGradientBrush br = new LinearGradientBrush(bounds,
                                                                        ColorTable.ButtonPressedGradientBegin,
                                                                        ColorTable.ButtonPressedGradientEnd,
                                                                        LinearGradientMode.Vertical))
                {
                    g.FillRectangle(br, bounds);
                }
            }
            else
            {
                using (SolidBrush br = new SolidBrush(ColorTable.ButtonPressedHighlight))
                {
                    g.FillRectangle(br, bounds);
                }
            }
        }

        /// <summary>
        /// Same shape as RenderPressedButtonFill, but it uses the selected gradient pair or
        /// ButtonSelectedHighlight. OnRenderItemCheck uses it for any check box that is not
        /// pressed, whether the item is selected or not.
        /// </summary>
        private void RenderSelectedButtonFill(Graphics g, Rectangle bounds)
        {
            if (bounds.Width == 0 || bounds.Height == 0)
            { //Sometimes the bounds can be 0 (Extremely Large Icons and small lists) so we skip drawing this
                return;
            }
            if (!ColorTable.UseSystemColors)
            {
                using (var br = new LinearGradientBrush(bounds, ColorTable.ButtonSelectedGradientBegin,
                                                                ColorTable.ButtonSelectedGradientEnd,
                                                                LinearGradientMode.Vertical))
                {
                    g.FillRectangle(br, bounds);
                }
            }
            else
            {
                using (SolidBrush br = new SolidBrush(ColorTable.ButtonSelectedHighlight))
                {
                    g.FillRectangle(br, bounds);
                }
            }
        }

    #endregion

        /// <summary>
        /// Logical 96-DPI dot positions, each measured back from the strip's bottom-right corner.
        /// Together they form a triangle: one dot at 11 pixels in from the right, two at 8 and
        /// three at 5.
        /// </summary>
        private static Rectangle[] sizeGripRectangles = new Rectangle[]
        {
            new Rectangle(11, 5, 2, 2),
            new Rectangle(8, 8, 2, 2),
            new Rectangle(8, 5, 2, 2),
            new Rectangle(5, 11, 2, 2),
            new Rectangle(5, 8, 2, 2),
            new Rectangle(5, 5, 2, 2),
        };
    }

        /// <summary>
        /// ToolStripButton for icon
        /// </summary>
        public sealed class ToolStripButton : ToolStripControlHost
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ToolStripButton"/> class.
            /// Creates a new default instance of the <see cref="ToolStripButton"/>.
            /// </summary>
            public ToolStripButton()
                : base(new WPFButtonHost())
            {
                // Both constructors hand the base a new WPFButtonHost and run the same setup on
                // it, so named and unnamed instances behave alike.
                this.FormsButton.O.NoBorder();
            }

            /// <summary>
            /// Creates a new <see cref="ToolStripButton"/> with the specified name.
            /// </summary>
            public ToolStripButton(string name)
                : base(new WPFButtonHost(), name)
            {
                this.FormsButton.O.NoBorder();
            }

            /// <summary>
            /// Gets the underlying <see cref="ControlLibrary.WPFButtonHost"/> hosted in the <see cref="ToolStripButton"/>.
            /// </summary>
            public WPFButtonHost FormsButton
            {
                // The "as" cast gives null only if Control were not a WPFButtonHost. Both
                // constructors pass one, so the members below dereference it without a check.
                get { return this.Control as WPFButtonHost; }
            }

            /// <summary>
            /// Gets or sets the <see cref="Control.Text"/> of the hosted button.
            /// </summary>
            public override string Text
            {
                // Text lives only on the hosted control. Setting it changes what the hosted button
                // shows, and the item stores no text of its own.
                get { return this.FormsButton.Text; }
                set { this.FormsButton.Text = value; }
            }

            /// <summary>
            /// 是否使用暗色模式。
            /// </summary>
            public bool Dark
            {
                get { return FormsButton.Dark; }
                set { FormsButton.Dark = value; }
            }

            /// <summary>
            /// Declared without override, so it hides ToolStripItem.ToolTipText and reads and
            /// writes the hosted control's Tips. Code that holds the item as a ToolStripItem still
            /// reaches the base property.
            /// </summary>
            public string ToolTipText
            {
                get { return FormsButton.Tips; }
                set { FormsButton.Tips = value; }
            }
        }


        /// <summary>
        /// ToolStripColorComboBox
        /// </summary>
        public sealed class ToolStripColorComboBox : ToolStripControlHost
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ToolStripColorComboBox"/> class.
            /// Creates a new default instance of the <see cref="ToolStripColorComboBox"/> control.
            /// </summary>
            public ToolStripColorComboBox()
                : base(new WPFColorCmbHost())
            {
                // Both constructors call RemoveTransparent through the hosted control's O member,
                // so it runs before any caller can read Value.
                this.ColorComboBox.O.RemoveTransparent();
            }

            /// <summary>
            /// Creates a new <see cref="ToolStripColorComboBox"/> with the specified name.
            /// </summary>
            public ToolStripColorComboBox(string name)
                : base(new WPFColorCmbHost(),name)
            {
                this.ColorComboBox.O.RemoveTransparent();
            }

            /// <summary>
            /// Gets the underlying <see cref="ControlLibrary.WPFColorCmbHost"/> hosted in the <see cref="ToolStripColorComboBox"/>.
            /// </summary>
            public WPFColorCmbHost ColorComboBox
            {
                get { return this.Control as WPFColorCmbHost; }
            }


            /// <summary>
            /// Gets or sets the selected color in the ColorComboBox.
            /// </summary>
            public Color Value
            {
                // Forwarded to the hosted WPFColorCmbHost; the item keeps no copy, so the hosted
                // control is the only place the color is held.
                get { return ColorComboBox.Value; }
                set { ColorComboBox.Value = value; }
            }

            /// <summary>
            /// 是否使用暗色模式。
            /// </summary>
            public bool Dark
            {
                get { return ColorComboBox.Dark; }
                set { ColorComboBox.Dark = value; }
            }

            /// <summary>
            /// Hides the base ToolTipText the same way as in ToolStripButton, forwarding to the
            /// hosted control's Tips.
            /// </summary>
            public string ToolTipText
            {
                get { return ColorComboBox.Tips; }
                set { ColorComboBox.Tips = value; }
            }

            /// <summary>
            ///  Occurs when the value of the ColorComboBox changes.
            /// </summary>
            [Category("動作")]
            public event EventHandler SelectedIndexChanged;

            /// <summary>
            /// Relays the hosted control's SelectionChanged with this item as the sender. The WPF
            /// SelectionChangedEventArgs is passed through as EventArgs, so handlers can cast it
            /// back to read the added and removed items.
            /// </summary>
            private void ColorComboBox_OnSelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                SelectedIndexChanged?.Invoke(this, e);
            }

            /// <summary>
            /// Subscribes events from the hosted <see cref="ColorComboBox"/> control.
            /// </summary>
            /// <param name="control">The <see cref="ColorComboBox"/> to subscribe events from.</param>
            protected override void OnSubscribeControlEvents(Control control)
            {
                // Call the base so the base events are connected.
                base.OnSubscribeControlEvents(control);

                // Cast the control to a ColorComboBox control.
                WPFColorCmbHost Cmb = (WPFColorCmbHost)control;

                // Add the event.
                Cmb.O.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ColorComboBox_OnSelectedIndexChanged);
            }

            /// <summary>
            /// Unsubscribes events from the hosted <see cref="ColorComboBox"/> control.
            /// </summary>
            /// <param name="control">The <see cref="ColorComboBox"/> to unsubscribe events from.</param>
            protected override void OnUnsubscribeControlEvents(Control control)
            {
                // Call the base method so the basic events are unsubscribed.
                base.OnUnsubscribeControlEvents(control);

                // Cast the control to a Cmb control.
                WPFColorCmbHost Cmb = (WPFColorCmbHost)control;

                // Remove the event.
                Cmb.O.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.ColorComboBox_OnSelectedIndexChanged);
            }
        }


        /// <summary>
        /// ToolStripNumericUpDown
        /// </summary>
        [ToolboxBitmap(typeof(WPFSpinnerHost), "SpinnerControl")]
        public sealed class ToolStripSpinnerControl : ToolStripControlHost
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ToolStripSpinnerControl"/> class.
            /// </summary>
            public ToolStripSpinnerControl()
                : base(new WPFSpinnerHost { MaxValue= 128, MinValue = 2 })
            {
            }

            /// <summary>
            /// Creates a new <see cref="ToolStripSpinnerControl"/> with the specified name.
            /// </summary>
            /// <param name="name">The name of the control.</param>
            public ToolStripSpinnerControl(string name)
                : base(new WPFSpinnerHost { MaxValue = 128, MinValue = 2 }, name)
            {
            }

            /// <summary>
            /// Gets the underlying <see cref="ControlLibrary.WPFSpinnerHost"/> hosted in the <see cref="ToolStripSpinnerControl"/>.
            /// </summary>
            public WPFSpinnerHost SpinnerControl
            {
                // The cast succeeds because both constructors pass a WPFSpinnerHost, created with
                // MinValue 2 and MaxValue 128.
                get { return this.Control as WPFSpinnerHost; }
            }

            /// <summary>
            /// Gets or sets the value assigned to the numeric up-down control.
            /// </summary>
            public int Value
            {
                get { return SpinnerControl.Value; }
                set { SpinnerControl.Value = value; }
            }

            /// <summary>
            /// Gets or sets the maximum value for the numeric up-down control.
            /// </summary>
            public int MaxValue
            {
                // decimal.ToInt32 truncates toward zero, so a fractional limit reads back without
                // its fraction. It throws OverflowException for a limit outside the int range.
                get { return decimal.ToInt32(SpinnerControl.MaxValue); }
                // Converting an int to decimal is exact, so an int limit that is written and then
                // read back comes out unchanged.
                set { SpinnerControl.MaxValue = Convert.ToDecimal(value); }
            }

            /// <summary>
            /// Gets or sets the minimum value for the numeric up-down control.
            /// </summary>
            public int MinValue
            {
                get { return decimal.ToInt32(SpinnerControl.MinValue); }
                set { SpinnerControl.MinValue = Convert.ToDecimal(value); }
            }

            /// <summary>
            /// Gets and sets the font size.
            /// </summary>
            public double FontSize
            {
                // Forwarded through the hosted control's O member as a double; the item's own Font
                // property is not involved.
                get { return SpinnerControl.O.FontSize; }
                set { SpinnerControl.O.FontSize = value; }
            }

            /// <summary>
            /// 是否使用暗色模式。
            /// </summary>
            public bool Dark
            {
                get { return SpinnerControl.Dark; }
                set { SpinnerControl.Dark = value; }
            }

            /// <summary>
            /// Hides the base ToolTipText the same way as the other wrappers, forwarding to the
            /// hosted spinner's Tips.
            /// </summary>
            public string ToolTipText
            {
                get { return SpinnerControl.Tips; }
                set { SpinnerControl.Tips = value; }
            }

            /// <summary>
            /// Occurs when the <see cref="Value"/> of the numeric up-down control is changed.
            /// </summary>
            public event EventHandler ValueChanged;

            private void NumericUpDown_OnValueChanged(object sender, MyValuechangedEventArgs e)
            {
                // Relays the hosted spinner's change notification with this item as the sender,
                // passing the library's event args through unchanged.
                ValueChanged?.Invoke(this, e);
            }

            /// <summary>
            /// Subscribe control specific events.
            /// </summary>
            /// <param name="control">Host control</param>
            protected override void OnSubscribeControlEvents(Control control)
            {
                // Call the base so the base events are connected.
                base.OnSubscribeControlEvents(control);

                // Cast the control to a NumericUpDown control.
                WPFSpinnerHost nud = (WPFSpinnerHost)control;

                // Add the event.
                nud.O.MyValueChanged += new ControlLibrary.SpinnerControl.MyValueChangedEventHndler(this.NumericUpDown_OnValueChanged);
            }

            /// <summary>
            /// Unsubscribe control specific events.
            /// </summary>
            /// <param name="control">Host control</param>
            protected override void OnUnsubscribeControlEvents(Control control)
            {
                // Call the base method so the basic events are unsubscribed.
                base.OnUnsubscribeControlEvents(control);

                // Cast the control to a NumericUpDown control.
                WPFSpinnerHost nud = (WPFSpinnerHost)control;

                // Remove the event.
                nud.O.MyValueChanged -= new ControlLibrary.SpinnerControl.MyValueChangedEventHndler(this.NumericUpDown_OnValueChanged);
            }
        }

    /// <summary>
    /// Single-character code points for glyphs in the icon font that GetFont creates, meant to be
    /// drawn as text in that font. OnRenderItemCheck draws the CheckMark code point directly.
    /// </summary>
    public static class TZFontIcons
    {
        /// <summary>
        /// 向上小箭頭
        /// </summary>
        public const string ChevronUpSmall = "\uE96D";
        /// <summary>
        /// 向下小箭頭
        /// </summary>
        public const string ChevronDownSmall = "\uE96E";
        /// <summary>
        /// 向左小箭頭
        /// </summary>
        public const string ChevronLeftSmall = "\uE96F";
        /// <summary>
        /// 向右小箭頭
        /// </summary>
        public const string ChevronRightSmall = "\uE970";
        /// <summary>
        /// 向上三角形箭頭
        /// </summary>
        public const string CaretUpSolid8 = "\uEDDB";
        /// <summary>
        /// 向下三角形箭頭
        /// </summary>
        public const string CaretDownSolid8 = "\uEDDC";
        /// <summary>
        /// 向左三角形箭頭
        /// </summary>
        public const string CaretLeftSolid8 = "\uEDD9";
        /// <summary>
        /// 向右三角形箭頭
        /// </summary>
        public const string CaretRightSolid8 = "\uEDDA";
        /// <summary>
        /// 大小伸縮控制把手 (4個角)
        /// </summary>
        public const string GripperResize = "\uE788";
        /// <summary>
        /// 返回來電
        /// </summary>
        public const string ReturnToCall = "\uF71A";
        /// <summary>
        /// 打勾
        /// </summary>
        public const string CheckMark = "\uE73E";
        /// <summary>
        /// 完全關閉
        /// </summary>
        public const string ChromeClose = "\uE8BB";
        /// <summary>
        /// 最小化
        /// </summary>
        public const string ChromeMinimize = "\uE921";
        /// <summary>
        /// 最大化
        /// </summary>
        public const string ChromeMaximize = "\uE922";
        /// <summary>
        /// 縮小還原
        /// </summary>
        public const string ChromeRestore = "\uE923";
        /// <summary>
        /// CheckBox (空)
        /// </summary>
        public const string Checkbox = "\uE739";
        /// <summary>
        /// CheckBox (打勾)
        /// </summary>
        public const string CheckboxComposite = "\uE73A";
        /// <summary>
        /// RadioButton (空)
        /// </summary>
        public const string RadioBtnOff = "\uECCA";
        /// <summary>
        /// RadioButton  (點)
        /// </summary>
        public const string RadioBtnOn = "\uECCB";
        /// <summary>
        /// Returns a new Font on each call, sized in points, the Font constructor's default unit.
        /// The caller owns it and should dispose it, as OnRenderItemCheck does with its own
        /// instance.
        /// </summary>
        public static System.Drawing.Font GetFont(float size)
        {
            return new System.Drawing.Font("Segoe MDL2 Assets", size);
        }
    }

        /// <summary>
        /// Dark palette for RendererBase. It inherits UseSystemColors false from ColorTableBase, so
        /// the renderer's color-table branches read these values. The begin, middle and end colors
        /// of each gradient are equal, so gradients paint as flat fills; for example, a hovered
        /// title-bar button fills with ButtonSelectedGradientBegin and End, both 62, 62, 64.
        /// </summary>
        public class WindowsDarkColorTable : ColorTableBase
        {
            public WindowsDarkColorTable() : base() {}

            public override Color ButtonCheckedGradientBegin
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonCheckedGradientEnd
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonCheckedGradientMiddle
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonCheckedHighlight
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonCheckedHighlightBorder
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonPressedBorder
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            /// <summary>
            /// RenderPressedButtonFill reads this pair rather than ButtonPressedHighlight, because
            /// this table reports UseSystemColors false.
            /// </summary>
            public override Color ButtonPressedGradientBegin
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonPressedGradientEnd
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonPressedGradientMiddle
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonPressedHighlight
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonPressedHighlightBorder
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            /// <summary>
            /// Matches the selected fill color, so the outline drawn around hovered title-bar
            /// buttons and check boxes blends into the fill.
            /// </summary>
            public override Color ButtonSelectedBorder
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonSelectedGradientBegin
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonSelectedGradientEnd
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonSelectedGradientMiddle
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color ButtonSelectedHighlight
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ButtonSelectedHighlightBorder
            {
                get { return Color.FromArgb(66, 66, 70); }
            }

            /// <summary>
            /// All three check backgrounds are the same color, so with this table the normal,
            /// selected and pressed check boxes drawn by OnRenderItemCheck look alike.
            /// </summary>
            public override Color CheckBackground
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color CheckPressedBackground
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color CheckSelectedBackground
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color GripDark
            {
                get { return Color.FromArgb(70, 70, 74); }
            }

            public override Color GripLight
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ImageMarginGradientBegin
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color ImageMarginGradientEnd
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color ImageMarginGradientMiddle
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color ImageMarginRevealedGradientBegin
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ImageMarginRevealedGradientEnd
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ImageMarginRevealedGradientMiddle
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color MenuBorder
            {
                get { return Color.FromArgb(51, 51, 55); }
            }

            public override Color MenuItemBorder
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color MenuItemPressedGradientBegin
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color MenuItemPressedGradientEnd
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color MenuItemPressedGradientMiddle
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color MenuItemSelected
            {
                get { return Color.FromArgb(51, 51, 52); }
            }

            public override Color MenuItemSelectedGradientBegin
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color MenuItemSelectedGradientEnd
            {
                get { return Color.FromArgb(62, 62, 64); }
            }

            public override Color MenuStripGradientBegin
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color MenuStripGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color OverflowButtonGradientBegin
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color OverflowButtonGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color OverflowButtonGradientMiddle
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color RaftingContainerGradientBegin
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color RaftingContainerGradientEnd
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color SeparatorDark
            {
                get { return Color.FromArgb(54, 54, 54); }
            }

            public override Color SeparatorLight
            {
                get { return Color.FromArgb(70, 70, 74); }
            }

            public override Color StatusStripGradientBegin
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color StatusStripGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripBorder
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripContentPanelGradientBegin
            {
                get { return Color.FromArgb(255, 0, 0); }
            }

            public override Color ToolStripContentPanelGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripDropDownBackground
            {
                get { return Color.FromArgb(27, 27, 28); }
            }

            public override Color ToolStripGradientBegin
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripGradientMiddle
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripPanelGradientBegin
            {
                get { return Color.FromArgb(32, 32, 32); }
            }

            public override Color ToolStripPanelGradientEnd
            {
                get { return Color.FromArgb(32, 32, 32); }
            }
        }

        // 深色模式
        public class TZDarkModeColor
        {
            /// <summary>
            /// The instance holds no state; every color is static and is read through the type
            /// name.
            /// </summary>
            public TZDarkModeColor() { }

            /// <summary>
            /// Each getter builds its Color when it is read, so the palette is fixed and cannot be
            /// changed at run time.
            /// </summary>
            public static Color BackColor { get { return Color.FromArgb(33, 33, 33); } }
            public static Color ForeColor { get { return Color.FromArgb(240, 240, 240); } }
            public static Color ScrollBarBackColor { get { return Color.FromArgb(23, 23, 23); } }
            public static Color HoverBackColor { get { return Color.FromArgb(55, 55, 55); } }
            public static Color DisableForeColor { get { return Color.FromArgb(100, 100, 100); } }
            public static Color ArrowForeColor { get { return Color.FromArgb(103, 103, 103); } }
            public static Color ButtonDownBackColor { get { return Color.FromArgb(166, 166, 166); } }
            public static Color SelectedTabBackColor { get { return Color.FromArgb(61, 61, 61); } }
        }
}
