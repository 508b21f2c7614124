using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Interop;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Picture element for a display area: fetches a PNG from the server by name and shows it
    /// aligned, clipped or stretched, with blinking and an outline mode driven by three independent
    /// wireframe flags.
    /// </summary>
    [TemplatePart(Name = "RootElement", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "ImageElement", Type = typeof(Image))]
    public class ImageControl : Control, IWireframe, IDisposable, IBlinkable, ICompoundControl
    {
        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool),
                typeof(ImageControl), null);
        
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(string),
                typeof(ImageControl), null);
        
        public static readonly DependencyProperty AlignmentProperty =
            DependencyProperty.Register("Alignment", typeof(string),
                typeof(ImageControl), null);
        
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof(bool),
                typeof(ImageControl), null);
        
        public static readonly DependencyProperty BlinkProperty =
            DependencyProperty.Register("Blink", typeof(bool),
                typeof(ImageControl), new PropertyMetadata(BlinkTimer.BlinkChanged));
        
        public static readonly DependencyProperty DisplayAreaWidthProperty =
            DependencyProperty.Register("DisplayAreaWidth", typeof(double),
                typeof(ImageControl), null);
        
        public static readonly DependencyProperty DisplayAreaHeightProperty =
            DependencyProperty.Register("DisplayAreaHeight", typeof(double),
                typeof(ImageControl), null);

        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        /// <summary>
        /// Assigned in OnApplyTemplate; every method that touches it runs only after the template
        /// is applied.
        /// </summary>
        Image m_rootImage;
        Canvas m_rootElement;
        string strHost;
        string strVDir;
        string strArea;
        string m_CurrentSource;
        Display m_ParentDisplay;
        bool m_objectWireframe;
        bool m_objectAnimationWireframe;
        bool m_groupAnimationWireframe;
        Rectangle m_wireframe;
        bool m_Disposed;
        List<System.Windows.Point> m_PointsForBounds;

        /// <summary>
        /// Constructor for the image control, setting the style
        /// and initializing event handlers if not in design mode.
        /// </summary>
        public ImageControl()
        {
            DefaultStyleKey = typeof(ImageControl);
            this.Loaded += new RoutedEventHandler(ImageControl_Loaded);
            
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Host, directory and area are captured once at construction, so the image URL
                // uses the display that was current on this thread when the control was built.
                m_ParentDisplay = DisplayManager.Current.CurrentThreadDisplay;
                strHost = FrameworkUtils.GetHost();
                strVDir = FrameworkUtils.GetVirtualDirectory();
                strArea = m_ParentDisplay.AreaName; // do not delete - this is needed for VPIE when downloading fonts and images
            }
        }

        /// <summary>
        /// Loaded event handler, setting name for the
        /// image that is part of the control, setting
        /// wireframing and updating the image.
        /// </summary>
        /// <param name="sender">The image control</param>
        /// <param name="e">Not used</param>
        void ImageControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The template is applied first so that the image and root canvas exist before the
            // image is updated or outlined.
            ApplyTemplate();

            if (m_rootImage != null)
            {
                //NOTE: Releases prior to 2.50.2.0 assigned the same image name to all instances of
                //the image control.  This worked up until CoPilot 2.50.1 because there was no code
                //in Silverlight that looked up images by control name.  However beginning with CoPilot
                //2.50.2 support was added to retrieve animation independent from visibility state.  This
                //will not work in Silverlight if multiple images have the same name so the code below was
                //added to ensure all image instances have a unique name.
                UpdateImage();

                if (!string.IsNullOrEmpty(Name))
                {
                    // Appends the control name so each instance's image element gets a distinct
                    // name. A second Loaded event would append the suffix again.
                    m_rootImage.Name = m_rootImage.Name + "_" + Name;
                }
            }

            // Wireframing requested before load could not draw, because the root canvas did not
            // exist yet, so it is applied here.
            if (IsWireframed())
            {
                WireframeControl();
            }
        }

        /// <summary>
        /// Method that is invoked when the control is being placed 
        /// into a control tree of a specific window.
        /// Used for getting handles to the root element,
        /// the image element which is the actual image, and
        /// registering event handlers.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate(); // call required by Silverlight when overriding

            m_rootImage = (Image)this.GetTemplateChild("ImageElement");
            // The root must be a Canvas. Any other type leaves this null, and outlining then does
            // nothing.
            m_rootElement = this.GetTemplateChild("RootElement") as Canvas;

            // Handlers are attached on every template application. If the template were applied
            // twice, each event would run its handler twice.
            m_rootImage.ImageFailed += new EventHandler<ExceptionRoutedEventArgs>(RootImageDownloadFailed);
        }

        /// <summary>
        /// Method for updating the image.  Sets the 
        /// image source, and handles rendering of
        /// the image using stretch, resize etc.
        /// Also takes the alignment of the image 
        /// into account.
        /// </summary>
        public void UpdateImage()
        {
            // Before the template is applied this does nothing. The Loaded handler calls it again
            // once the template exists.
            if (m_rootImage != null)
            {
                if (!string.IsNullOrEmpty(Source))
                {
                    RectangleGeometry rg = new RectangleGeometry();
                    bool sourceChanged = false;

                    // A new download starts only when the name changes. Repeated calls with the
                    // same name just re-run layout.
                    if (m_CurrentSource != Source)
                    {
                        sourceChanged = true;
                        m_CurrentSource = Source;

                        string imageUrl;
                        if (!string.IsNullOrEmpty(strVDir))
                        {
                            // A directory ending in a single trailing slash is reduced to the text
                            // before its first slash, so the URL gets no doubled slash. For
                            // example "vp/" becomes "vp".
                            if (strVDir.IndexOf("/", StringComparison.Ordinal) == (strVDir.Length - 1))
                            {
                                strVDir = strVDir.Split('/')[0];
                            }
                            imageUrl = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}/{1}/Raml/{2}/images/{3}.png", strHost, strVDir, strArea, Source);
                        }
                        else
                        {
                            imageUrl = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}/Raml/{1}/images/{2}.png", strHost, strArea, Source);
                        }
                        
                        // WPF reports the end of the download on the bitmap.
                        BitmapImage source = new BitmapImage(new Uri(imageUrl, UriKind.Absolute));
                        source.DownloadCompleted += new EventHandler(RootImageDownloadOpened);

                        m_rootImage.Source = source;
                    }

                    // Any clip from an earlier layout is dropped here, then rebuilt below for the
                    // current mode.
                    m_rootImage.Clip = null;

                    if (Stretch)
                    {
                        m_rootImage.Stretch = System.Windows.Media.Stretch.Fill;
                        // The image fills the area inside the border. For example, Width 100 with
                        // left and right borders of 2 gives 96. Width must be set; with an unset
                        // (NaN) Width the result is NaN.
                        m_rootImage.Width = Width - BorderThickness.Left - BorderThickness.Right;
                        m_rootImage.Height = Height - BorderThickness.Top - BorderThickness.Bottom;
                        m_rootImage.SetValue(Canvas.TopProperty, 0.0);
                        m_rootImage.SetValue(Canvas.LeftProperty, 0.0);
                    }
                    else
                    {
                        m_rootImage.ClearValue(Image.WidthProperty);
                        m_rootImage.ClearValue(Image.HeightProperty);
                        m_rootImage.Stretch = System.Windows.Media.Stretch.None;

                        // While the new bitmap has no pixel size yet, a zero clip hides it so it
                        // never flashes at the wrong offset. The DownloadCompleted handler lays it out
                        // once the size is known.
                        if (sourceChanged && ((BitmapImage)m_rootImage.Source).IsDownloading)
                        {
                            rg.Rect = new Rect(0, 0, 0, 0);
                            m_rootImage.Clip = rg;

                            // If image is not streteched and source is changed
                            // only clear the clipping region.
                            // Image.ActualWidth/Height will be 0 until the image is 
                            // fully downloaded and returned by the server.
                            // When the image is downloaded the OpenImage event
                            // will be raised.
                        }
                        else
                        {
                            UpdateWithRootImageActualSize();
                        }
                    }

                    // Mirrors the control's own visibility. While outlined, the image stays
                    // collapsed.
                    m_rootImage.Visibility = IsWireframed() ? System.Windows.Visibility.Collapsed : Visibility;
                }
                else
                {
                    // Clearing the remembered name means that setting the same name again later
                    // triggers a fresh download.
                    m_CurrentSource = string.Empty;
                    m_rootImage.ClearValue(Image.SourceProperty);
                    m_rootImage.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        void RootImageDownloadOpened(object sender, EventArgs e)
        {
            // Added this event handler to ensure that the offset and clipping region
            // are correct after image has been fully downloaded.
            UpdateWithRootImageActualSize();
        }

        void RootImageDownloadFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Reports the failure to the status bar only; the broken image stays in place.
            DisplayManager.Current.StatusBar.WriteWarningMessage("Failed to download image: " + this.Source, e.ErrorException.Message);
        }

        /// <summary>
        /// Aligns and clips an unstretched image inside the bordered area. Returns false, with
        /// nothing changed, until the bitmap reports a nonzero pixel size.
        /// </summary>
        bool UpdateWithRootImageActualSize()
        {
            bool imageLoaded = false;
            BitmapImage bi = m_rootImage.Source as BitmapImage;
            if (bi != null)
            {
                // The pixel size is only known once the image has been downloaded,
                // so alignment and clipping are only applied when it is available.
                if (bi.PixelHeight > 0 && bi.PixelWidth > 0)
                {
                    imageLoaded = true;
                    if (!Stretch)
                    {
                        // The display-area properties are refreshed from the current size on every
                        // layout, so they always follow Width and Height.
                        DisplayAreaHeight = Height - BorderThickness.Top - BorderThickness.Bottom;
                        DisplayAreaWidth = Width - BorderThickness.Left - BorderThickness.Right;

                        double top = 0;
                        double left = 0;
                        Text.HandleAlignment(Alignment, out top, out left, bi.PixelHeight, bi.PixelWidth, DisplayAreaHeight, DisplayAreaWidth);

                        m_rootImage.SetValue(Canvas.TopProperty, top);
                        m_rootImage.SetValue(Canvas.LeftProperty, left);

                        // Clipping happens from topleft corner regardless of offset of image
                        // therefore we need to also apply and offset to the clipping region.
                        // Calculation of clippingrectangle happens in the coordinate system
                        // of the canvas and not the image, so we need to reverse the x,y offset.
                        if (bi.PixelHeight > DisplayAreaHeight || bi.PixelWidth > DisplayAreaWidth)
                        {
                            RectangleGeometry rg = new RectangleGeometry();
                            // The clip is in image coordinates, so the canvas offset is negated.
                            // For example, centring a 200-wide image in a 100-wide area gives left
                            // -50 and a clip starting at x = 50 that is 100 wide.
                            rg.Rect = new Rect(-left, -top, DisplayAreaWidth, DisplayAreaHeight);
                            m_rootImage.Clip = rg;
                        }
                        else
                        {
                            // An image that fits needs no clip. A stale clip from a larger image
                            // is removed here.
                            m_rootImage.Clip = null;
                        }
                    }

                    m_rootImage.Visibility = IsWireframed() ? System.Windows.Visibility.Collapsed : Visibility;
                }
            }
            return imageLoaded;
        }

        /// <summary>
        /// Property for the width of the display area.
        /// </summary>
        public double DisplayAreaWidth
        {
            get { return (double)GetValue(DisplayAreaWidthProperty); }
            set { SetValue(DisplayAreaWidthProperty, value); }
        }

        /// <summary>
        /// Property for the height of the display area.
        /// </summary>
        public double DisplayAreaHeight
        {
            get { return (double)GetValue(DisplayAreaHeightProperty); }
            set { SetValue(DisplayAreaHeightProperty, value); }
        }

        /// <summary>
        /// Property for the name of the image
        /// </summary>
        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Property for stretching the image to the control size
        /// </summary>
        public bool Stretch
        {
            get { return (bool)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// Property for Blink
        /// </summary>
        public bool Blink
        {
            get { return (bool)GetValue(BlinkProperty); }
            set 
            { 
                // Registration with the blink timer follows the value (BlinkTimer.BlinkChanged).
                SetValue(BlinkProperty, value);
            }
        }

        /// <summary>
        /// Property for Alignment
        /// </summary>
        public string Alignment
        {
            get { return (string)GetValue(AlignmentProperty); }
            set 
            { 
                SetValue(AlignmentProperty, value);
            }
        }

        /// <summary>
        /// Enable wireframing
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // The outline is shown while any of the three sources requests it. Only the
            // transitions between none and some redraw the control.
            bool wasWireframed = IsWireframed();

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

            if (IsWireframed() && !wasWireframed)
            {
                WireframeControl();
            }
        }

        /// <summary>
        /// Disable wireframing
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            bool wasWireframed = IsWireframed();

            // When nothing is outlined there is no flag to clear, so the call returns early.
            if (!wasWireframed)
                return;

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

            if (!IsWireframed() && wasWireframed)
            {
                UnWireFrameControl();
            }
        }

        /// <summary>
        /// Method for getting wireframe status.
        /// </summary>
        /// <returns>true if control is wireframed, otherwise false</returns>
        public bool IsWireframed()
        {
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        #region IDisposable Members
        /// <summary>
        /// Method that gets called when object is disposed
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This object has been manually disposed
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method for disposing the control.
        /// </summary>
        /// <param name="disposing">Has the Dispose-method been called by Dispose()??</param>
        protected virtual void Dispose(bool disposing)
        {
            // Ensure it is not called more than once
            if (disposing && !m_Disposed)
            {
                // The control must leave the blink timer, or the timer keeps calling it after
                // disposal.
                BlinkTimer.Remove(this);

                // Object disposed
                m_Disposed = true;
            }
        }
        #endregion

        #region IBlinkable Members

        /// <summary>
        /// On Blink event handler, used for Blinking
        /// Enables or disabled visibility of this component
        /// </summary>
        /// <param name="blinkOn">Should we turn blink on</param>
        public void OnBlink(bool blinkOn)
        {
            if (null != m_rootImage)
            {
                // Blinking changes opacity, not visibility, so it does not conflict with outlining
                // or the Visibility sync.
                m_rootImage.Opacity = BlinkTimer.GetOpacity(blinkOn);
            }
        }

        #endregion
        
        /// <summary>
        /// Method for wireframing the control.
        /// </summary>
        void WireframeControl()
        {
            if (m_rootElement != null)
            {
                if (m_wireframe == null)
                {
                    // Draw a wireframe above the image.
                    m_wireframe = new Rectangle();
                    // The rectangle is sized once, when it is first created. Later size changes
                    // are not applied to it.
                    m_wireframe.Width = Width;
                    m_wireframe.Height = Height;
                    m_wireframe.Fill = ControlUtilities.TransparentBrush;
                    m_wireframe.Stroke = ControlUtilities.BlackBrush;
                    m_rootElement.Children.Add(m_wireframe);
                }

                // This assumes m_rootImage is set whenever m_rootElement is, which OnApplyTemplate
                // guarantees, because it reads the image before the root.
                m_rootImage.Visibility = Visibility.Collapsed;
                m_wireframe.Visibility = Visibility.Visible;
            }
        }

        void UnWireFrameControl()
        {
            if (m_rootImage != null)
            {
                m_rootImage.Visibility = Visibility.Visible;
            }

            if (m_wireframe != null)
            {
                m_wireframe.Visibility = Visibility.Collapsed;
            }
        }


        #region ICompoundControl Members

        /// <summary>
        /// Images are not composite controls
        /// </summary>
        public UIElementCollection Children
        {
            get { return null; }
        }

        /// <summary>
        /// Get the bounds of this component
        /// </summary>
        public Rect Bounds
        {
            get 
            {
                // The corner points are cached on first use, so size changes made later are not
                // reflected in the bounds.
                if (null == m_PointsForBounds)
                {
                    m_PointsForBounds = new List<System.Windows.Point>();
                    m_PointsForBounds.Add(new System.Windows.Point(0, 0));
                    m_PointsForBounds.Add(new System.Windows.Point(0, this.Height));
                    m_PointsForBounds.Add(new System.Windows.Point(this.Width, this.Height));
                    m_PointsForBounds.Add(new System.Windows.Point(this.Width, 0));
                }

                return ControlUtilities.CalculateBounds(m_PointsForBounds, this);
            }
        }

        /// <summary>
        /// Image controls are not grouping / composite controls
        /// </summary>
        public bool IsGroup
        {
            get { return false; }
        }

        /// <summary>
        /// Fill for Images is same as background
        /// </summary>
        public Brush Fill
        {
            get { return this.Background; }
        }

        /// <summary>
        /// Stroke for Images is same as foreground
        /// </summary>
        public Brush Stroke
        {
            get { return this.Foreground; }
        }

        /// <summary>
        /// Apply wireframe, this is not supported
        /// </summary>
        /// <param name="isWireframe">Should we set wireframe on or off</param>
        public void ApplyWireframe(bool isWireframe, Display display)
        {
            //This functionality is not currently supported
        }

        #endregion
    }
}
