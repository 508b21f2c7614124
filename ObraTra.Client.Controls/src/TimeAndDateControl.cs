/*
 * Shows the current date and/or time as text in a templated control and refreshes it every second.
 * One static thread-pool timer is created with the first instance and disposed when the last
 * registered instance is disposed. On each tick it walks the shared Items list under its lock and
 * queues each control's refresh onto that control's dispatcher. The refresh formats DateTime.Now
 * by the TimeAndDateFormat key into DisplayValue, whose setter pushes the text into the template's
 * Text part. OnApplyTemplate fetches the template parts, copies the plain styling properties onto
 * them and lays them out; three independent wireframe flags can swap that layout for an outline
 * rectangle and back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Threading;
using System.Globalization;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "WireframeElement", Type = typeof(Rectangle))]
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    public class TimeAndDateControl : Control, IWireframe, IDisposable
    {
        /// <summary>
        /// Shared by every instance; it is created when Items goes from empty to one entry and
        /// disposed when Items becomes empty again, both under the Items lock.
        /// </summary>
        private static System.Threading.Timer Timer;
        /// <summary>
        /// Holds every constructed instance that has not yet been disposed; the list is also the
        /// lock object for itself and for Timer, and it keeps each registered control reachable.
        /// </summary>
        private static readonly List<TimeAndDateControl> Items = new List<TimeAndDateControl>();

        private string m_DisplayValue;
        private Canvas m_rootElement;
        private PanelControl m_borderElement;
        private Text m_textElement;

        private Rectangle m_wireframeElement;
        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;
        /// <summary>
        /// Format key set through TimeAndDateFormat; null or unrecognised keys fall into the
        /// default case of UpdateDisplayValue.
        /// </summary>
        private string m_FTDateTimeFormat;

        /// <summary>
        /// Lets Dispose do its removal only once, so repeated calls leave Items and Timer alone.
        /// </summary>
        private bool m_Disposed = false;

        // Properties.
        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool), typeof(TimeAndDateControl), null);

        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        // Constructor.
        public TimeAndDateControl()
            : base()
        {
            this.DefaultStyleKey = typeof(TimeAndDateControl);
            // Registration and timer creation happen together under the lock, so a tick on a pool
            // thread never iterates a half-updated list and only the instance that makes the count
            // one creates the timer. Both the first delay and the period are 1000 ms.
            lock (Items)
            {
                Items.Add(this);
                if (Items.Count == 1)
                    Timer = new System.Threading.Timer(TimerTick, null, 1000, 1000);
            }
            // Queued rather than run inline, so the first text appears only when the dispatcher
            // processes it; TimeAndDateFormat may already have been set by then.
            UpdateDisplayDispatcher();
        }

        /// <summary>
        /// Runs on a thread-pool thread. The lock is held while iterating so the constructor or
        /// Dispose cannot change Items mid-loop; each item only queues work, so the formatting
        /// itself happens on each control's dispatcher thread.
        /// </summary>
        private static void TimerTick(object state)
        {
            lock (Items)
            {
                foreach (TimeAndDateControl item in Items)
                    item.UpdateDisplayDispatcher();
            }
        }

        private delegate void UpdateDelegate();

        private void UpdateDisplayDispatcher()
        {
            // BeginInvoke returns at once; UpdateDisplayValue later runs on the dispatcher's
            // thread, where the template's elements can be touched.
            Dispatcher.BeginInvoke(new UpdateDelegate(UpdateDisplayValue), null);
        }

        /// <summary>
        /// Uses standard .NET format strings in the current culture: d short date, D long date, T
        /// long time, F full date with long time. Combined cases read DateTime.Now once into dt so
        /// both halves come from the same instant. For example a key of "time" yields only the T
        /// pattern, while null or "foo" yields the same text as "shortDateTime". Every branch
        /// assigns a non-null string, so DisplayValue's setter takes its caption path here.
        /// </summary>
        private void UpdateDisplayValue()
        {
            DateTime dt;
            switch (m_FTDateTimeFormat)
            {
                case "shortDate":
                    DisplayValue = DateTime.Now.ToString("d", CultureInfo.CurrentCulture);
                    break;
                case "longDate":
                    DisplayValue = DateTime.Now.ToString("D", CultureInfo.CurrentCulture);
                    break;
                case "shortDateTime":
                    dt = DateTime.Now;
                    DisplayValue = dt.ToString("d", CultureInfo.CurrentCulture) + " " +
                                   dt.ToString("T", CultureInfo.CurrentCulture);
                    break;
                case "longDateTime":
                    DisplayValue = DateTime.Now.ToString("F", CultureInfo.CurrentCulture);
                    break;
                case "time":
                    DisplayValue = DateTime.Now.ToString("T", CultureInfo.CurrentCulture);
                    break;
                case "timeLongDate":
                    dt = DateTime.Now;
                    DisplayValue = dt.ToString("T", CultureInfo.CurrentCulture) + " " +
                                   dt.ToString("D", CultureInfo.CurrentCulture);
                    break;
                case "timeShortDate":
                    dt = DateTime.Now;
                    DisplayValue = dt.ToString("T", CultureInfo.CurrentCulture) + " " +
                                   dt.ToString("d", CultureInfo.CurrentCulture);
                    break;
                default:
                    dt = DateTime.Now;
                    DisplayValue = dt.ToString("d", CultureInfo.CurrentCulture) + " " +
                                   dt.ToString("T", CultureInfo.CurrentCulture);
                    break;
            }
        }

        // Overridden methods.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A part missing from the template comes back as null, and a cast throws if a part has
            // a different type.
            m_rootElement = (Canvas)GetTemplateChild("RootElement");
            m_textElement = (Text)GetTemplateChild("TextElement");
            m_borderElement = (PanelControl)GetTemplateChild("BorderElement");

            m_wireframeElement = (Rectangle)GetTemplateChild("WireframeElement");

            // UpdateTemplateProperties has to run first: it fills in the BackStyle and BackColor
            // defaults that HandleAppearing reads with BackStyle.Equals.
            UpdateTemplateProperties();
            HandleAppearing();

            // EnableWireframe skips drawing while m_rootElement is null, so flags set before the
            // template existed get their outline drawn here.
            if (IsWireframed())
            {
                WireframeControl();
            }
        }

        private void UpdateTemplateProperties()
        {
            if (m_rootElement != null)
            {
                // Defaults are written back to the public properties, so later calls see
                // "transparent" and "Blue" too; this only happens once a root element exists.
                if (BackStyle == null)
                    BackStyle = "transparent";

                if (BackColor == null)
                    BackColor = "Blue";

                // Comparisons are ordinal and case-sensitive, so "Solid" falls through to the
                // transparent branch. "gradient" gets the same solid brush as "solid".
                if (BackStyle.Equals("solid"))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else if (BackStyle.Equals("gradient"))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else // transparent
                {
                    // The existing brush's colour is changed in place rather than the brush being
                    // replaced; a background that is not a SolidColorBrush is left as it is.
                    System.Windows.Media.SolidColorBrush scb = m_rootElement.Background as System.Windows.Media.SolidColorBrush;
                    if (scb != null)
                    {
                        scb.Color = System.Windows.Media.Colors.Transparent;
                    }
                }
            }

            if (m_textElement != null)
            {
                // Null ForeColor, Alignment and FontFamily leave the template's values; the
                // boolean and numeric settings are always copied, and SizeToFit is forced off.
                if (ForeColor != null)
                {
                    m_textElement.ForeColor = ForeColor;
                }
                m_textElement.Bold = Bold;
                m_textElement.Italic = Italic;
                m_textElement.Underline = Underline;
                m_textElement.Strikethrough = Strikethrough;
                m_textElement.FontSize = FontSize;
                m_textElement.SizeToFit = false;
                m_textElement.WordWrap = WordWrap;
                if (Alignment != null)
                {
                    m_textElement.Alignment = Alignment;
                }
                if (FontFamily != null)
                {
                    // Builds a new FontFamily from the string form of the FontFamily inherited
                    // from Control.
                    m_textElement.FontFamily = new FontFamily(FontFamily.ToString());
                }
            }
            if (m_borderElement != null)
            {
                // With the border off these brushes are not touched; HandleAppearing collapses the
                // border part instead.
                if (!IsBorderOff)
                {
                    m_borderElement.BorderThickness = new Thickness(BorderWidth);
                    m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(BorderColor);
                    m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(BorderColorL);
                    m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(BorderColorH);
                    m_borderElement.BorderStyle = BorderStyle;
                }
            }
        }

        /// <summary>
        /// Lays the parts out to the control's size and restores what WireframeControl hides: the
        /// text, and the border unless it is off, become visible again, and solid or gradient
        /// backgrounds get a fresh brush in place of the one made transparent. Nothing happens
        /// before the template supplies a root element.
        /// </summary>
        private void HandleAppearing()
        {
            if (m_rootElement == null)
                return;

            m_rootElement.Width = Width;
            m_rootElement.Height = Height;

            if (m_wireframeElement != null)
            {
                m_wireframeElement.Width = Width;
                m_wireframeElement.Height = Height;
            }

            bool borderOff = IsBorderOff;

            if (m_textElement != null)
            {
                m_textElement.Visibility = Visibility.Visible;
                if (borderOff)
                {
                    m_textElement.Width = Width;
                    m_textElement.Height = Height;
                    m_textElement.SetValue(Canvas.TopProperty, 0.0);
                    m_textElement.SetValue(Canvas.LeftProperty, 0.0);
                }
                else
                {
                    // The text is inset by the border width on every side; for example Width 100
                    // and BorderWidth 2 give a text width of 96 placed at Left 2 and Top 2.
                    m_textElement.Width = Width - 2 * BorderWidth;
                    m_textElement.Height = Height - 2 * BorderWidth;
                    m_textElement.SetValue(Canvas.TopProperty, BorderWidth);
                    m_textElement.SetValue(Canvas.LeftProperty, BorderWidth);
                }
                m_textElement.Blink = Blink;
            }

            if (m_borderElement != null)
            {
                if (borderOff)
                {
                    m_borderElement.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_borderElement.Visibility = Visibility.Visible;
                    m_borderElement.Width = Width;
                    m_borderElement.Height = Height;
                }
            }

            // A transparent style needs no work here, because WireframeControl only clears solid
            // backgrounds and UpdateTemplateProperties already cleared the transparent one.
            if (BackStyle.Equals("solid"))
            {
                m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
            else if (BackStyle.Equals("gradient"))
            {
                m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
        }

        /// <summary>
        /// A non-null value clears the connection wireframe and shows the text; setting
        /// DisplayValue to null turns that wireframe on instead.
        /// </summary>
        private void UpdateDisplay()
        {
            if (DisplayValue != null)
            {
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);
                if (m_textElement != null)
                    m_textElement.Caption = DisplayValue;
            }
            else
            {
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }


        // IWireframe Implementation.
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Returns early when no flag is set. Clearing one source leaves the outline while
            // another source still holds it; only the change from wireframed to not wireframed
            // hides the rectangle and reruns HandleAppearing, and only once a template has been
            // applied.
            bool oldWireframed = IsWireframed();
            if (!oldWireframed)
                return;
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
                m_objectWireframe = false;
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
                m_objectAnimationWireframe = false;
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
                m_groupAnimationWireframe = false;
            bool newWireframed = IsWireframed();
            if ((m_rootElement != null) && (newWireframed == false) && oldWireframed)
            {
                m_wireframeElement.Visibility = Visibility.Collapsed;
                HandleAppearing();
            }
        }

        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // Enabling a source that is already on returns at once. The outline is drawn only on
            // the change from no flags to at least one and only with a template applied; otherwise
            // the flag is kept and OnApplyTemplate draws it later.
            bool oldWireframed = IsWireframed();
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                    return;
                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                    return;
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                    return;
                m_groupAnimationWireframe = true;
            }
            bool newWireframed = IsWireframed();
            if ((m_rootElement != null) && (newWireframed == true) && (!oldWireframed))
            {
                WireframeControl();
            }
        }

        /// <summary>
        /// Shows the black outline and hides the text and border. For a solid background the
        /// existing brush is made transparent in place; HandleAppearing later replaces it with a
        /// new brush, which brings the colour back.
        /// </summary>
        private void WireframeControl()
        {
            if (m_rootElement != null)
            {
                m_wireframeElement.Visibility = Visibility.Visible;
                m_wireframeElement.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

                m_textElement.Visibility = Visibility.Collapsed;
                m_borderElement.Visibility = Visibility.Collapsed;

                if (BackStyle.Equals("solid"))
                {
                    System.Windows.Media.SolidColorBrush scb = m_rootElement.Background as System.Windows.Media.SolidColorBrush;
                    if (scb != null)
                    {
                        scb.Color = System.Windows.Media.Colors.Transparent;
                    }
                }
            }
        }

        public bool IsWireframed()
        {
            // True while any of the three sources holds the wireframe; each flag is set and
            // cleared on its own.
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        // General.
        private bool IsBorderOff
        {
            get
            {
                // A null style counts as no border. The comparison is ordinal, so only the exact
                // lower-case "none" turns the border off.
                if (null == BorderStyle)
                    return true;

                return BorderStyle.Equals("none", StringComparison.Ordinal);
            }
        }

        public string DisplayValue
        {
            get { return m_DisplayValue; }
            // Each assignment goes straight through UpdateDisplay, so setting the value also
            // toggles the connection wireframe.
            set { m_DisplayValue = value; UpdateDisplay(); }
        }

        public string TimeAndDateFormat
        {
            get { return m_FTDateTimeFormat; }
            // Reformats at once on the caller's thread instead of waiting for the next tick.
            set { m_FTDateTimeFormat = value; UpdateDisplayValue();}
        }

        /// <summary>
        /// These are plain CLR properties; the display's XAML reaches these setters because no
        /// dependency property of the same name is registered (WPF would set such a property past
        /// the wrapper). They are read only when the template is applied or the layout is redone.
        /// </summary>
        public string ForeColor { get; set; }
        public string BackColor { get; set; }
        public string BorderColor { get; set; }
        public string BorderColorL { get; set; }
        public string BorderColorH { get; set; }
        public double BorderWidth { get; set; }
        public string BorderStyle { get; set; }
        public string BackStyle { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public bool WordWrap { get; set; }
        public string Alignment { get; set; }
        public bool Blink { get; set; }

        #region " IDisposable Support "

        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing path does any work; a call with false leaves the instance registered.
        /// Removing the last instance disposes the shared timer, and the next constructor that
        /// brings Items back to one entry creates a new one.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // Dispose of the resources held by this instance.

            if (disposing)
            {
                if (!m_Disposed)
                {
                    lock (Items)
                    {
                        Items.Remove(this);
                        if ((Items.Count == 0) && (Timer != null))
                            Timer.Dispose();
                    }
                    m_Disposed = true;
                }
            }
        }
        #endregion
    }
}
