/*
 * Base for controls that show one tag value as text. Assigning DisplayValue, from OnValueChanged
 * or elsewhere, runs the subclass's ConvertToDisplayFormat, which fills DisplayText. Three
 * independent flags record wireframe requests from the connection, object-animation and
 * group-animation sources. EnableWireframe and DisableWireframe call the abstract EnableWireFrame
 * and DisableWireFrame hooks only when the combined state flips. HandleAppearing turns the string
 * colour, font and style settings into control properties, and subclasses call it once their
 * template parts exist. A "Tooltip" string update creates and attaches a tooltip on first use and
 * reuses it after that.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Util;


namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Defines a lockdown base class for all display controls, such as NumericDisplay, StringDisplay,AdvancedAnimatedControl, etc
    /// </summary>
    public abstract class DisplayControl : Control, ITagValueUpdateSubscriber, ICompoundControl, IWireframe, IStringValueUpdateSingleStateSubscriber
    {
        /// <summary>
        /// Registered with no metadata, so the value is false until set;
        /// NumericControl.OnValueChanged returns early while it is true and ignores tag updates.
        /// </summary>
        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool), typeof(DisplayControl), null);

        /// <summary>
        /// Matched case-insensitively in OnValueChanged(string, string); updates for any other
        /// property name are ignored.
        /// </summary>
        protected const string TOOLTIP_PROPERTY = "Tooltip";

        //Support for wireframe mechanism
        protected bool m_objectWireframe;
        /// <summary>
        /// Each source has its own flag, set and cleared independently; the control counts as
        /// wireframed while any one of the three is true.
        /// </summary>
        protected bool m_objectAnimationWireframe;
        protected bool m_groupAnimationWireframe;

        /// <summary>
        /// Raw justification text; the constructor sets only this, so m_justificationType keeps the
        /// enum's default value until the Justification setter runs.
        /// </summary>
        protected string m_justification;
        protected TextAlignment m_justificationType;

        /// <summary>
        /// Starts empty, which IsRequireConnection reads the first time it is asked.
        /// </summary>
        protected string m_displayValue = string.Empty;

        /// <summary>
        /// Set by HandleAppearing when CharHeight or CharWidth is non-zero; subclasses read it to
        /// decide whether to scale their text.
        /// </summary>
        protected bool m_ifNeedScale = false;

        /// <summary>
        /// Called only on transitions between no wireframe source and at least one, never once per
        /// source request.
        /// </summary>
        protected abstract void EnableWireFrame();
        protected abstract void DisableWireFrame();

        /// <summary>
        /// Runs on every DisplayValue assignment, including null and repeats of the same value.
        /// </summary>
        protected abstract void ConvertToDisplayFormat();

        public abstract string DisplayText
        {
            get;
            set;
        }

        #region Constructor/Destructor
        public DisplayControl()
            : base()
        {
            // Default text "Right"; a null or empty Justification value also falls back to it.
            m_justification = TextAlignment.Right.ToString();
        }
        #endregion

        #region Public methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // here we can do a quick hit test so that the tooltip will 
            // show up initially if the app is started with the cursor 
            // already over a control
            ControlUtilities.HandleHitTestForTooltip(this);
        }
        #endregion
        #region Protected methods
        /// <summary>
        /// With a TransformGroup render transform, only its first child is used: the four corners
        /// of the Width by Height box are mapped through that MatrixTransform's matrix. If the
        /// first child is any other transform, the empty Rect is returned. Without a
        /// TransformGroup, the Canvas position is used; for example Left 10, Top 20, Width 50 and
        /// Height 30 give Rect(10, 20, 50, 30).
        /// </summary>
        protected virtual Rect CalculateBounds()
        {
            Rect boundingBox = new Rect();
            if (GetValue(RenderTransformProperty) is TransformGroup transformGroup)
            {
                if (transformGroup.Children[0] is MatrixTransform matrixTransform)
                {
                    List<Point> points = new List<Point>();
                    points.Add(new Point(0, 0));
                    points.Add(new Point(0, Height));
                    points.Add(new Point(Width, Height));
                    points.Add(new Point(Width, 0));

                    boundingBox = ControlUtilities.GetBounds(points, matrixTransform.Matrix);
                }
            }
            else
            {
                double x = (double)GetValue(Canvas.LeftProperty);
                double y = (double)GetValue(Canvas.TopProperty);

                boundingBox = new Rect(x, y, Width, Height);
            }

            return boundingBox;
        }

        /// <summary>
        /// Subclasses call this after their template is applied. Foreground is always set, but
        /// Background only when BackStyle is exactly "solid" under an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        protected virtual void HandleAppearing()
        {
            // Change the color of the DisplayControl classes
            Foreground = ControlUtilities.GetSolidColorBrush(ForeColor);
            if (BackStyle != null && BackStyle.Equals("solid", StringComparison.Ordinal))
            {
                Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
            //Handle Font styles
            if (FontFamily != null)
            {
                // A font family missing from the supported list is replaced by the list's first
                // entry.
                int fontIndex = Array.IndexOf(ControlUtilities.SUPPORT_FONT_TYPE, FontFamily);
                if (fontIndex < 0)
                {
                    FontFamily = ControlUtilities.SUPPORT_FONT_TYPE[0];
                }
            }

            // Italic and Bold only switch the styles on; a false flag leaves any existing style as
            // it is.
            if (Italic)
            {
                this.FontStyle = FontStyles.Italic;
            }

            if (Bold)
            {
                this.FontWeight = FontWeights.Bold;
            }

            //Handle Font Size
            FontSize /= ControlUtilities.FONT_SIZE_SCALE_FACTOR;

            // A non-zero value in either dimension marks the text for scaling in subclasses.
            if (CharHeight != 0 || CharWidth != 0)
            {
                m_ifNeedScale = true;
            }
           }
        #endregion
        #region Public properties
        public string BackColor
        {
            get;
            set;
        }

        public string BackStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The setter parses case-insensitively and swallows parse errors. Text that does not parse
        /// is still stored, while m_justificationType keeps its previous value.
        /// </summary>
        public string Justification
        {
            get
            {
                return m_justification;
            }
            set
            {
                m_justification = string.IsNullOrEmpty(value) ? TextAlignment.Right.ToString() : value;

                try
                {
                    m_justificationType = (TextAlignment)Enum.Parse(typeof(TextAlignment), m_justification, true);
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }

        /// <summary>
        /// Each assignment reformats through ConvertToDisplayFormat; subclasses treat null or empty
        /// as a missing value.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                return m_displayValue;
            }
            set
            {
                m_displayValue = value;
                ConvertToDisplayFormat();
            }
        }

        public bool Bold
        {
            get;
            set;
        }

        public bool Italic
        {
            get;
            set;
        }

        public bool Underline
        {
            get;
            set;
        }

        public bool Strikethrough
        {
            get;
            set;
        }

        public int CharHeight
        {
            get;
            set;
        }

        public int CharWidth
        {
            get;
            set;
        }

        public string ForeColor
        {
            get;
            set;
        }

        public string ConnectionName
        {
            get;
            set;
        }

        public bool WallPaper
        {
            get
            {
                return (bool)GetValue(WallPaperProperty);
            }
            set
            {
                SetValue(WallPaperProperty, value);
            }
        }

        #endregion

        #region ITagValueUpdateSubscriber Members
        /// <summary>
        /// The method called when OPC tag states change.
        /// </summary>
        /// <param name="dataItems">The collection containing the state information for the OPC resources.</param>
        public virtual void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // The item is looked up by ConnectionName. Only a non-null value with good quality
            // updates DisplayValue; otherwise the last value stays on screen. NumericControl
            // overrides this to clear the value instead.
            ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, ConnectionName);
            if (item != null && item.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && item.Value != null)
            {
                DisplayValue = item.Value.ToString();
            }
        }

        private bool? m_isRequiredConnection = null;
        /// <summary>
        /// Computed on the first read and cached: true when DisplayValue is empty at that moment.
        /// Later DisplayValue changes do not alter the answer.
        /// </summary>
        public virtual bool IsRequireConnection
        {
            get
            {
                if (!m_isRequiredConnection.HasValue)
                {
                    m_isRequiredConnection = string.IsNullOrEmpty(DisplayValue);
                }
                return m_isRequiredConnection.Value;
            }
        }
        #endregion

        #region ICompoundControl Members

        /// <summary>
        /// A display control is not a group, so it has no children.
        /// </summary>
        public UIElementCollection Children
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Recomputed through CalculateBounds on every read, so it follows current transforms and
        /// positions.
        /// </summary>
        public Rect Bounds
        {
            get
            {
                return CalculateBounds();
            }
        }

        public bool IsGroup
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Null when the background is not a SolidColorBrush; Stroke works the same way with the
        /// foreground.
        /// </summary>
        public Brush Fill
        {
            get
            {
                return Background as SolidColorBrush;
            }
        }

        public Brush Stroke
        {
            get
            {
                return Foreground as SolidColorBrush;
            }
        }

        public void ApplyWireframe(bool isWireframe, Display display)
        {
        }
        #endregion
        #region IWireframe members

        protected ToolTip ToolTip
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the flag for the given source and returns early if it was already set. The hook
        /// runs only when the control goes from no sources to one. For example, enabling the
        /// connection source first calls EnableWireFrame; enabling group animation afterwards only
        /// sets its flag.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // Save the current state of wiredframe in this control
            bool previousWireframeState = IsWireframed();

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                {
                    return;
                }

                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                {
                    return;
                }

                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                {
                    return;
                }

                m_groupAnimationWireframe = true;
            }

            if (IsWireframed() && (previousWireframeState == false))
            {
                EnableWireFrame();
            }
        }

        /// <summary>
        /// Returns at once when no source is set, then clears the given source. The hook runs only
        /// when the last flag is cleared: with connection and object-animation both set, clearing
        /// the connection source leaves the wireframe on. A source value matching none of the three
        /// changes nothing.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Save the current state of wiredframe in this control
            bool previousWireframeState = IsWireframed();

            if (!previousWireframeState)
            {
                // There is no wireframe in this control,
                // we don't need to do anything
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

            if (!IsWireframed() && (previousWireframeState == true))
            {
                DisableWireFrame();
            }
        }

        public bool IsWireframed()
        {
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        #endregion


        #region IStringValueUpdateSingleStateSubscriber

        /// <summary>
        /// The tooltip is created and registered with ToolTipService on the first "Tooltip" update;
        /// later updates only replace its content.
        /// </summary>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            if (string.Compare(strPropertyName, TOOLTIP_PROPERTY, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                if (ToolTip == null)
                {
                    ToolTip = new ToolTip();
                    ToolTipService.SetToolTip(this, ToolTip);
                }

                ToolTip.Content = strNewValue;
            }
        }
        #endregion
    }
}
