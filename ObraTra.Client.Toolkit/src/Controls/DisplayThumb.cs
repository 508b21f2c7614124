/*
 * A button that shows a small picture of a Display and, while the pointer is over that picture, a
 * larger DisplayThumbPreview beside it. OnApplyTemplate finds the template parts, passes Dock to
 * the preview, sizes the image and wires up hover and image-failure handling. On Loaded the
 * control forces its template, loads the thumbnail and hands its Display to the preview. After the
 * first layout pass it tells the preview its rendered size, which the preview needs to place
 * itself.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using ObraTra.Client.Toolkit.Controls.Drawers.Data;

namespace ObraTra.Client.Toolkit.Controls
{
    public class DisplayThumb : ButtonBase
    {
        #region - Fields -

        internal const string RootElement = "RootElement";
        internal const string DisplayThumbBorder = "DisplayThumbBorder";
        internal const string DisplayThumbImage = "DisplayThumbImage";
        internal const string DisplayPreview = "DisplayPreview";

        internal FrameworkElement _root;
        internal Border _displayThumbBorder;
        internal Image _displayThumbImage;
        internal DisplayThumbPreview _displayPreview;

        #endregion

        #region INITIALIZATION

        public DisplayThumb()
        {
            // Makes the theme style for DisplayThumb apply to this control.
            DefaultStyleKey = typeof(DisplayThumb);
            Display = new Display();

            Loaded += DisplayThumb_Loaded;
            LayoutUpdated += DisplayThumb_LayoutUpdated;
        }

        private void DisplayThumb_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            // Prefers the thumbnail over the preview and the full source. For example, with
            // Thumbnail null and Preview "a.png", "a.png" is loaded. If all three paths are null,
            // the Uri constructor throws.
            string _sourceUri = Display.Thumbnail ?? Display.Preview ?? Display.Source;
            Uri imageUri = new Uri(_sourceUri, UriKind.RelativeOrAbsolute);
            // A relative path is resolved against the host source; an absolute path stays as it
            // is.
            _displayThumbImage.Source = new BitmapImage(new Uri(Application.Current.Host.Source, imageUri));
            // The preview gets the same Display instance, not a copy.
            _displayPreview.Display = Display;
        }

        public DisplayThumb(Display display)
        {
            DefaultStyleKey = typeof(DisplayThumb);
            Display = display;

            Loaded += DisplayThumb_Loaded;
            LayoutUpdated += DisplayThumb_LayoutUpdated;
        }

        private void DisplayThumb_LayoutUpdated(object sender, EventArgs e)
        {
            // This takes the size from the first layout pass and then unsubscribes, so later
            // resizes never reach the preview. It needs the DisplayPreview template part, or it
            // dereferences null.
            _displayPreview.ThumbSize = new Size(ActualWidth, ActualHeight);
            LayoutUpdated -= DisplayThumb_LayoutUpdated;
        }

        #endregion

        #region OVERRIDES

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _root = GetTemplateChild(RootElement) as FrameworkElement;

            // Without a RootElement part, no other part is looked up and no sizing or hover
            // handling is set up.
            if (_root != null)
            {
                _displayThumbBorder = GetTemplateChild(DisplayThumbBorder) as Border;
                _displayThumbImage = GetTemplateChild(DisplayThumbImage) as Image;
                _displayPreview = GetTemplateChild(DisplayPreview) as DisplayThumbPreview;

                // Dock is copied only here, so changing Dock after the template is applied does
                // not reach the preview.
                _displayPreview.Dock = Dock;

                // The image fills the space left inside the margin and border. For example, Width
                // 100, ThumbMargin 5 on each side and BorderThickness 1 on each side give 100 - 5
                // - 5 - 1 - 1 = 88. When Width is unset it is NaN, so the result is NaN, which
                // means automatic sizing.
                _displayThumbImage.Width = Width -
                                      ThumbMargin.Left -
                                      ThumbMargin.Right -
                                      BorderThickness.Left -
                                      BorderThickness.Right;

                _displayThumbImage.Height = Height -
                                       ThumbMargin.Top -
                                       ThumbMargin.Bottom -
                                       BorderThickness.Top -
                                       BorderThickness.Bottom;

                // If the picture cannot be loaded, blank.jpg from the toolkit assembly's resources
                // is shown instead.
                _displayThumbImage.ImageFailed += (a, b) =>
                                            {
                                                var blankImage = new BitmapImage();
                                                blankImage.BeginInit();
                                                blankImage.StreamSource = Application.GetResourceStream(new Uri("ObraTra.Client.Toolkit;Component/Resources/blank.jpg", UriKind.Relative)).Stream;
                                                blankImage.EndInit();
                                                _displayThumbImage.Source = blankImage;
                                            };

                // Hovering over the image, not the whole button, shows and hides the preview.
                _displayThumbImage.MouseEnter += (a, b) => _displayPreview.Show();
                _displayThumbImage.MouseLeave += (a, b) => _displayPreview.Hide();
            }
        }

        #endregion

        #region UI EVENT HANDLERS

        /// <summary>
        /// Shows the current thumbnail source in an OK-only DialogBox at a fixed 400 by 350 size.
        /// </summary>
        private void DisplayThumb_Click(object sender, RoutedEventArgs e)
        {
            var thumbnailImage = new Image();
            thumbnailImage.Source = _displayThumbImage.Source;
            thumbnailImage.Width = 400d;
            thumbnailImage.Height = 350d;
            var displayThumbnail = new DialogBox(thumbnailImage, MessageType.None, DialogBoxButtons.Ok);
            displayThumbnail.Show();
        }

        #endregion

        #region - Properties -

        public int Index { get; set; }
        /// <summary>
        /// This is read only when the template is applied.
        /// </summary>
        public Dock Dock { get; set; }
        /// <summary>
        /// The parameterless constructor gives an empty Display with every path null, so a thumb
        /// created from markup sets its Display before it loads.
        /// </summary>
        public Display Display { get; set; }

        #endregion

        #region DEPENDENCY PROPERTIES

        [Description("Gets or sets the margin for thumbnail.")]
        public Thickness ThumbMargin
        {
            get { return (Thickness)GetValue(ThumbMarginProperty); }
            set { SetValue(ThumbMarginProperty, value); }
        }

        /// <summary>
        /// Null metadata leaves the default as a Thickness of zero on every side, so by default
        /// only BorderThickness is taken off the image size.
        /// </summary>
        public static readonly DependencyProperty ThumbMarginProperty =
            DependencyProperty.Register("ThumbMargin", typeof(Thickness), typeof(DisplayThumb), null);

        #endregion
    }
}
