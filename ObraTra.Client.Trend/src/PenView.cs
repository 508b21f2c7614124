/*
 * Draws one trend pen on a chart panel and keeps its on-screen widgets in step with the data.
 * InitializeEx or a constructor runs Initialize, which links the pen to the trend control, data
 * manager and view manager, creates the single-point marker and the value callout, adds a legend
 * entry and creates a trend for the pen in the data manager. Update is the redraw entry point:
 * ProcessReason decides whether a full redraw is needed, the first pooled line segment becomes the
 * pen's Path, the pen type chooses the drawing routine, and unused pooled segments are hidden or
 * released. Line segments and markers come from WidgetPool and live in the trend control's
 * PenContainer. Time and value are turned into pixels by GetXValue and GetYValue against the panel
 * and the pen's YMin/YMax. Calls that arrive while a redraw is running are queued and replayed as
 * a single Resize redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Shapes;

namespace ObraTra.Client.Trend     
{
    /// <summary>
    /// Implements IPen for one pen. Drawing state such as the pooled segments, the markers and the
    /// current data window is kept per instance.
    /// </summary>
    public class PenView : IPen
    {
        #region constructor
        /// <summary>
        /// Sets only default values. InitializeEx must run before Update, because the trend
        /// control, the pen and the data manager are still unset here.
        /// </summary>
        public PenView()
        {
            _clipGeom = new RectangleGeometry();
            _drawingDataPoints = new DataPoints();
            _markers = new List<FrameworkElement>();
            // Line segments are taken from WidgetPool five at a time. ReleaseUnusedSegments
            // returns the tail to the pool only when more than five segments are unused.
            _lineSegmentPoolSize = 5;
            this.description = "<Description not entered>";
            // Default brush. InitializeEx replaces it with pen.Fill.
            this.Fill = new SolidColorBrush(Colors.Green) { Opacity = 0.73 };
            this.Opacity = 1;
            this.lineSegments = new List<FrameworkElement>();
            // A zero width means the marker text has not been measured yet. InitializeTextBlock
            // measures it once and caches the size.
            this._textBlockMargineSize = new Size();
        }

        /// <summary>
        /// Copies display settings from the pen, finds the panel that holds the pen, and then runs
        /// Initialize. Any exception is logged and swallowed, so a failure part-way leaves the
        /// later settings unapplied.
        /// </summary>
        public void InitializeEx(ITrendControl trendControl, IDataManager dataManager, ViewManager viewManager, Pen pen)
        {
            try
            {
                // The static counter is shared by all pen views, so ids are handed out in call
                // order: 1, 2, 3 and so on.
                Id = _nextPenViewID++;
                // Find returns the first chart panel whose Pens list contains this pen, or null
                // when no panel does.
                PanelView = viewManager.ChartPanels.Find(panel => panel.Pens.Contains(pen));
                this.StrokeThickness = pen.StrokeThickness;
               
                // An untitled pen is named from its id, for example "Pen 3" when Id is 3.
                if (pen.Title == null)
                   name = "Pen " + Id.ToString(CultureInfo.InvariantCulture);
                else
                   name = pen.Title;
                Diag.LogStatus("Initialize pen " + name);
                description = pen.Description;  //set from pen always
                this.Opacity = pen.Opacity;  //set from pen always
                this.Fill = pen.Fill;  //set from pen always
                this.PenTipVisibility = pen.PenTipVisibility;
                // The fill colour is cached so the draw methods can skip building a filled area
                // when it is Transparent.
                _fillColor = (Color)Fill.GetValue(SolidColorBrush.ColorProperty);
                Initialize(trendControl, dataManager, viewManager, pen, name, pen.Tag, pen.Color, null, null);

                // Visibility is assigned after Initialize has set _viewManager, because the setter
                // triggers an Update only when a view manager is present.
                this.Visibility = pen.Visibility;

                // The view manager keeps the smallest refresh interval seen so far. With 1000
                // already stored and 500 from this pen's chart view, the result is 500.
                if (pen.ChartView.RefreshInterval < viewManager.RefreshInterval)
                    viewManager.RefreshInterval = pen.ChartView.RefreshInterval;
            }
            catch (System.Exception exp) { Diag.LogException("PV InitializeEx ", exp); }
        }

        /// <summary>
        /// Half the marker edge length. Marker geometry spans from -4 to 4 around the origin, which
        /// gives an 8 by 8 pixel shape.
        /// </summary>
        private static double MarkerSize
        {
            get { return 4; }
        }

        /// <summary>
        /// Builds a square centred on the origin. UpdateMarker later moves it with Margin so that
        /// the origin lands on the data point. The tag argument is not used; it is there to match
        /// the WidgetPool initializer signature.
        /// </summary>
        protected void InitializeBox(Path path, object tag)
        {
            double size = MarkerSize;
            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            PathFigureCollection pfc = new PathFigureCollection();
            // The corners run (-4,-4), (-4,4), (4,4), (4,-4) and back to the start, which closes
            // the outline.
            pf.StartPoint = new Point(-size, -size);
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment { Point = new Point(-size, size) });
            psc.Add(new LineSegment { Point = new Point(size, size) });
            psc.Add(new LineSegment { Point = new Point(size, -size) });
            psc.Add(new LineSegment { Point = new Point(-size, -size) });
            pf.Segments = psc;
            pfc.Add(pf);
            pg.Figures = pfc;

            path.StrokeEndLineCap = PenLineCap.Flat;
            path.Fill = this.Fill;
            path.StrokeThickness = 1;
            path.IsHitTestVisible = false;
            path.Stroke = new SolidColorBrush(this.Color);
            path.Data = pg;  
        }

        /// <summary>
        /// Builds a diamond with its vertices at left, bottom, right and top. It serves as the
        /// single-point marker when the pen has no marker style.
        /// </summary>
        protected void InitializeSingleDataPointNoMarkerWidget(Path path, object tag)
        {
            double size = MarkerSize;
            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            PathFigureCollection pfc = new PathFigureCollection();
            pf.StartPoint = new Point(-size, 0);
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment { Point = new Point(0, size) });
            psc.Add(new LineSegment { Point = new Point(size, 0) });
            psc.Add(new LineSegment { Point = new Point(0, -size) });
            psc.Add(new LineSegment { Point = new Point(-size, 0) });
            pf.Segments = psc;
            pfc.Add(pf);
            pg.Figures = pfc;
            path.StrokeEndLineCap = PenLineCap.Flat;
            path.Fill = this.Fill;
            path.StrokeThickness = 1;
            path.IsHitTestVisible = false;
            path.Stroke = new SolidColorBrush(this.Color);
            path.Data = pg;
            path.Tag = tag;
        }

        /// <summary>
        /// The apex is at (0,-4). Screen Y grows downward, so the triangle points up, with its base
        /// along y = 4.
        /// </summary>
        protected void InitializeUpTriangle(Path path, object tag)
        {
            double size = MarkerSize;
            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            PathFigureCollection pfc = new PathFigureCollection();
            pf.StartPoint = new Point(0,-size);
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment { Point = new Point(size, size) });
            psc.Add(new LineSegment { Point = new Point(-size, size) });
            pf.Segments = psc;
            pfc.Add(pf);
            pg.Figures = pfc;

            path.StrokeEndLineCap = PenLineCap.Flat;
            path.Fill = this.Fill;
            path.StrokeThickness = 1;
            path.IsHitTestVisible = false;
            path.Stroke = new SolidColorBrush(this.Color);
            path.Data = pg;

        }

        /// <summary>
        /// Mirror image of the up triangle: the apex is at (0,4) and the base lies along y = -4.
        /// </summary>
        protected void InitializeDownTriangle(Path path, object tag)
        {
            double size = MarkerSize;
            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            PathFigureCollection pfc = new PathFigureCollection();
            pf.StartPoint = new Point(0, size);
            PathSegmentCollection psc = new PathSegmentCollection();
            psc.Add(new LineSegment { Point = new Point(size, -size) });
            psc.Add(new LineSegment { Point = new Point(-size, -size) });
            pf.Segments = psc;
            pfc.Add(pf);
            pg.Figures = pfc;
            path.StrokeEndLineCap = PenLineCap.Flat;
            path.Fill = this.Fill;
            path.StrokeThickness = 1;
            path.IsHitTestVisible = false;
            path.Stroke = new SolidColorBrush(this.Color);
            path.Data = pg;
            path.Tag = tag;
        }

        /// <summary>
        /// The tag carries the marker text. A non-string tag gives null text.
        /// </summary>
        protected void InitializeTextBlock(TextBlock textBlock, object tag)
        {
            string markerText = tag as string;

            // The size is measured from the first text seen and reused for every text marker of
            // this view. If that text measures zero wide, the measurement is repeated on the next
            // call.
            if (_textBlockMargineSize.Width == 0)
            {
                _textBlockMargineSize = UIUtility.CalcSize(markerText, _trendControl.ChartCanvas, textBlock.FontSize, textBlock.FontFamily);
            }
            textBlock.Text = markerText;
            textBlock.IsHitTestVisible = false;
            // The negative margin shifts the text by half its measured size. UpdateMarker later
            // replaces Margin with the point's coordinates.
            textBlock.Margin = new Thickness(-(_textBlockMargineSize.Width / 2), -(_textBlockMargineSize.Height / 2), 0, 0);
            textBlock.Foreground = new SolidColorBrush(Color);
        }

        /// <summary>
        /// WidgetPool initializer for pooled line Paths. It styles each one with the view's current
        /// colour, opacity and thickness, and the dash pattern of the pen's LineStyle.
        /// </summary>
        protected void InitializeLineSegment(System.Windows.Shapes.Shape lineSegment, object tag)
        {
            lineSegment.Visibility = Visibility.Visible;
            lineSegment.Opacity = this.Opacity;
            Brush brush = new SolidColorBrush(Color);
            lineSegment.Stroke = brush;
            lineSegment.StrokeThickness = this.StrokeThickness;
            lineSegment.StrokeEndLineCap = PenLineCap.Flat;
            lineSegment.StrokeDashArray = UIUtility.DashArray(this.pen.LineStyle);
            lineSegment.Cursor = Cursors.Hand;
            lineSegment.IsHitTestVisible = false;
            // Z-index 0 keeps line segments at the base layer of the PenContainer.
            Canvas.SetZIndex(lineSegment, 0);
            lineSegment.MouseLeftButtonDown += new MouseButtonEventHandler(line_MouseLeftButtonDown);

            // Each segment copies the clip rectangle at creation. A later SetClip gives every
            // pooled segment a new copy.
            lineSegment.Clip = new RectangleGeometry { Rect = _clipGeom.Rect };
            lineSegment.Tag = tag;
        }

        /// <summary>
        /// Clicking the pen line brings up its legend item in the view manager.
        /// </summary>
        void line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _viewManager.ShowLegendItem(this);
        }

        /// <summary>
        /// Updates the shared clip geometry, which InitializeLineSegment copies for new segments,
        /// and gives every existing segment a fresh copy. Old and new segments therefore clip to
        /// the same rectangle.
        /// </summary>
        public void SetClip(Rect rect)
        {
            _clipGeom.Rect = rect;
            foreach (FrameworkElement segment in lineSegments)
                segment.Clip = new RectangleGeometry { Rect = rect };
        }

        /// <summary>
        /// Clips the pen to the panel's time window and the pen's value range. Rect rejects
        /// negative sizes, so this relies on StartTicks mapping to an X at or right of EndTicks,
        /// and on YMin mapping at or below YMax.
        /// </summary>
        protected void SetDisplayRect(double xOffset, double yOffset)
        {
            double startX = GetXValue(this.PanelView.StartTicks);
            double endX = GetXValue(this.PanelView.EndTicks);
            // Pixel Y decreases as the value grows, so YMin gives the bottom edge and YMax gives
            // the top edge.
            double bottomY = GetYValue(pen.YMin);
            double topY = GetYValue(pen.YMax);
            SetClip(new Rect(endX, topY + yOffset, startX - endX, bottomY - topY));
        }

        /// <summary>
        /// Unlike InitializeEx, this constructor leaves Id, PanelView, description, opacity and
        /// fill at their defaults before running Initialize.
        /// </summary>
        public PenView(ITrendControl trendControl, IDataManager dataManager, ViewManager viewManager, Pen pen, string name, string tag, Color color)
        {
            _clipGeom = new RectangleGeometry();
            _drawingDataPoints = new DataPoints();
            _markers = new List<FrameworkElement>();
            _lineSegmentPoolSize = 5;
            this.description = "<Description not entered>";
            this.Fill = new SolidColorBrush(Colors.Green) { Opacity = 0.73 };
            this.Opacity = 1;
            this.lineSegments = new List<FrameworkElement>();
            this._textBlockMargineSize = new Size();
            Initialize(trendControl, dataManager, viewManager, pen, name, tag, color, null,null);
        }

        /// <summary>
        /// Same as the constructor above, but also passes a value-to-text mapper and its key, which
        /// Initialize hands to the callout.
        /// </summary>
        public PenView(ITrendControl trendControl, IDataManager dataManager, ViewManager viewManager, Pen pen, string name, string tag, Color color,  PenView.NumericToString stringMapper, string mapperKey)
        {
            _clipGeom = new RectangleGeometry();
            _drawingDataPoints = new DataPoints();
            _markers = new List<FrameworkElement>();
            _lineSegmentPoolSize = 5;
            this.description = "<Description not entered>";
            this.Fill = new SolidColorBrush(Colors.Green) { Opacity = 0.73 };
            this.Opacity = 1;
            this.lineSegments = new List<FrameworkElement>();
            this._textBlockMargineSize = new Size();
            Initialize(trendControl, dataManager, viewManager, pen, name, tag, color, stringMapper, mapperKey);
        }

        /// <summary>
        /// For analog and digital pens, zooming in is blocked once the drawn window already holds
        /// at least every stored point. For example, 120 drawn of 120 stored returns true. Every
        /// other pen type returns true.
        /// </summary>
        public bool IsMaxZoom
        {
            get
            {
                switch (pen.PenType)
                {
                    case PenType.Analog:
                    case PenType.Digital:
                        if (_drawingDataPoints.Count >= _dataManager.TrendData(pen.Id).Count)
                        {
                            Diag.LogStatus("Disable zoom " + _drawingDataPoints.Count + " " + _dataManager.TrendData(pen.Id).Count);
                        }
                        return _drawingDataPoints.Count >= _dataManager.TrendData(pen.Id).Count;
                    case PenType.FullWidth:
                    default:
                        return true;  // always disable zoom on a full pen width
                }
            }
        }

        /// <summary>
        /// For analog and digital pens, zooming out is blocked only while no points are drawn.
        /// Every other pen type returns true.
        /// </summary>
        public bool IsMinZoom
        {
            get
            {
                switch (pen.PenType)
                {
                    case PenType.Analog:
                    case PenType.Digital:
                        if (_drawingDataPoints.Count < 1)
                            Diag.LogStatus("Disable Min zoom ");
                        return _drawingDataPoints.Count < 1;
                    case PenType.FullWidth:
                    default:
                        return true;  // always disable zoom on a full pen width
                }
            }
        }

        /// <summary>
        /// Creates the single widget that DrawSingleDataPointAndMarker and ShowPenCallout move
        /// around. It must run after pen and _trendControl are set, because the text variant
        /// measures against the chart canvas. It starts collapsed.
        /// </summary>
        private void InitializeSingleDataPointMarker()
        {
            switch (pen.PenMarker)
            {
                case PenMarker.LineNumber:    // fall-through code
                case PenMarker.Custom:
                    // The text is the view id for LineNumber and the pen's custom text for Custom.
                    _singleDataPointMarker = new TextBlock();
                    InitializeTextBlock(_singleDataPointMarker as TextBlock, MarkerText);
                    break;
                case PenMarker.Boxed:
                    _singleDataPointMarker = new System.Windows.Shapes.Path();
                    InitializeBox(
                        _singleDataPointMarker as System.Windows.Shapes.Path, null);
                    break;
                case PenMarker.DownTriangle:
                    _singleDataPointMarker = new System.Windows.Shapes.Path();
                    InitializeDownTriangle(
                        _singleDataPointMarker as System.Windows.Shapes.Path, null);
                    break;
                case PenMarker.UpTriangle:
                    _singleDataPointMarker = new System.Windows.Shapes.Path();
                    InitializeUpTriangle(
                        _singleDataPointMarker as System.Windows.Shapes.Path, null);
                    break;
                case PenMarker.None:
                default:
                    _singleDataPointMarker = new System.Windows.Shapes.Path();
                    InitializeSingleDataPointNoMarkerWidget(_singleDataPointMarker as System.Windows.Shapes.Path, null);
                    break;
            }
            _singleDataPointMarker.Visibility = Visibility.Collapsed;
            _trendControl.PenContainer.Children.Add(_singleDataPointMarker);
        }

        /// <summary>
        /// The order of steps matters. The pen is stored first, the management objects are
        /// defaulted, and the size limits are copied before the marker, the callout, the legend
        /// entry and the trend are created. An exception stops the remaining steps and is only
        /// logged.
        /// </summary>
        protected void Initialize(ITrendControl trendControl, IDataManager dataManager, ViewManager viewManager, Pen pen, string name, string tag, Color color, PenView.NumericToString stringMapper,string mapperKey)
        {
            try
            {
                Diag.LogStatus("Initializing view for pen " + pen.Title); 

                // The property parent key combines a prefix with the pen id, for example "Pen:7"
                // for pen id 7.
                pen.Properties.InitPropertyParent("Pen:" + pen.Id); 

                this.pen = pen;
                this.penBtn = new PenBtn(this, trendControl, viewManager);

                // Pens without their own management objects share the trend control's. The limit
                // assignments below then write into that shared PenManagement.
                if (pen.TrendManagement == null)
                    pen.TrendManagement = trendControl.TrendManagement;

                if (pen.PenManagement == null)
                    pen.PenManagement = trendControl.PenManagement;

                //Smart Pen
                pen.PenManagement.MaximumSizeHard = pen.TrendManagement.MaximumSizeHard;
                // The soft and hard point limits always come from TrendManagement and overwrite
                // any values the pen's PenManagement had.
                pen.PenManagement.MaximumSizeSoft = pen.TrendManagement.MaximumSizeSoft;
                       
                _trendControl = trendControl;
                this.name = name;
                this.Color = color;
                _dataManager = dataManager;
                _viewManager = viewManager;
                this.StrokeThickness = pen.StrokeThickness;
                this.StrokeThicknessMaximizedDelta = 2;
                InitializeSingleDataPointMarker();
                // The mapper may be null, as InitializeEx and the shorter constructor pass null
                // here.
                this.dataPointCalloutWidget.StringMapper = stringMapper;
                this.dataPointCalloutWidget.StringMapperKey = mapperKey;
                this.dataPointCalloutWidget.PenValue.Foreground = viewManager.LegendBrush;
                this.dataPointCalloutWidget.Text = pen.Id;
                this.dataPointCalloutWidget.IsHitTestVisible = false;  // Turn off for time performance.
                if (viewManager != null)
                {
                    viewManager.AddPenToLegend(this);
                }
                trendControl.PenContainer.Children.Add(this.dataPointCalloutWidget);
            
                // Creating Trend in the DataHistorian
                if (dataManager != null)
                {
                    // The trend is created with the trend control's parent. The group is added
                    // before the tag, and the tag is added with its expression, area and group.
                    trend = dataManager.CreateTrend(pen, trendControl.Parent);
                    Diag.LogStatus("Created Trend for pen " + pen.Title + " with Tag" + pen.Tag + " in group " + pen.Group);
                    if (pen.Group != null)
                    {
                        trend.AddGroup(pen.Group);
                    }
                    if (pen.Tag != null)
                        trend.AddTag(pen.Tag, pen.Expression,pen.Area,pen.Group);
                }

                // Auto-selection applies when this is the only pen in the view manager. The
                // Selected setter still does nothing unless the panel lists more than one pen.
                if (viewManager.Pens.Count == 1)
                    Selected = true;
            }
            catch (System.Exception exp) { Diag.LogException("PV Initialize", exp); }
        }

       /// <summary>
       /// Returns the trend created in Initialize. It stays null when Initialize ran without a data
       /// manager.
       /// </summary>
       public ITrendData TrendData
        {
            get
            {
                return trend;
            }
        }

        public string TrendName
        {
            get
            {
                return trend.Id;
            }
        }

        /// <summary>
        /// Each read restarts the segment cursor at zero and returns segment 0, creating segments
        /// first if the pool is empty. Update uses this segment as the pen's single Path.
        /// </summary>
        protected System.Windows.Shapes.Path FirstLineSegmentResetIndex
        {
            get
            {
                _lineSegmentIndex = 0;
                return NextLineSegment;
            }
        }

        private int _lineSegmentIndex;
        private int _lineSegmentPoolSize;

        /// <summary>
        /// A new batch is added when the cursor reaches the last entry, so a spare segment always
        /// remains. From an empty list: 0 &gt;= -1 adds five segments and returns [0]. Later, index
        /// 4 &gt;= 4 adds five more and returns [4].
        /// </summary>
        private System.Windows.Shapes.Path NextLineSegment
        {
            get
            {
                if (_lineSegmentIndex >= lineSegments.Count - 1)
                {
                    // Records where the new, never-drawn segments begin, so that
                    // ReleaseUnusedSegments starts collapsing no earlier than this index.
                    _lastDeletionStartIndex = lineSegments.Count;
                    lineSegments.AddRange(WidgetPool<FrameworkElement, System.Windows.Shapes.Path>.GetItems(_trendControl.PenContainer, _lineSegmentPoolSize, InitializeLineSegment));
                }

                return (Path)lineSegments[_lineSegmentIndex++];
            }
        }

        bool _selected = false;
   
        /// <summary>
        /// Segments past the cursor are unused. When more than the pool size are unused, they are
        /// all returned to WidgetPool and cut from the list. Otherwise, those not covered by an
        /// earlier pass are collapsed. Trace: with 5 segments and a cursor of 1, 4 &gt; 5 fails, so
        /// segments 1 to 4 are collapsed and the start is set to 5. On the next pass Max(1,5) = 5
        /// collapses nothing.
        /// </summary>
        protected void ReleaseUnusedSegments()
        {
            if (lineSegments.Count - _lineSegmentIndex > _lineSegmentPoolSize)
            {
                int truncationPointIndex = _lineSegmentIndex;
                List<FrameworkElement> itemsToRelease = lineSegments.GetRange(truncationPointIndex, lineSegments.Count - truncationPointIndex);
                WidgetPool<FrameworkElement, Path>.ReleaseItems(_trendControl.PenContainer, itemsToRelease);
                lineSegments.RemoveRange(truncationPointIndex, lineSegments.Count - truncationPointIndex);
            }
            else
            {
                for (var i = Math.Max(_lineSegmentIndex,_lastDeletionStartIndex); i < lineSegments.Count; i++)
                {
                    lineSegments[i].Visibility = Visibility.Collapsed;
                }
            }
            _lastDeletionStartIndex = lineSegments.Count;
        }

       /// <summary>
        /// Convert value to pixel Height
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public double GetYValue(double value)
        {
            // The value is scaled linearly from YMin..YMax to pixels. With MaxYDisplayValue 200,
            // YDisplayRange 180, YMin 0, YMax 100 and value 50, the result is 200 - 50*183/100 =
            // 108.5. YMin maps to MaxYDisplayValue. Equal YMin and YMax divide by zero and give
            // NaN or infinity.
            double adjustedValue = value;
            // Scale the y value to the trend canvas height
            return this.PanelView.MaxYDisplayValue - (adjustedValue - pen.YMin) * (this.PanelView.YDisplayRange + 3) / (pen.YMax - pen.YMin);
        }
        /// <summary>
        /// Convert Time value of underlying data point to a pixel horizontal position
        /// </summary>
        /// <param name="ticks"></param>
        /// <returns></returns>
        public double GetXValue(Int64 ticks)
        {
            // The time axis belongs to the panel, so every pen in a panel shares one time-to-pixel
            // mapping.
            return this.PanelView.GetXValue(ticks);
        }
        /// <summary> Gets ScaleTransform object used to zoom in and out of the TrendControl
        /// </summary>
        public static ScaleTransform CurrentScaleTransform
        {
            get
            {
                // Looks up the element named "CtrlScale" under the application's root visual.
                // FindName returns null when no such element exists, and the cast fails if that
                // element is not a ScaleTransform.
                FrameworkElement rootVisual = (FrameworkElement)(Application.Current.RootVisual);
                return (ScaleTransform)(rootVisual.FindName("CtrlScale"));
            }
        }
        /// <summary>
        /// A delegate that given a pen name and a numeric pen value, return a user-friendly
        /// string representation of that value.  For example, if given (DI1.MyDigital.Pen, 56.0), 
        /// then this delegate could return the reporting text "ON" or "OFF", depending on how 
        /// the pen MyDigital was read.
        /// </summary>
        /// <param name="enumName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public delegate string NumericToString(string enumName, double value);
        #endregion

        /// <summary>
        /// Entry point for redraws. Only the reasons that ProcessReason passes through rebuild
        /// geometry; other reasons are handled inside ProcessReason or ignored.
        /// </summary>
        public void Update(ChartRedrawReason reason)
        {
            try
            {
            

                if (ProcessReason(reason))
                    return;
                // A call that arrives while a redraw is in progress only sets a flag. One Resize
                // redraw is replayed when the current pass finishes.
                if (this.updating) 
                {
                    this.queuedUpdates = true;
                }
                else
                {
                    this.queuedUpdates = false;
                    this.updating = true;
                    // The clip is refreshed before drawing so that segments follow the panel's
                    // current window and the pen's current value range.
                    SetDisplayRect(0, 0);
                    bool penDrawn = false;
                    _singleDataPointMarker.Visibility = Visibility.Collapsed;
                    // The whole pen draws into the first pooled segment. All later segments are
                    // then hidden or released by ReleaseUnusedSegments.
                    this.line = FirstLineSegmentResetIndex;

                    // A selected pen is drawn three times thicker, so a thickness of 2 becomes 6.
                    line.StrokeThickness = StrokeThickness * (Selected ? 3 : 1);
                    line.Visibility = this.pen.Visibility;
                    // Draws only when the data manager is active and both this pen and its panel
                    // are visible. Otherwise every marker is released and the line is hidden.
                    if (_dataManager.IsActive && this.Visibility == Visibility.Visible && this.PanelView.Visibility == Visibility.Visible)
                    {
                        PathGeometry pg = new PathGeometry();
                        // A pen type not listed here leaves penDrawn false and the line's geometry
                        // unchanged.
                        switch (pen.PenType)
                        {
                            case PenType.Analog:
                                penDrawn = DrawAnalogAndDigital(pg, reason);
                                break;
                            case PenType.Digital:
                                penDrawn = DrawAnalogAndDigital(pg, reason);
                                break;

                            case PenType.FullWidth:
                                penDrawn = DrawFullWidth(pg);
                                break;
                        }
                    }
                    else
                    {
                        RemoveUnusedMarkers(_markers.Count);                                   
                        line.Visibility = Visibility.Collapsed;
                        // Marked as drawn so that the hidden line and the released markers still
                        // get a layout pass.
                        penDrawn = true;
                    }
                    ReleaseUnusedSegments();
                  
                    if (penDrawn)
                    {
                        _trendControl.PenContainer.UpdateLayout();
                        line.UpdateLayout();
                    }
                    this.updating = false;

                    // The replay uses Resize because ProcessReason lets that reason through to a
                    // full redraw. Each replay clears the flag before drawing again.
                    if (this.queuedUpdates)
                    {
                        Update(ChartRedrawReason.Resize);
                    }
                }

            }
            catch (System.Exception exp) { this.updating = false; Diag.LogException("PV Update ", exp); }
        }
        /// <summary>
        /// Returns false only for the four reasons that bring new data, and Update then redraws.
        /// Visibility and selection changes are applied straight to the existing line, and every
        /// other reason is ignored. In all those cases the method returns true.
        /// </summary>
        private bool ProcessReason(ChartRedrawReason reason)
        {
            switch (reason)
            {
                case ChartRedrawReason.PenVisibilityChanged:
                    if (line != null)
                    {
                        line.Visibility = this.pen.Visibility;
                        line.UpdateLayout();
                    }
                    break;
                case ChartRedrawReason.PenSelected:
                    if (line != null)
                    {
                        line.StrokeThickness = StrokeThickness * (Selected ? 3 : 1);
                        line.UpdateLayout();
                    }
                    break;
                // These reason always involve new data.
                case ChartRedrawReason.ViewStateChange:
                case ChartRedrawReason.Resize:
                case ChartRedrawReason.ViewManagerUpdate:
                case ChartRedrawReason.ShowHistoricalData:
                    return false;
                default:
                  return true;
            }
            return true;
        }
        /// <summary>
        /// Acts only when the marker count is above the hard limit. Every listed action ends up
        /// truncating the drawing points. For digital pens the limit is halved because each point
        /// yields two path points. For example, a hard limit of 1000 keeps 500 digital points or
        /// 1000 analog points.
        /// </summary>
        private void ProcessMarkers(int markerCount, Pen pen)
        {
            if (markerCount > pen.PenManagement.MaximumSizeHard)
            {
                switch (pen.PenManagement.ExcessDataAction)
                {
                    case ExcessDataAction.Truncate:
                        int hardLimit = (pen.PenManagement.MaximumSizeHard) / (pen.PenType == PenType.Digital ? 2 : 1);
                        _drawingDataPoints.RemoveRange(hardLimit, _drawingDataPoints.Count - hardLimit);
                        break;
                    case ExcessDataAction.CompressExtra:
                        Diag.LogWarning("Compress Extra : Too many data points Compression not set up yet");
                        goto case ExcessDataAction.Truncate;
                    case ExcessDataAction.CompressAll:
                        Diag.LogWarning("Compress All : Too many data points Compression not set up");
                        goto case ExcessDataAction.Truncate;
                }
                return;
            }
        }
        /// <summary>
        /// Tops up _markers to markerCount with widgets of the pen's marker style. It is called
        /// only when markers are shown and fewer exist than needed, so the requested count is
        /// positive. All text markers get the same MarkerText.
        /// </summary>
        private void GetMarkers(int markerCount)
        {
                List<FrameworkElement> markers = null;

                // create any new markers, which should not really ever happen
                switch (pen.PenMarker)
                {
                    case PenMarker.LineNumber:
                    case PenMarker.Custom:
                        markers = WidgetPool<FrameworkElement, TextBlock>
                       .GetItems(_trendControl.PenContainer, (markerCount - _markers.Count), InitializeTextBlock, MarkerText);
                        break;
                    case PenMarker.Boxed:
                        markers = WidgetPool<FrameworkElement, System.Windows.Shapes.Path>
                        .GetItems(_trendControl.PenContainer, (markerCount - _markers.Count), InitializeBox);
                        break;
                    case PenMarker.DownTriangle:
                        markers = WidgetPool<FrameworkElement, System.Windows.Shapes.Path>
                        .GetItems(_trendControl.PenContainer, (markerCount - _markers.Count), InitializeDownTriangle);
                        break;
                    case PenMarker.UpTriangle:
                        markers = WidgetPool<FrameworkElement, System.Windows.Shapes.Path>
                        .GetItems(_trendControl.PenContainer, (markerCount - _markers.Count), InitializeUpTriangle);
                        break;
                }
                    _markers.AddRange(markers);
        }
        /// <summary>
        /// Walks the drawing points and appends path segments, placing a marker on each point that
        /// falls inside the panel's display bounds. dataPoint holds the previous point and starts
        /// as null. When markers are drawn, markers left over after the walk are collapsed.
        /// </summary>
        private void AddDataPointLinesAndMarkers(DataPoint dataPoint, bool drawMarkers, PathSegmentCollection psc)
        {
            Point pt;
            int markerIndex = 0;
            double digVal;

            foreach (DataPoint nextDataPoint in _drawingDataPoints)
            {
                // Digital pens draw a step. At the previous point's X the path jumps to the new
                // value, then runs flat to the new point's X. For example, previous (x 100, value
                // 0) and next (x 150, value 1) give segments to (100, Y(1)) and (150, Y(1)).
                if (dataPoint != null && (this.pen.PenType == PenType.Digital)) // square wave effect
                {
                    digVal = GetYValue(nextDataPoint.Value);  
                    pt = new Point(GetXValue(dataPoint.Time.Ticks), digVal);
                    psc.Add(new LineSegment() { Point = pt });
                    pt = new Point(GetXValue(nextDataPoint.Time.Ticks), digVal);
                    if (drawMarkers && pt.X >= PanelView.MinXDisplayValue && pt.X <= this.PanelView.MaxXDisplayValue && pt.Y >= this.PanelView.MinYDisplayValue && pt.Y <= this.PanelView.MaxYDisplayValue)
                    {
                        UpdateMarker(_markers[markerIndex++], pt);
                    }
                    psc.Add(new LineSegment() { Point = pt });
                }
                else
                {
                    pt = new Point(GetXValue(nextDataPoint.Time.Ticks), GetYValue(nextDataPoint.Value));
                    // Analog points whose X or Y is NaN are skipped, so the line joins their
                    // neighbours directly and no marker is placed for them.
                    if (!double.IsNaN(pt.X) && !double.IsNaN(pt.Y))
                    {
                        if (drawMarkers && pt.X >= this.PanelView.MinXDisplayValue && pt.X <= this.PanelView.MaxXDisplayValue && pt.Y >= this.PanelView.MinYDisplayValue && pt.Y <= this.PanelView.MaxYDisplayValue)
                        {
                            this.UpdateMarker(_markers[markerIndex++], pt);
                        }
                           psc.Add(new LineSegment() { Point = pt });
                    }
                   
                }
                dataPoint = nextDataPoint;
            }

            if (drawMarkers)
            {
                while (markerIndex < _markers.Count)
                    _markers[markerIndex++].Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Auto-scales the pen to the window's minimum and maximum. Flat data gets a band of 1
        /// around the value, so a constant 20 gives YMax 20.5 and YMin 19.5, which keeps GetYValue
        /// from dividing by zero. A selected pen also resizes its panel.
        /// </summary>
        private void UpdateAutomaticMinMax(Pen pen)
        {
            pen.YMax = _drawingDataPointsStat.Max.Value ;
            if (_drawingDataPointsStat.Max.Value == _drawingDataPointsStat.Min.Value)
            {
                pen.YMax += .5;
                pen.YMin = pen.YMax - 1;
            }
            else
            {
                pen.YMin = _drawingDataPointsStat.Min.Value;
            }

            if (Selected)
                this.PanelView.Resize();
        }
        /// <summary>
        /// Loads the panel's time window into _drawingDataPoints from history or from live data,
        /// then auto-scales and trims excess points. With two or more points it builds one path
        /// figure; otherwise it falls back to the single-point display.
        /// </summary>
        private bool DrawAnalogAndDigital(PathGeometry pg,ChartRedrawReason reason)
        {
            bool penDrawn = false;
            // History is read only for a ShowHistoricalData redraw of a pen that has historical
            // data. Every other redraw reads the live data points.
            if (pen.HasHistoricalData && reason == ChartRedrawReason.ShowHistoricalData)
            {
                _drawingDataPointsStat = _dataManager.HistoryDataPoints(pen.Id, _drawingDataPoints, this.PanelView.StartTicks, this.PanelView.DurationTicks);
            }
            else
            {
                _drawingDataPointsStat = _dataManager.DataPoints(pen.Id, _drawingDataPoints, this.PanelView.StartTicks, this.PanelView.DurationTicks);
            }
            // Digital points count twice because each one produces two path points, so 50 digital
            // points give 100.
            int markerCount = _drawingDataPoints.Count * (this.pen.PenType == PenType.Digital ? 2 : 1);
            if (this.PanelView.ChartView.MinMaxSource == MinMaxSource.Automatic)
            {
                UpdateAutomaticMinMax(pen);
            }
            // True when either limit is exceeded, but ProcessMarkers trims only above the hard
            // limit. Going over the soft limit alone changes nothing here.
            if ((markerCount > (pen.PenManagement.MaximumSizeSoft)) || (markerCount > (pen.PenManagement.MaximumSizeHard)))
            {
                ProcessMarkers(markerCount, pen);
            }

            // Draw pen here.
            if (_drawingDataPoints.Count > 1)
            {
                PathFigure pf = new PathFigure();
                PathFigureCollection pfc = new PathFigureCollection();
                // A filled pen starts at the panel bottom below its first point and ends at the
                // bottom below its last point. The area therefore closes against the baseline.
                if (this.pen.Filled && Fill.Opacity > 0 && _fillColor != Colors.Transparent)
                {
                    pf.StartPoint = new Point(GetXValue(_drawingDataPoints[0].Time.Ticks), this.PanelView.Bottom);
                }
                else
                {
                    pf.StartPoint = new Point(GetXValue(_drawingDataPoints[0].Time.Ticks), GetYValue(_drawingDataPoints[0].Value));
                }

                PathSegmentCollection psc = new PathSegmentCollection();

                // Draw line between datapoints.
                DataPoint previousDataPoint = null;
                int markerIndex = 0;
                bool insertNotch = false;

                // Markers show only with a marker style and fewer markers than the pen's
                // MaxMarkers. With MaxMarkers 200, 150 analog points show markers, while 150
                // digital points (300) do not.
                bool displayMarkers = ((markerCount < this.pen.MaxMarkers) && (this.pen.PenMarker != PenMarker.None));

                if (displayMarkers == false || insertNotch == true)
                {
                    RemoveUnusedMarkers(_markers.Count);
                }

                if (displayMarkers == true)
                {
                    if (_markers.Count < markerCount)
                    {
                        GetMarkers(markerCount);
                    }
                    else if (_markers.Count - markerCount > (markerCount / 10))
                    {
                        // markerIndex is reused here as the number of markers to remove from the
                        // front of the list.
                        markerIndex = _markers.Count - markerCount;   // true number to remove markers
                        RemoveUnusedMarkers(markerIndex);   // remove unused plots
                    }
                 }

                AddDataPointLinesAndMarkers(previousDataPoint, displayMarkers, psc);
                if (this.pen.Filled && Fill.Opacity > 0 && _fillColor != Colors.Transparent)
                {
                    psc.Add(new LineSegment { Point = new Point(GetXValue(_drawingDataPoints[_drawingDataPoints.Count - 1].Time.Ticks), this.PanelView.Bottom) });
                }

                pf.Segments = psc;

                // A figure without IsFilled paints no area, even if the reused line segment still
                // holds a Fill from an earlier draw.
                if (this.pen.Filled && Fill.Opacity > 0 && _fillColor != Colors.Transparent)
                {
                    pf.IsFilled = true;
                    line.Fill = this.pen.Fill;
                }

                pfc.Add(pf);
                pg.Figures = pfc;
                line.Data = pg;

                penDrawn = true;
            }                       
            else if (_drawingDataPoints.Count <= 1)
            {
                DrawSingleDataPointAndMarker(pg);
                penDrawn = true;
            }

            return penDrawn;
        }
        /// <summary>
        /// One point is shown by the single-point marker, and only when it lies inside the panel's
        /// display bounds. With zero points the marker is hidden. The line always ends up with an
        /// empty geometry.
        /// </summary>
        private void DrawSingleDataPointAndMarker(PathGeometry pg)
        {
            if (_drawingDataPoints.Count == 1)
            {
                Point pt = new Point(GetXValue(_drawingDataPoints[0].Time.Ticks), GetYValue(_drawingDataPoints[0].Value));
                
                if ((pt.X >= this.PanelView.MinXDisplayValue)
                    && (pt.X <= this.PanelView.MaxXDisplayValue)
                    && (pt.Y >= this.PanelView.MinYDisplayValue)
                    && (pt.Y <= this.PanelView.MaxYDisplayValue)
                    )
                {
                    UpdateMarker(_singleDataPointMarker, pt);
                    _singleDataPointMarker.Visibility = Visibility.Visible;
                }
                else
                {
                    _singleDataPointMarker.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                _singleDataPointMarker.Visibility = Visibility.Collapsed;
            }
            line.Data = new PathGeometry();
            pg.Figures.Clear();
            line.Data = pg;
        }
        /// <summary>
        /// Draws the last value in the window as a level running from the window's start to its
        /// end. The fill test here checks only the brush opacity and colour, not pen.Filled. With
        /// no data point the line gets empty geometry, and the method still reports the pen as
        /// drawn.
        /// </summary>
        private bool DrawFullWidth(PathGeometry pg)
        {
            //
            // One assumption is that there is at least one digital data point.
            // This should be ok because of the current pen init logic that passes the
            //  last data point in when subscribing.
            //
            DataPoint pt = _dataManager.LastDataPoint(pen.Id, this.PanelView.StartTicks, this.PanelView.DurationTicks);
            if (pt != null)
            {
                PathFigure pf = new PathFigure();
                PathFigureCollection pfc = new PathFigureCollection();
                if (this.Fill.Opacity > 0 && _fillColor != Colors.Transparent)
                {
                    pf.StartPoint = new Point(GetXValue(this.PanelView.StartTicks), this.PanelView.Bottom);
                }
                else
                {
                    pf.StartPoint = new Point(GetXValue(this.PanelView.StartTicks), GetYValue(pt.Value));
                }

                PathSegmentCollection psc = new PathSegmentCollection();                
                psc.Add(new LineSegment() { Point = new Point(GetXValue(this.PanelView.StartTicks + this.PanelView.DurationTicks), GetYValue(pt.Value)) });
                if (this.Fill.Opacity > 0 && _fillColor != Colors.Transparent)
                {
                    psc.Add(new LineSegment { Point = new Point(GetXValue(this.PanelView.StartTicks + this.PanelView.DurationTicks), this.PanelView.Bottom) });
                }
                pf.Segments = psc;
                pfc.Add(pf);
                pg.Figures = pfc;
            }
            line.Data = pg;
            line.Visibility = Visibility.Visible;
            return true;
        }

        /// <summary>
        /// Recolours the widget with the view's current colour, because the colour can change after
        /// the widget was created. Margin then places the widget's origin at the point, which is
        /// the centre for Path markers.
        /// </summary>
        protected void UpdateMarker(FrameworkElement widget, Point pointToShowMarker)
        {
            switch (pen.PenMarker)
            {
                case PenMarker.LineNumber: // fall through
                case PenMarker.Custom:
                    TextBlock textWidget = widget as TextBlock;
                    if (textWidget != null)
                    {
                        textWidget.Foreground = new SolidColorBrush(Color);
                    }
                    break;
                case PenMarker.None:
                case PenMarker.Boxed: // fall through
                case PenMarker.UpTriangle:
                case PenMarker.DownTriangle:
                    System.Windows.Shapes.Path pathWidget = widget as System.Windows.Shapes.Path;
                    if (pathWidget != null)
                    {
                        pathWidget.Stroke = new SolidColorBrush(Color);
                    }
                    break;
            }
            widget.Visibility = Visibility.Visible;
            widget.Margin = new Thickness(pointToShowMarker.X, pointToShowMarker.Y, 0, 0);
        }

        /// <summary>
        /// Takes the given number of markers from the front of the list. Each widget is released to
        /// the pool that matches its type, TextBlock or Path. Callers pass a count no larger than
        /// the list size, as GetRange requires.
        /// </summary>
        protected void RemoveUnusedMarkers(int removeCount)
        {
                List<FrameworkElement> removals = _markers.GetRange(0, removeCount);
                _markers.RemoveRange(0, removeCount);
                WidgetPool<FrameworkElement, TextBlock>.ReleaseItems(_trendControl.PenContainer, removals.Where(m => m is TextBlock).ToList());
                WidgetPool<FrameworkElement, Path>.ReleaseItems(_trendControl.PenContainer, removals.Where(m => m is Path).ToList());
        }

        public string ValueText(double value)
        {
            return pen.ValueText(value);
        }

        /// <summary>
        /// Places the marker and the value callout on the data point for a cursor time. A
        /// ViewManagerUpdate redraw searches the full trend data for the nearest point, and other
        /// reasons ask the data manager. The callout stays hidden when no point is found, the view
        /// is hidden, or no points are drawn.
        /// </summary>
        public void ShowPenCallout(Int64 ticks, ChartRedrawReason reason)
        {
            try
            {

                bool visible = false;
                if ((_drawingDataPoints.Count > 0) && (this.Visibility == Visibility.Visible))
                {
                    DataPoint dataPoint;
                    DateTime dateTimeValue = new DateTime(ticks);
                    // Update the selected pen callouts based on reason
                    if (reason == ChartRedrawReason.ViewManagerUpdate)
                    {
                        dataPoint = DataPoint.FindNearest(dateTimeValue, _dataManager.TrendData(trend.Id)); 
                    }
                    else
                    {
                        dataPoint = _dataManager.GetOneDataPointFromTimeTicks(trend.Id, dateTimeValue);
                    }
                   
                    if (dataPoint != null)
                    {
                        Point pt;
                        // Shown only when the cursor time is strictly later than the point's time,
                        // so a cursor exactly on the point leaves the callout hidden. The point is
                        // raised by one pixel.
                        if (ticks > dataPoint.Time.Ticks)
                        {
                            pt = new Point(GetXValue(dataPoint.Time.Ticks), GetYValue(dataPoint.Value) - 1);
                            if (
                                (double.IsNaN(pt.X) == false)
                                && (double.IsInfinity(pt.X) == false)
                                && (double.IsNaN(pt.Y) == false)
                                && (double.IsInfinity(pt.Y) == false)
                               )
                            {
                                // The point is clamped to the panel bounds. With MinX 10, MaxX 500
                                // and an X of 520, the marker and callout sit at 500.
                                if (pt.X < PanelView.MinXDisplayValue)
                                {
                                    pt.X = PanelView.MinXDisplayValue;
                                }
                                if (pt.X > PanelView.MaxXDisplayValue)
                                {
                                    pt.X = PanelView.MaxXDisplayValue;
                                }
                                if (pt.Y < PanelView.MinYDisplayValue)
                                {
                                    pt.Y = PanelView.MinYDisplayValue;
                                }
                                if (pt.Y > PanelView.MaxYDisplayValue)
                                {
                                    pt.Y = PanelView.MaxYDisplayValue;
                                }
                                _singleDataPointMarker.Margin = new Thickness(pt.X, pt.Y, 0, 0);

                                _singleDataPointMarker.Visibility = Visibility.Visible;
                     
                                dataPointCalloutWidget.SetValue(Canvas.TopProperty, pt.Y);
                                dataPointCalloutWidget.SetValue(Canvas.LeftProperty, pt.X);
                                dataPointCalloutWidget.Update(dataPoint, this, pt, PanelView);
                                visible = true;
                                // While the runtime is paused, the pen button also shows the
                                // point's data.
                                if (_viewManager.Status == RuntimeMachineStatus.Paused)
                                {
                                    this.penBtn.DisplayData(dataPoint);
                                }
                            }
                            else
                            {
                                Diag.LogError("Invalid value in pt for datapoint callout");
                            }
                        }
                    }
                }
                dataPointCalloutWidget.Visible = visible ? Visibility.Visible : Visibility.Collapsed;

            }
            catch (System.Exception exp) { Diag.LogException("PV dpco update ", exp); }
        }

        public string ValueFormat
        {
            get { return pen.ValueFormat; }
        }

        public DoubleCollection DashArray
        {
            get { return UIUtility.DashArray(pen.LineStyle); }
        }

        #region Accessors
        public ITrendControl TrendControl
        {
            get { return _trendControl; }
        }

        public ChartPanelView PanelView { get; set; }
        public DataPoint MaxValue { get; set; }
        public DataPoint MinValue { get; set; }

        /// <summary>
        /// The earliest start across subscriptions that support history. It is DateTime.MaxValue
        /// when none do.
        /// </summary>
        public DateTime OldestHistoricalDataPoint
        {
            get
            {
                DateTime oldest = DateTime.MaxValue;
                IHistoricalDataSubscription historical;
                foreach (SubscriptionEntry entry in pen.Subscriptions)
                {
                    historical = entry.Instance as IHistoricalDataSubscription;
                    if (entry.SupportsHistoricalData && historical != null && historical.OldestHistoricalDataPoint < oldest)
                    {
                        oldest = historical.OldestHistoricalDataPoint;
                    }
                }
                return oldest;
            }
        }

        /// <summary>
        /// The largest block size among subscriptions that support history. It is zero when none
        /// do.
        /// </summary>
        public TimeSpan HistoricalDataBlockSize
        {
            get
            {
                TimeSpan blockSize = TimeSpan.FromSeconds(0);
                IHistoricalDataSubscription historical;
                foreach (SubscriptionEntry entry in pen.Subscriptions)
                {
                    historical = entry.Instance as IHistoricalDataSubscription;
                    if (entry.SupportsHistoricalData && historical != null && historical.HistoricalDataBlockSize > blockSize)
                    {
                        blockSize = historical.HistoricalDataBlockSize;
                    }
                }
                return blockSize;
            }
        }

        /// <summary>
        /// The latest end across subscriptions that support history. It is DateTime.MinValue when
        /// none do.
        /// </summary>
        public DateTime LatestHistoricalDataPoint
        {
            get
            {
                DateTime latest = DateTime.MinValue;
                IHistoricalDataSubscription historical;
                foreach (SubscriptionEntry entry in pen.Subscriptions)
                {
                    historical = entry.Instance as IHistoricalDataSubscription;
                    if (entry.SupportsHistoricalData && historical != null && historical.LatestHistoricalDataPoint > latest)
                    {
                        latest = historical.LatestHistoricalDataPoint;
                    }
                }
                return latest;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                // An update runs only on a real change, and only once a view manager is attached.
                // That update goes through the PenVisibilityChanged branch, which copies
                // pen.Visibility onto the line.
                bool mustUpdate = false;
                if (_visibility != value)
                    mustUpdate = true;

                _visibility = value;
                if (_viewManager != null)
                {
                    if (mustUpdate)
                        Update(ChartRedrawReason.PenVisibilityChanged);
                }
            }
        }

        public Visibility PenTipVisibility
        {
            get { return _penTipVisibility; }
            set { _penTipVisibility = value; }
        }


        public double StrokeThickness { get; set; }
        public double StrokeThicknessMaximizedDelta { get; set; }
        public PenViews Pens { get { return _viewManager.Pens; } }
        public Color Color { get; set; }
        public PenBtn penBtn { get; set; }
        public Pen Pen { get { return pen; } }
        protected string MarkerText
        {
            get
            {
                // LineNumber markers show the view id, for example "3". Every other style uses the
                // pen's custom text.
                return pen.PenMarker == PenMarker.LineNumber ?
                    Id.ToString(CultureInfo.InvariantCulture) : pen.CustomMarkerText;
            }
        }
        public int Id { get; set; }
        public TrendStat Statistics
        {
            get
            {
                // With no trend for the pen, an error is logged and an empty TrendStat is returned
                // instead of throwing.
                if (_dataManager.TrendExists(pen.Id))
                {
                    return _dataManager.Trend(pen.Id).Statistics;
                }
                else
                {
                    Diag.LogError("No trend exists for " + name);
                    return new TrendStat();
                }
            }
        }

        public string PenColor { get { return Color.ToString(); } }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Has no effect while the panel holds one pen or none. Otherwise the panel's
                // selected pen is set to this pen, and both this view and the panel redraw with
                // the PenSelected reason.
                if (this.PanelView.Pens.Count > 1)
                {
                    _selected = value;
                    this.PanelView.SelectedPen = this.pen;
                    this.Update(ChartRedrawReason.PenSelected);
                    this.PanelView.Redraw(ChartRedrawReason.PenSelected, this.pen);
                }
            }
        }
        public string Title { get { return name; } }
        public string Description
        {
            get
            {
                return description;
            }
        }


        /// <summary>
        /// Starts at 1 and is shared by every PenView instance, which InitializeEx uses to hand out
        /// ids.
        /// </summary>
        private static int _nextPenViewID = 1;

        /// <summary>
        /// The callout starts collapsed and is added to the PenContainer in Initialize.
        /// ShowPenCallout moves it and toggles its visibility.
        /// </summary>
        private DataPointCallout dataPointCalloutWidget = new DataPointCallout() { Visible = Visibility.Collapsed };
        /// <summary>
        /// Template clip rectangle. SetClip updates it, and new line segments copy its Rect.
        /// </summary>
        protected RectangleGeometry _clipGeom;
        /// <summary>
        /// Holds the points of the current time window. The draw methods refill it on every redraw.
        /// </summary>
        protected DataPoints _drawingDataPoints;
        /// <summary>
        /// Markers currently in use, in the order they are placed along the path. Extras sit at the
        /// end, collapsed.
        /// </summary>
        protected List<FrameworkElement> _markers;
        protected TrendStat _drawingDataPointsStat;
        /// <summary>
        /// Index from which ReleaseUnusedSegments may collapse segments. It is reset to the list
        /// size after each release and moved back when the pool grows.
        /// </summary>
        protected int _lastDeletionStartIndex;
        private ITrendData trend;
        /// <summary>
        /// True while Update is drawing. Nested calls then only set queuedUpdates.
        /// </summary>
        protected bool updating = false;
        protected bool queuedUpdates = false;
        protected Size _textBlockMargineSize;
        private string description;
        /// <summary>
        /// Pooled line segments. Entry 0 is the one Update uses as the pen's line.
        /// </summary>
        private List<FrameworkElement> lineSegments;
        private Visibility _visibility = Visibility.Visible;
        private double Opacity;
        private IDataManager _dataManager;
        private ViewManager _viewManager;
        private ITrendControl _trendControl;
        private Color _fillColor;
        private string name;
        /// <summary>
        /// A single widget used both for a one-point window and for the cursor callout position.
        /// </summary>
        private FrameworkElement _singleDataPointMarker;
        /// <summary>
        /// The segment that holds the pen's geometry for the current redraw. ProcessReason adjusts
        /// it directly for visibility and selection changes.
        /// </summary>
        private System.Windows.Shapes.Path line;
        private Pen pen;
        private Visibility _penTipVisibility;
        private Brush Fill;

        #endregion
    }
}
