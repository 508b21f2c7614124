/*
 * Displays a caption string on a canvas, with an optional background rectangle behind it. Each
 * change to a dependency property goes through a static callback that re-runs SetText,
 * SetBackGround or UpdateCaptionStrokeBrush. SetText does one of two things: with SizeToFit it
 * stretches the text into the box with a ScaleTransform; otherwise it shrinks the font, cuts the
 * caption with a "*" marker and places text and rectangle by Alignment. The stroke and fill
 * brushes are cached in fields; callbacks clear them so the Stroke and Fill getters rebuild them.
 * Separately, three wireframe flags and the blink timer swap visuals, and OnValueChanged feeds new
 * captions from a subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Text;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    public partial class Text : UserControl, ICompoundControl, IWireframe,  IStringValueUpdateSingleStateSubscriber, IDisposable, IBlinkable
    {
        /// <summary>
        /// CaptionTruncate value that selects character-level truncation; a null or empty
        /// CaptionTruncate selects it too, and any other value selects word-level truncation.
        /// </summary>
        private const string CAPTION_TRUNCATE_TO_CHARACTER = "character";
        /// <summary>
        /// Name of the TextBlock looked up with FindName in the constructor; ControlLoaded later
        /// appends the control's own Name to it.
        /// </summary>
        private const string CONTROL_NAME = "Display";
        /// <summary>
        /// Name of the background Rectangle looked up with FindName in the constructor.
        /// </summary>
        private const string BACKGROUNDBOX_NAME = "BackGroundBox";

        /// <summary>
        /// Root canvas taken from Content; ControlLoaded sizes it to this control's Width and
        /// Height.
        /// </summary>
        private Canvas _control ;
        /// <summary>
        /// Background box; it is visible only for a solid BackStyle when not selected, and it
        /// doubles as the black outline in wireframe mode.
        /// </summary>
        private Rectangle _rectangle ;
        private TextBlock _textBlock;
        /// <summary>
        /// Cached caption foreground and the "on" colour for blinking; null means the Stroke getter
        /// rebuilds it from ForeColor. While selected it holds the SelectionForeColor brush.
        /// </summary>
        private SolidColorBrush m_StrokeBrush;
        /// <summary>
        /// Cached background brush; BackColorChangedCallback nulls it so the Fill getter rebuilds
        /// it from the new BackColor.
        /// </summary>
        private SolidColorBrush m_FillBrush;
        /// <summary>
        /// Dimmed foreground used for the blink "off" phase, derived by BlinkTimer.GetColor from
        /// the current foreground colour.
        /// </summary>
        private SolidColorBrush m_StrokeOffBrush;
        /// <summary>
        /// The four corners of the unscaled box, filled in ControlLoaded; CalculateBounds maps them
        /// through a roto-group matrix.
        /// </summary>
        private List<Point> m_PointsForBounds;
        /// <summary>
        /// One flag per WireframeSource; the control counts as wireframed while any of the three is
        /// set.
        /// </summary>
        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;
        /// <summary>
        /// Last computed bounds; it is refreshed on every read of Bounds.
        /// </summary>
        private Rect m_Bounds;
        /// <summary>
        /// Set when a caption arrives through OnValueChanged while SizeToFit is on. After that,
        /// SetText only swaps the text and resizes the rectangle, reusing the last scale factors.
        /// </summary>
        private bool m_SizeToFitDisabled;
        /// <summary>
        /// Scale factors from the last ScaleTextBlock run; ControlLoaded resets both to 1. The
        /// m_SizeToFitDisabled path in SetText multiplies by them to size the rectangle.
        /// </summary>
        private double m_textScaleX;
        private double m_textScaleY;
        /// <summary>
        /// Makes Dispose(bool) act only once.
        /// </summary>
        private bool m_Disposed = false;

        #region Dependency Properties

        #region WallPaper

        /// <summary>
        /// When true, OnValueChanged ignores every incoming value, so the caption stays as
        /// designed.
        /// </summary>
        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool), typeof(Text), null);

        #endregion
        #region SelectionForeColor

        /// <summary>
        /// Colour used for the caption while ShowAsSelected is above 0. It has no change callback,
        /// so a new value shows only on the next UpdateCaptionStrokeBrush.
        /// </summary>
        public static readonly DependencyProperty SelectionForeColorProperty =
            DependencyProperty.Register("SelectionForeColor", typeof(string), typeof(Text), null);

        #endregion

        #region ForeColor

        public string SelectionForeColor
        {
            get { return (string)GetValue(SelectionForeColorProperty); }
            set { SetValue(SelectionForeColorProperty, value); }
        }

        public static readonly DependencyProperty ForeColorProperty =
            DependencyProperty.Register("ForeColor", typeof(string), typeof(Text), new PropertyMetadata(ForeColorChangedCallback));

        public string ForeColor
        {
            get { return (string)GetValue(ForeColorProperty); }
            set { SetValue(ForeColorProperty, value); }
        }

        /// <summary>
        /// Nulling the cache first makes the Stroke getter rebuild from the new ForeColor when
        /// UpdateCaptionStrokeBrush reads it.
        /// </summary>
        public static void ForeColorChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            Text text = dependencyObject as Text;
            if (text != null)
            {
                // Clear cached values
                text.m_StrokeBrush = null;
                text.UpdateCaptionStrokeBrush();
            }
        }

        #endregion

        #region BackColor

        public static readonly DependencyProperty BackColorProperty =
            DependencyProperty.Register("BackColor", typeof(string), typeof(Text), new PropertyMetadata(BackColorChangedCallback));

        public string BackColor
        {
            get { return (string)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        /// <summary>
        /// Clears the cached fill so SetBackGround, through Fill, picks up the new BackColor.
        /// </summary>
        public static void BackColorChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            Text text = dependencyObject as Text;
            if (text != null)
            {
                text.m_FillBrush = null;
                text.SetBackGround();
            }
        }

        #endregion

        #region BackStyle

        public static readonly DependencyProperty BackStyleProperty =
            DependencyProperty.Register("BackStyle", typeof(string), typeof(Text), new PropertyMetadata(BackStyleChangedCallback));

        public string BackStyle
        {
            get { return (string)GetValue(BackStyleProperty); }
            set { SetValue(BackStyleProperty, value); }
        }

        /// <summary>
        /// Only visibility depends on BackStyle, so the fill cache is kept.
        /// </summary>
        public static void BackStyleChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            Text text = dependencyObject as Text;
            if (text != null)
            {
                text.SetBackGround();
            }
        }

        #endregion

        #region ShowAsSelected

        public static readonly DependencyProperty ShowAsSelectedProperty =
            DependencyProperty.Register("ShowAsSelected", typeof(double), typeof(Text), new PropertyMetadata(ShowAsSelectedChangedCallback));

        /// <summary>
        /// Treated as a number with two thresholds: above 0 selects the selection foreground, and
        /// below 1 allows the background. For example, 0.5 gives the selection colour with the
        /// background still shown, while 1 hides the background.
        /// </summary>
        public double ShowAsSelected
        {
            get { return (double)GetValue(ShowAsSelectedProperty); }
            set { SetValue(ShowAsSelectedProperty, value); }
        }

        /// <summary>
        /// Clears the stroke cache because UpdateCaptionStrokeBrush may have stored the selection
        /// brush there. Without this, Stroke would keep returning that brush after deselection.
        /// </summary>
        public static void ShowAsSelectedChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            Text text = dependencyObject as Text;
            if (text != null)
            {
                text.SetBackGround();
                // Clear cached values
                text.m_StrokeBrush = null;
                text.UpdateCaptionStrokeBrush();
            }
        }

        #endregion

        #region Bold

        /// <summary>
        /// Bold, Italic and Underline have no change callback; SetText reads them on its next run,
        /// for example after a Caption change.
        /// </summary>
        public static readonly DependencyProperty BoldProperty =
            DependencyProperty.Register("Bold", typeof(bool), typeof(Text), null);

        public bool Bold
        {
            get { return (bool)GetValue(BoldProperty); }
            set { SetValue(BoldProperty, value); }
        }

        #endregion

        #region Italic

        public static readonly DependencyProperty ItalicProperty =
            DependencyProperty.Register("Italic", typeof(bool), typeof(Text), null);

        public bool Italic
        {
            get { return (bool)GetValue(ItalicProperty); }
            set { SetValue(ItalicProperty, value); }
        }

        #endregion

        #region Underline

        public static readonly DependencyProperty UnderlineProperty =
            DependencyProperty.Register("Underline", typeof(bool), typeof(Text), null);

        public bool Underline
        {
            get { return (bool)GetValue(UnderlineProperty); }
            set { SetValue(UnderlineProperty, value); }
        }

        #endregion

        #region Strikethrough

        public static readonly DependencyProperty StrikethroughProperty =
            DependencyProperty.Register("Strikethrough", typeof(bool), typeof(Text), null);

        public bool Strikethrough
        {
            get { return (bool)GetValue(StrikethroughProperty); }
            set { SetValue(StrikethroughProperty, value); }
        }

        #endregion

        #region WordWrap

        /// <summary>
        /// Decides how SetText loads the caption: as plain Text when true, or through SetTextAsRun
        /// when false. HandleTextTruncation trims the two forms differently.
        /// </summary>
        public static readonly DependencyProperty WordWrapProperty =
            DependencyProperty.Register("WordWrap", typeof(bool), typeof(Text), null);

        public bool WordWrap
        {
            get { return (bool)GetValue(WordWrapProperty); }
            set { SetValue(WordWrapProperty, value); }
        }

        #endregion

        #region SizeToFit

        /// <summary>
        /// Chooses between scaling the text to fill the box (ScaleTextBlock) and shrinking and
        /// cutting it (HandleTextTruncation).
        /// </summary>
        public static readonly DependencyProperty SizeToFitProperty =
            DependencyProperty.Register("SizeToFit", typeof(bool), typeof(Text), null);

        public bool SizeToFit
        {
            get { return (bool)GetValue(SizeToFitProperty); }
            set { SetValue(SizeToFitProperty, value); }
        }

        #endregion

        #region Alignment

        /// <summary>
        /// Read by SetText and passed to HandleAlignment; it has no callback of its own.
        /// </summary>
        public static readonly DependencyProperty AlignmentProperty =
            DependencyProperty.Register("Alignment", typeof(string), typeof(Text), null);

        public string Alignment
        {
            get { return (string)GetValue(AlignmentProperty); }
            set { SetValue(AlignmentProperty, value); }
        }

        #endregion

        #region Blink

        /// <summary>
        /// The change callback is BlinkTimer.BlinkChanged, which is why ControlLoaded reassigns
        /// Blink to itself.
        /// </summary>
        public static readonly DependencyProperty BlinkProperty =
            DependencyProperty.Register("Blink", typeof(bool), typeof(Text), new PropertyMetadata(BlinkTimer.BlinkChanged));

        public bool Blink
        {
            get { return (bool)GetValue(BlinkProperty); }
            set
            {
                SetValue(BlinkProperty, value);
            }
        }

        #endregion

        #region Caption

        /// <summary>
        /// Every Caption change re-runs the full SetText layout through this callback.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(Text), new PropertyMetadata(CaptionChangedCallback));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static void CaptionChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            Text text = dependencyObject as Text;
            if (text != null)
            {
                text.SetText();   
            }
        }

        #endregion

        #region CaptionTruncate

        /// <summary>
        /// Read only in the non-WordWrap branch of HandleTextTruncation.
        /// </summary>
        public static readonly DependencyProperty CaptionTruncateProperty =
            DependencyProperty.Register("CaptionTruncate", typeof(string), typeof(Text), null);

        public string CaptionTruncate
        {
            get { return (string)GetValue(CaptionTruncateProperty); }
            set { SetValue(CaptionTruncateProperty, value); }
        }

        #endregion
        #endregion

        #region Properties
        #region TextTextBlock

        /// <summary>
        /// Exposes the inner display TextBlock; it is null if FindName did not locate it.
        /// </summary>
        public System.Windows.Controls.TextBlock TextTextBlock
        {
            get { return _textBlock; }
        }

        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// The constructor expects the XAML content to be a Canvas holding the two named children.
        /// If either name is missing, the matching field stays null, and several methods test for
        /// that.
        /// </summary>
        public Text()
        {
            InitializeComponent();

            _control = Content as Canvas;

            _textBlock = _control.FindName(CONTROL_NAME) as System.Windows.Controls.TextBlock;
            _rectangle = _control.FindName(BACKGROUNDBOX_NAME) as Rectangle;
        }

        /// <summary>
        /// Load handler that clamps the size, lays out text and background, and records the corner
        /// points that Bounds needs. Bounds relies on m_PointsForBounds, which is set only here.
        /// </summary>
        private void ControlLoaded(Object loadedControl, EventArgs e)
        {
            // Appending name of this control to the textblocks x:Name property
            if (!string.IsNullOrEmpty(Name))
            {
                // Suffixing the inner block's name with this control's name gives each instance's
                // TextBlock a distinct name.
                _textBlock.Name = _textBlock.Name + "_" + Name;
            }


            m_textScaleX = 1.0;
            m_textScaleY = 1.0;

            // Negating "> 0" also catches NaN, the value of an unset Width, so NaN as well as
            // negative sizes become 0.
            if (!(Width > 0))
            {
                Width = 0;
            }


            if (!(Height > 0))
            {
                Height = 0;
            }

            // The canvas takes the clamped size so that alignment offsets computed against Width
            // and Height line up with it.
            _control.Width = Width;
            _control.Height = Height ;

            SetText();
            SetBackGround();

            // Setup points used to calculate bounds.
            m_PointsForBounds = new List<Point>();
            m_PointsForBounds.Add(new Point(0, 0));
            m_PointsForBounds.Add(new Point(0, Height));
            m_PointsForBounds.Add(new Point(Width, Height));
            m_PointsForBounds.Add(new Point(Width, 0));
            
            // If blink, need to re-add to the blinktimer.
            Blink = Blink;
        }

        /// <summary>
        /// Stretches the text's measured size onto the box. For example, text measuring 50x10 in a
        /// 100x20 box gets ScaleX 2 and ScaleY 2. If either measured dimension is 0, nothing
        /// changes, and the previous transform and scale factors stay.
        /// </summary>
        private void ScaleTextBlock()
        {
            double height = ControlUtilities.GetTextSize(_textBlock).Height;
            double width  = ControlUtilities.GetTextSize(_textBlock).Width;

            // Avoid divide by zero
            if (height > 0 && width > 0)
            {
                // The background covers the whole box, because the scaled text fills it.
                _rectangle.Width = Width;
                _rectangle.Height = Height;

                ScaleTransform t = new ScaleTransform();

                //Scale in the X direction
                m_textScaleX = (Width / width);
                t.ScaleX = m_textScaleX;

                // Scale in the Y direction
                m_textScaleY = (Height / height);
                t.ScaleY = m_textScaleY;
                
                _textBlock.RenderTransform = t;
            }
        }

        /// <summary>
        /// Measures a token in the display block's current font, size, style, weight and
        /// decorations. It uses a fresh TextBlock so the displayed text is not disturbed, and
        /// returns 0 while there is no display block.
        /// </summary>
        public double GetTextWidth(string token)
        {
            if (null == _textBlock)
                return 0;

            TextBlock tb = new TextBlock();
            tb.FontSize = _textBlock.FontSize;
            tb.FontFamily = _textBlock.FontFamily;
            tb.FontStyle = _textBlock.FontStyle;
            tb.FontWeight = _textBlock.FontWeight;
            tb.TextDecorations = _textBlock.TextDecorations;
            tb.Text = token;

            return ControlUtilities.GetTextSize(tb).Width;
        }

        /// <summary>
        /// Fits the caption to the box in several steps. It first shrinks the font until one "A"
        /// fits the height, and blanks the text if that "A" is wider than the box. If the text then
        /// overflows by more than half a line, it estimates how many characters can fit and trims
        /// the caption, ending it with "*".
        /// </summary>
        private void HandleTextTruncation()
        {
            TextBlock measureBlock = new TextBlock();

            // Ensure font size of this control fits vertically in this box
            double fontSize = _textBlock.FontSize;
            measureBlock.FontSize = fontSize;
            measureBlock.FontFamily = _textBlock.FontFamily;
            measureBlock.FontStyle = _textBlock.FontStyle;
            measureBlock.FontWeight = _textBlock.FontWeight;
            measureBlock.TextDecorations = _textBlock.TextDecorations;
            measureBlock.Text = "A";

            // Decrease the font size moving half a point at a time
            double decreaseAmount = .5;
            // Example: Height 10 with "A" measuring 12 at size 12 steps down 11.5, 11, and so on
            // until the letter fits. The second condition stops the loop once the size reaches
            // 0.5, so it never goes lower unless it started there.
            while (Height < ControlUtilities.GetTextSize(measureBlock).Height && fontSize > decreaseAmount)
            {
                fontSize -= decreaseAmount;
                measureBlock.FontSize = fontSize;
            }

            _textBlock.FontSize = fontSize;

            // Generally the height will be too large for the control.
            // Keep track of this error so we can decrease the limits we are checking against
            double errorAmount = ControlUtilities.GetTextSize(measureBlock).Height / 2;

            // If a single character is wider than the box, nothing readable fits, so the text is
            // cleared.
            if (Width < ControlUtilities.GetTextSize(measureBlock).Width)
            {
                _textBlock.Text = String.Empty;
            }
            else
            {
                if (ControlUtilities.GetTextSize(_textBlock).Height - errorAmount > Height)
                {
                    StringBuilder buffer = new StringBuilder();

                    _textBlock.Text = String.Empty;

                    // Need to set the string so it matches a certain height.
                    // The width should not increase the height of the control.
                    // To do this, keep making the string longer until it acts slightly odd: in that it increases the height.
                    // Once this has been determined, the height of the control is fixed, such that we can keep
                    // Making the string longer to fit this width.
                    double existingHeight = ControlUtilities.GetTextSize(_textBlock).Height;
                    // Adds one "i" at a time until the measured height differs from the empty
                    // block's height, that is, until wrapping adds a line. The buffer length then
                    // approximates the characters per line.
                    while (existingHeight == ControlUtilities.GetTextSize(_textBlock).Height)
                    {
                        buffer.Append("i");
                        _textBlock.Text = buffer.ToString() + " i";
                    }

                    // Doubles the buffer, for example 8, 16, 32, until the sample overflows
                    // Height. buffer.Length then bounds how many caption characters need to be
                    // kept before the fine trimming below.
                    while (ControlUtilities.GetTextSize(_textBlock).Height <= Height)
                    {
                        _textBlock.Text = buffer.Append(buffer).ToString() + " i";
                    }

                    if (WordWrap)
                    {
                        // Code this handles case where height is too small.
                        StringBuilder captionStringBuilder;

                        // Keeps at most buffer.Length characters of the caption; a shorter caption
                        // is kept whole.
                        if (Caption.Length > buffer.Length)
                        {
                            captionStringBuilder = new StringBuilder(Caption.Substring(0, buffer.Length));
                        }
                        else
                        {
                            captionStringBuilder = new StringBuilder(Caption);
                        }

                        _textBlock.Text = captionStringBuilder.ToString();

                        // The "*" goes into the builder only, so the block shows it only once the
                        // loop below runs.
                        captionStringBuilder.Append("*");

                        // Each pass removes the last two characters (one caption character and the
                        // "*") and re-adds "*", so "abcd*" becomes "abc*" and then "ab*". It stops
                        // once the overflow is 5 pixels or less, or fewer than two characters
                        // remain.
                        while (ControlUtilities.GetTextSize(_textBlock).Height > Height &&
                               ControlUtilities.GetTextSize(_textBlock).Height - Height > 5 &&
                               captionStringBuilder.Length >= 2)
                        {
                            captionStringBuilder.Remove(captionStringBuilder.Length - 2, 2);
                            captionStringBuilder.Append("*");
                            _textBlock.Text = captionStringBuilder.ToString();
                        }
                    }
                    else
                    {
                        // Null string out the text block
                        _textBlock.Text = "";

                        // Append the caption for the width of the control we can show
                        if (Caption.Length - buffer.Length > 0)
                        {
                            // The caption is loaded as inlines here because the loop below trims
                            // by removing whole inlines.
                            ControlUtilities.SetTextAsRun(Caption.Substring(0, buffer.Length), _textBlock);
                        }
                        else
                        {
                            ControlUtilities.SetTextAsRun(Caption, _textBlock);
                        }
                        // A separate "*" run marks the cut; the loop always removes it and re-adds
                        // it as the last inline.
                        _textBlock.Inlines.Add(ControlUtilities.GetNewRun("*"));

                        // Truncate the string until the size of the text box is small enough for the height
                        // the default truncate style is at the character level.
                        bool isTruncateByCharacter = (string.IsNullOrEmpty(CaptionTruncate) || string.CompareOrdinal(CaptionTruncate, CAPTION_TRUNCATE_TO_CHARACTER) == 0);
                        // Same stop rule as the WordWrap branch: overflow of at most 5 pixels, or
                        // fewer than two inlines left.
                        while (ControlUtilities.GetTextSize(_textBlock).Height > Height &&
                               ControlUtilities.GetTextSize(_textBlock).Height - Height > 5 &&
                               _textBlock.Inlines.Count >= 2)
                        {
                            // Character mode drops the "*" run and the inline before it, then
                            // appends a new "*".
                            if (isTruncateByCharacter)
                            {
                                // Remove 1 character, as well as "*" because this is truncated at the character level.
                                _textBlock.Inlines.Remove(_textBlock.Inlines.LastInline);
                                _textBlock.Inlines.Remove(_textBlock.Inlines.LastInline);
                                _textBlock.Inlines.Add(ControlUtilities.GetNewRun("*"));
                            }
                            else
                            {
                                // This code handles truncation at the word level

                                // Remove last word (including space), as well as  the "*" because this is truncated at the word level.
                                _textBlock.Inlines.Remove(_textBlock.Inlines.LastInline);

                                // The search walks back from the last inline and removes each one
                                // until it reaches a run whose text is a single space. It never
                                // inspects below index 2; the line after the loop removes the
                                // space itself.
                                for (int i = _textBlock.Inlines.Count - 1; i >= 2; i--)
                                {
                                    // The cast assumes every inline is a Run.
                                    if (((Run)_textBlock.Inlines.ElementAt(i)).Text.Equals(" "))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        _textBlock.Inlines.Remove(_textBlock.Inlines.LastInline);
                                    }
                                }

                                _textBlock.Inlines.Remove(_textBlock.Inlines.LastInline);
                                _textBlock.Inlines.Add(ControlUtilities.GetNewRun("*"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the rectangle only for a BackStyle of exactly "solid" (an ordinal, case-sensitive
        /// match) when ShowAsSelected is below 1; otherwise it is collapsed. It does nothing before
        /// the rectangle exists.
        /// </summary>
        private void SetBackGround()
        {
            if (_rectangle != null)
            {
                if ("solid".Equals(BackStyle, StringComparison.Ordinal) && ShowAsSelected < 1)
                {
                    _rectangle.Visibility = Visibility.Visible;
                    _rectangle.Fill = Fill;
                }
                else
                {
                    _rectangle.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Rebuilds the display from Caption and the font properties. It has three paths: a reduced
        /// path after a subscription update under SizeToFit, scaling for SizeToFit, and truncation
        /// plus alignment otherwise.
        /// </summary>
        private void SetText()
        {
            // Only the text changes here; the old RenderTransform stays. For example, a caption
            // measuring 40x10 with scales 2 and 1.5 gives a rectangle of 80x15.
            if (m_SizeToFitDisabled)
            {
                _textBlock.Text = Caption;
                double height = ControlUtilities.GetTextSize(_textBlock).Height * m_textScaleY;
                double width = ControlUtilities.GetTextSize(_textBlock).Width * m_textScaleX;
                _rectangle.Height = height;
                _rectangle.Width = width;
            }
            else if (_textBlock != null)
            {
                if (!(Width > 0))
                {
                    Width = 0;
                }

                if (!(Height > 0))
                {
                    Height = 0;
                }

                // Fixing the block width to the box makes wrapping, and therefore the height
                // checks in HandleTextTruncation, measure against the box width.
                _textBlock.Width = Width;
                // Wrapping is always on at this point; the SizeToFit branch below turns it off
                // again.
                _textBlock.TextWrapping = TextWrapping.Wrap;

                // This field could be set to "true" or "Wrap"  for the same meaning.
                if (WordWrap)
                {
                    // Parts of code to handle truncation assume no wraping is done if the box
                    // has a width or height of 0.
                    if (Width == 0 || Height == 0)
                    {
                        _textBlock.Text = string.Empty;
                    }
                    else
                    {
                        _textBlock.Text = Caption ;
                    }
                }
                else
                {
                    ControlUtilities.SetTextAsRun(Caption, _textBlock);
                }

                if (FontFamily != null)
                {
                    // A FontFamily not found in ControlUtilities.SUPPORT_FONT_TYPE is replaced on
                    // the control itself by the first supported entry.
                    if (Array.IndexOf(ControlUtilities.SUPPORT_FONT_TYPE, FontFamily) < 0)
                    {
                        FontFamily = ControlUtilities.SUPPORT_FONT_TYPE[0] ;
                    }
                    _textBlock.FontFamily =  new FontFamily(FontFamily.Source) ;
                }

                // The control's FontSize is divided by ControlUtilities.FONT_SIZE_SCALE_FACTOR
                // before it reaches the block.
                _textBlock.FontSize = FontSize / ControlUtilities.FONT_SIZE_SCALE_FACTOR;
                
                if (Italic)
                {
                    _textBlock.FontStyle = FontStyles.Italic;
                }
                else
                {
                    _textBlock.FontStyle = FontStyles.Normal;
                }
                
                if (Bold)
                {
                    // Bold maps to SemiBold and non-bold maps to ExtraLight, not to Bold and
                    // Normal.
                    _textBlock.FontWeight = FontWeights.SemiBold;
                }
                else
                {
                    _textBlock.FontWeight = FontWeights.ExtraLight;
                }

                if (Underline)
                {
                    _textBlock.TextDecorations = TextDecorations.Underline;
                }
                else
                {
                    _textBlock.TextDecorations = null;
                }

                // The foreground is re-applied on every layout so that the blink brushes follow
                // the current colours.
                UpdateCaptionStrokeBrush();

                if (SizeToFit)
                {
                    _textBlock.TextWrapping = TextWrapping.NoWrap;
                    // The whole line is laid out and scaled into the box: a WPF block would cut
                    // it at its Width.
                    _textBlock.Width = double.NaN;

                    // A zero font size would measure as 0 and make ScaleTextBlock skip the
                    // scaling, so the size is raised to 1.
                    if (_textBlock.FontSize == 0)
                    {
                        _textBlock.FontSize = 1;
                    }

                    ScaleTextBlock();
                }
                else
                {
                    // A caption made only of newlines is treated as empty; otherwise the trailing
                    // carriage return is stripped.
                    if (_textBlock.Text.TrimStart(new[] { '\n' }).Length == 0)
                    {
                        _textBlock.Text = string.Empty;
                    }
                    else
                    {
                        _textBlock.Text = ControlUtilities.RemoveTrailingCarriageReturn(_textBlock.Text);
                    }

                    HandleTextTruncation();

                    // Set the height of the background
                    _rectangle.Height = ControlUtilities.GetTextSize(_textBlock).Height;

                    if (ControlUtilities.GetTextSize(_textBlock).Width > 0)
                    {
                        _rectangle.Width = ControlUtilities.GetTextSize(_textBlock).Width;
                    }
                    else
                    {
                        // With a measured width of 0, the rectangle is 0 wide for empty text and
                        // otherwise takes the block's set width.
                        _rectangle.Width = string.IsNullOrEmpty(_textBlock.Text) ? 0 : _textBlock.Width;
                    }

                    // In Silverlight, the "Text" stays center aligned vertically. Needs to go to set the correct position.
                    // Alignment values are: TopLeft, MiddleLeft, BottomLeft ,TopCenter ,MiddleCenter ,BottomCenter ,TopRight ,MiddleRight ,BottomRight.
                    double top;
                    double left;
                    // Offsets are computed from the measured text size against the box. The same
                    // offsets go to both the text and the rectangle so the background stays behind
                    // the text.
                    HandleAlignment(Alignment, out top, out left, ControlUtilities.GetTextSize(_textBlock).Height, ControlUtilities.GetTextSize(_textBlock).Width, Height, Width);

                    _textBlock.SetValue(Canvas.TopProperty, top);
                    _rectangle.SetValue(Canvas.TopProperty, top);
                    _textBlock.SetValue(Canvas.LeftProperty, left);
                    _rectangle.SetValue(Canvas.LeftProperty, left);
                }
            }
        }

        /// <summary>
        /// Chooses the foreground: SelectionForeColor while ShowAsSelected is above 0, otherwise
        /// Stroke, which comes from ForeColor. It stores that brush and its dimmed blink partner;
        /// if the brush is null, the foreground and caches are left as they were.
        /// </summary>
        private void UpdateCaptionStrokeBrush()
        {
            SolidColorBrush scb = null;

            if (_textBlock != null)
            {
                scb = ShowAsSelected > 0 ? ControlUtilities.GetSolidColorBrush(SelectionForeColor) : (SolidColorBrush)Stroke;

                if (scb != null)
                {
                    _textBlock.Foreground = scb;
                    
                    m_StrokeOffBrush = new SolidColorBrush(BlinkTimer.GetColor(scb.Color));
                    m_StrokeBrush = scb;
                }
            }
        }

        /// <summary>
        /// Inside a roto-group, the corners are mapped through the group's first child, which must
        /// be a MatrixTransform. Otherwise the bounds are the canvas position plus Width and
        /// Height. If the first child is not a MatrixTransform, m_Bounds keeps its previous value.
        /// </summary>
        private void CalculateBounds()
        {
            // This control might be in a roto-group or might spin on it's own.
            // If this control is in a roto-group, RenderTransform will be of type TransformGroup
            TransformGroup parentTransformGroup = GetValue(RenderTransformProperty) as TransformGroup;

            if (parentTransformGroup != null)
            {
                // In a roto-group
                MatrixTransform mt = parentTransformGroup.Children[0] as MatrixTransform;
                // Unlikely to happen, unless above changes.
                if (mt != null)
                {
                    m_Bounds = ControlUtilities.GetBounds(m_PointsForBounds, mt.Matrix);
                }
            }
            else
            {
                // Most likely in a spinning control
                double left = (double)GetValue(Canvas.LeftProperty);
                double top  = (double)GetValue(Canvas.TopProperty);

                m_Bounds = new Rect(left, top, Width, Height);
            }
        }

        /// <summary>
        /// Stubs in rest of Control and Controls which are not of type Control
        /// </summary>
        #region ICompoundControl Members
        public bool IsGroup
        {
            // Reports that this control is a single element, not a container.
            get { return false; }
        }

        /// <summary>
        /// Bounds for a control group
        /// </summary>
        /// <returns>Rect containing bounds</returns>
        public Rect Bounds
        {
            get
            {
                CalculateBounds();

                return m_Bounds;
            }
        }

        /// <summary>
        /// Collection of this controls children.  Only needed for grouping.
        /// </summary>
        public UIElementCollection Children
        {
            // Returns null because this control has no child elements to group.
            get { return null; }
        }

        /// <summary>
        /// Lazily built from BackColor and kept until BackColorChangedCallback clears it.
        /// </summary>
        public Brush Fill
        {
            get
            {
                if (m_FillBrush == null)
                {
                    m_FillBrush = ControlUtilities.GetSolidColorBrush(BackColor);
                }

                return m_FillBrush;
            }
        }

        /// <summary>
        /// Lazily built from ForeColor; it can instead return the selection brush that
        /// UpdateCaptionStrokeBrush stored, until a callback clears the cache.
        /// </summary>
        public Brush Stroke
        {
            get 
            {
                if (m_StrokeBrush == null)
                {
                    m_StrokeBrush = ControlUtilities.GetSolidColorBrush(ForeColor);
                }

                return m_StrokeBrush; 
            }
        }
        #endregion ICompoundControl Members

        #region IWireFrame Members

        /// <summary>
        /// The Display-based wireframe request leaves this control unchanged; it is switched only
        /// through EnableWireframe and DisableWireframe.
        /// </summary>
        public void ApplyWireframe(bool isWireframe, Display display)
        {
            //Don't apply to this control.
        }

        /// <summary>
        /// Records the source, and returns early if that source was already on. Visuals change only
        /// on the move from no source to some source. For example, enabling
        /// ObjectConnectionWireframe and then GroupAnimationWireframe sets both flags, but only the
        /// first call touches the visuals.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            bool isWireframed = IsWireframed();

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

            // Event if wireframe is not applied, still need to keep track of
            // the correct wireframe value.
            if (IsWireframed() && !isWireframed)
            {
                // Shows a black outline with the text hidden. A solid background turns
                // transparent; any other background has its collapsed rectangle made visible so
                // the outline can appear.
                _rectangle.Stroke = ControlUtilities.BlackBrush;

                if (FrameworkUtils.QuickStringEquals(BackStyle, "solid", true))
                {
                    _rectangle.Fill = ControlUtilities.TransparentBrush;
                }
                else
                {
                    _rectangle.Visibility = Visibility.Visible;
                }

                _textBlock.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears one source's flag and restores the visuals only once the last source is cleared.
        /// SetBackGround then re-applies the fill and visibility rules that EnableWireframe
        /// changed.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            bool isWireframed = IsWireframed();

            if (!isWireframed) 
            {   
                return;
            }

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                m_objectWireframe = false;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                m_objectAnimationWireframe = false;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                m_groupAnimationWireframe = false;
            }

            // Event if wireframe is not applied, still need to keep track of
            // the correct wireframe value.
            if (!IsWireframed() && isWireframed)
            {
                _rectangle.Stroke = ControlUtilities.TransparentBrush;
                _textBlock.Visibility = Visibility.Visible;
                SetBackGround();
            }
        }

        public bool IsWireframed()
        {
            return m_objectWireframe ||
                   m_objectAnimationWireframe ||
                   m_groupAnimationWireframe;
        }

        #endregion
        
        #region InterfaceImplementments

        public double CharHeight { get; set; }

        public double CharWidth { get; set; }

        /// <summary>
        /// Standard dispose pattern; it unregisters this control from BlinkTimer once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !m_Disposed)
            {
                BlinkTimer.Remove(this);

                m_Disposed = true;
            }
        }

        /// <summary>
        /// Accepts only the "Caption" property name, matched case-insensitively, and ignores
        /// everything while WallPaper is set.
        /// </summary>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            if (WallPaper) return; 

            if (String.Compare("Caption", strPropertyName, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                if (!SizeToFit)
                {
                    // Assigning a value equal to the current Caption raises no change callback, so
                    // no layout happens.
                    Caption = strNewValue;
                }
                else
                {
                    // The flag must be set before the assignment so the callback's SetText takes
                    // the reduced path and keeps the existing scaling.
                    m_SizeToFitDisabled = true;
                    Caption = strNewValue;
                }
            }
        }

        #endregion

        #region IBlinkable Members

        /// <summary>
        /// Alternates the foreground between the brushes cached by UpdateCaptionStrokeBrush.
        /// </summary>
        public void OnBlink(bool blinkOn)
        {
            if (_textBlock != null)
            {
                _textBlock.Foreground = blinkOn ? m_StrokeBrush : m_StrokeOffBrush;
            }
        }

        #endregion

        #region Alignment handling

        /// <summary>
        /// Matches the prefix top/middle/bottom and the suffix Left/Center/Right,
        /// case-insensitively; an unmatched or empty value leaves 0. Example: MiddleCenter with a
        /// 100x40 box and 60x20 text gives top 10 and left 20. Text larger than the box gives
        /// negative offsets.
        /// </summary>
        public static void HandleAlignment(string alignment, out double top, out double left, double textActualHeight, double textActualWidth, double height, double width)
        {
            top = 0;
            left = 0;
            // Alignment values are one of following {TopLeft, MiddleLeft, BottomLeft, TopCenter, MiddleCenter, BottomCenter, TopRight, MiddleRight, BottomRight}. So only 1 case will be true.
            if (!string.IsNullOrEmpty(alignment))
            {
                if (alignment.StartsWith("top", StringComparison.OrdinalIgnoreCase)) 
                {
                    top = 0;
                }
                else if (alignment.StartsWith("middle", StringComparison.OrdinalIgnoreCase)) 
                {
                    top = ((height - textActualHeight) / 2);
                }
                else if (alignment.StartsWith("bottom", StringComparison.OrdinalIgnoreCase)) 
                {
                    top = height - textActualHeight;
                }

                if (alignment.EndsWith("Left", StringComparison.OrdinalIgnoreCase))
                {
                    left = 0;
                }
                else if (alignment.EndsWith("Center", StringComparison.OrdinalIgnoreCase))
                {
                    left = ((width - textActualWidth) / 2);
                }
                else if (alignment.EndsWith("Right", StringComparison.OrdinalIgnoreCase))
                {
                    left = width - textActualWidth;
                }
            }
        }

        #endregion
        #endregion
    }
}
