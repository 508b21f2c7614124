/*
 * A popup that shows a larger picture of a Display next to its thumbnail, with a pointer shape on
 * the side named by Dock. OnApplyTemplate looks up the parts, makes one of the four pointer
 * polygons visible and builds a handler that falls back to a blank picture. The Loaded handler
 * then applies the template and loads the preview picture into the brush, attaching that handler.
 * Show places the grid on a canvas relative to the thumbnail, using ThumbSize, and starts the show
 * animation, while Hide collapses the grid. Dock must be set before the template is applied, and
 * Display and ThumbSize must be set before Loaded and Show run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Size = System.Windows.Size;
using ObraTra.Client.Toolkit.Controls.Drawers.Data;

namespace ObraTra.Client.Toolkit.Controls
{
    public class DisplayThumbPreview : Control
    {
        #region Fields

        internal const string RootElement = "RootElement";
        internal const string PreviewGrid = "PreviewGrid";
        internal const string PreviewRectangle = "PreviewRectangle";
        internal const string PreviewImageBrush = "PreviewImageBrush";
        internal const string AnimateShow = "AnimateShow";
        internal const string AnimateHide = "AnimateHide";

        // Pointers
        internal const string TopPolygon = "TopPolygon";
        internal const string RightPolygon = "RightPolygon";
        internal const string BottomPolygon = "BottomPolygon";
        internal const string LeftPolygon = "LeftPolygon";

        internal FrameworkElement _root;
        internal Grid _previewGrid;
        internal Rectangle _previewRectangle;
        internal ImageBrush _previewImageBrush;
        internal Storyboard _animateShow;
        internal Storyboard _animateHide;

        internal FrameworkElement _topPolygon;
        internal FrameworkElement _rightPolygon;
        internal FrameworkElement _bottomPolygon;
        internal FrameworkElement _leftPolygon;

        /// <summary>
        /// This is built in OnApplyTemplate. If it is still null when Loaded attaches it, adding a
        /// null handler does nothing, so no fallback happens.
        /// </summary>
        private EventHandler<ExceptionEventArgs> _previewImageFailed;

        #endregion

        #region - Initialization -

        public DisplayThumbPreview()
        {
            DefaultStyleKey = typeof(DisplayThumbPreview);
            Loaded += DisplayThumbPreview_Loaded;
        }

        private void DisplayThumbPreview_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            // Prefers the preview image over the thumbnail.
            // Display must be assigned before this runs, and at least one path must be set, or
            // this throws.
            var _sourceUri = Display.Preview ?? Display.Thumbnail ?? Display.Source;
            Uri imageUri = new Uri(_sourceUri, UriKind.RelativeOrAbsolute);
            // ApplyTemplate above must have found the PreviewImageBrush part, otherwise this line
            // dereferences null. WPF reports a failed picture on the image, not on the brush.
            var previewImage = new BitmapImage(new Uri(Application.Current.Host.Source, imageUri));
            // Both download and decode failures swap in the blank picture.
            previewImage.DownloadFailed += _previewImageFailed;
            previewImage.DecodeFailed += _previewImageFailed;
            _previewImageBrush.ImageSource = previewImage;
        }

        #endregion

        #region - Properties -

        public int Index { get; set; }
        /// <summary>
        /// The owning thumb sets this after its first layout pass. Until then it is 0 by 0, and
        /// Show places the popup relative to the thumb's top-left corner.
        /// </summary>
        public Size ThumbSize { get; set; }
        public Display Display { get; set; }
        public Dock Dock { get; set; }

        #endregion

        #region OVERRIDES

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _root = GetTemplateChild(RootElement) as FrameworkElement;

            if (_root != null)
            {
                _previewGrid = GetTemplateChild(PreviewGrid) as Grid;
                _previewRectangle = GetTemplateChild(PreviewRectangle) as Rectangle;
                _previewImageBrush = GetTemplateChild(PreviewImageBrush) as ImageBrush;
                _animateShow = GetTemplateChild(AnimateShow) as Storyboard;
                _animateHide = GetTemplateChild(AnimateHide) as Storyboard;

                _topPolygon = GetTemplateChild(TopPolygon) as FrameworkElement;
                _rightPolygon = GetTemplateChild(RightPolygon) as FrameworkElement;
                _bottomPolygon = GetTemplateChild(BottomPolygon) as FrameworkElement;
                _leftPolygon = GetTemplateChild(LeftPolygon) as FrameworkElement;

                // Exactly one pointer polygon is made visible. An unset Dock is Dock.Left, because
                // Left is the enum's zero value. All four polygon parts must exist, or the chosen
                // case dereferences null.
                switch (Dock)
                {
                    case Dock.Top:
                        _topPolygon.Visibility = Visibility.Visible;
                        _rightPolygon.Visibility = Visibility.Collapsed;
                        _bottomPolygon.Visibility = Visibility.Collapsed;
                        _leftPolygon.Visibility = Visibility.Collapsed;
                        break;
                    case Dock.Right:
                        _topPolygon.Visibility = Visibility.Collapsed;
                        _rightPolygon.Visibility = Visibility.Visible;
                        _bottomPolygon.Visibility = Visibility.Collapsed;
                        _leftPolygon.Visibility = Visibility.Collapsed;
                        break;
                    case Dock.Bottom:
                        _topPolygon.Visibility = Visibility.Collapsed;
                        _rightPolygon.Visibility = Visibility.Collapsed;
                        _bottomPolygon.Visibility = Visibility.Visible;
                        _leftPolygon.Visibility = Visibility.Collapsed;
                        break;
                    case Dock.Left:
                        _topPolygon.Visibility = Visibility.Collapsed;
                        _rightPolygon.Visibility = Visibility.Collapsed;
                        _bottomPolygon.Visibility = Visibility.Collapsed;
                        _leftPolygon.Visibility = Visibility.Visible;
                        break;
                }

                // This replaces the brush's picture rather than the failed BitmapImage, so the
                // blank picture shows even though the failure is raised on the image.
                _previewImageFailed = (a, b) =>
                {
                    var blankImage = new BitmapImage();
                    blankImage.BeginInit();
                    blankImage.StreamSource = Application.GetResourceStream(new Uri("ObraTra.Client.Toolkit;Component/Resources/blank.jpg", UriKind.Relative)).Stream;
                    blankImage.EndInit();
                    _previewImageBrush.ImageSource = blankImage;
                };
            }
        }

        #endregion

        #region - Methods -

        public void Show()
        {
            // The grid is made visible first and then placed; its position is recalculated on
            // every Show.
            _previewGrid.Visibility = Visibility.Visible;

            // Dock names the side of the preview that carries the pointer, so the preview sits on
            // the opposite side of the thumb and is centred along it. For example, with Dock.Top,
            // a 80×60 thumb and a 200×150 preview, Left is (80 − 200) / 2 = −60 and Top is 60,
            // which puts the preview just below the thumb. These calculations use the preview's
            // Width and Height properties, not its actual rendered size.
            switch (Dock)
            {
                case Dock.Top:
                    Canvas.SetLeft(_previewGrid, (ThumbSize.Width - Width) / 2);
                    Canvas.SetTop(_previewGrid, ThumbSize.Height);
                    break;
                case Dock.Bottom:
                    Canvas.SetLeft(_previewGrid, (ThumbSize.Width - Width) / 2);
                    Canvas.SetTop(_previewGrid, -Height);
                    break;
                case Dock.Left:
                    Canvas.SetLeft(_previewGrid, ThumbSize.Width);
                    Canvas.SetTop(_previewGrid, (ThumbSize.Height - Height) / 2);
                    break;
                case Dock.Right:
                    Canvas.SetLeft(_previewGrid, -Width);
                    Canvas.SetTop(_previewGrid, (ThumbSize.Height - Height) / 2);
                    break;
            }

            // In WPF a storyboard resolves its target names in the template it is begun with.
            _animateShow.Begin(this, Template);
        }

        /// <summary>
        /// The grid is hidden at once, with no animation.
        /// </summary>
        public void Hide()
        {
            _previewGrid.Visibility = Visibility.Collapsed;
        }

        #endregion

    }
}
