/*
 * Splits a rectangle between two displays, side by side or stacked, with a one-unit gray splitter
 * between them, and nests such splits into a docking tree. A panel is built with three children in
 * order (first content, splitter, second content), and most members index Children[0] and
 * Children[2] directly on that layout. Content is scaled through ScaleTransforms that compound,
 * while Resize sums the child sizes and walks up through ParentDock until a plain host panel takes
 * the final size. Detach and Add work as a pair that empties a slot and fills it again in the same
 * position, which is how UnDock lifts the remaining side into its parent. Dragging the splitter
 * shows a dashed guide line on the display root, and releasing the button rescales both sides.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media;
using System;

namespace ObraTra.Client.Framework
{
    public class VPDockingPanel :StackPanel
    {
        /// <summary>
        /// Thickness of the splitter along the split axis, added into every width or height sum
        /// that spans both sides.
        /// </summary>
        public const double SplitterWidth = 1.0;


        /// <summary>
        /// Shared counter that gives each instance its own m_ID, which is used to build the element
        /// names set below.
        /// </summary>
        private static int ID = 0;
        private DockContent m_First;
        private DockContent m_Second;
        private int m_ID;

        /// <summary>
        /// Container holding this panel, either an enclosing VPDockingPanel or a plain Panel at the
        /// top of the tree; resizing and undocking climb through it.
        /// </summary>
        private Panel _ParentDock;
        public Panel ParentDock
        {
            get { return _ParentDock; }
            set { _ParentDock = value; }
        }

        /// <summary>
        /// Set by the first instance constructed and then kept, since the constructor only assigns
        /// it while it is null.
        /// </summary>
        static private VPDockingPanel _Root;
        public static VPDockingPanel Root
        {
            get { return VPDockingPanel._Root; }
            set { VPDockingPanel._Root = value; }
        }

        private bool IsRoot
        {
            get { return this == Root; }
        }

        /// <summary>
        /// Placeholder Canvas that Detach puts in the first slot; Add compares Children[0] against
        /// it to decide whether to fill that slot or append.
        /// </summary>
        Canvas m_blank;
        Canvas m_Splitter;

        private bool m_Resizable = true;
        public VPDockingPanel( Display main, Display dock , Docking docking)
        {
            // With a parent display of 800 wide, Init first sets Width to 800 and then grows it
            // along the split axis (to 1001 for a 200-wide dock with no scaling), after which the
            // switch places the two displays.
            if (null == Root) 
            {
                Root = this;
            }
            m_ID = ID++;

            Background = new SolidColorBrush( Colors.White );
            // When main is not the current display, the requested side is mirrored, so the docked
            // display ends up on the opposite side.
            docking = ReDock(main, docking); 

            // Init runs before Orientation is set, so it sizes from the docking value alone and
            // never reads Orientation.
            Init(main, dock, docking);
            switch (docking)
            {
            case Docking.Right:
                m_First = new DockContent(main);
                m_Second = new DockContent(dock);
                Orientation = System.Windows.Controls.Orientation.Horizontal;
                break;
            case Docking.Left:
                m_First = new DockContent(dock);
                m_Second = new DockContent(main);
                Orientation = System.Windows.Controls.Orientation.Horizontal;
                break;
            case Docking.Bottom:
                m_First = new DockContent(main);
                m_Second = new DockContent(dock);
                Orientation = System.Windows.Controls.Orientation.Vertical;
                break;
            case Docking.Top:
                m_First = new DockContent(dock);
                m_Second = new DockContent(main);
                Orientation = System.Windows.Controls.Orientation.Vertical;
                break;
            }

            dock.Detach();
            dock.ContainerPanel.SetValue(FrameworkElement.NameProperty, "dock_" + m_ID);

            // AddSplitter reads Orientation, so it must run after the switch has set it. Calling
            // it between the two Adds puts the splitter at index 1 and the second content at index
            // 2.
            Children.Add(m_First.Display.ContainerPanel);
            AddSplitter();

            Children.Add(m_Second.Display.ContainerPanel);

            HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            VerticalAlignment = System.Windows.VerticalAlignment.Top;

            SetValue(FrameworkElement.NameProperty, "dockPanel_" + m_ID);

        }

        /// <summary>
        /// Passes a size change upward: an enclosing dock panel recomputes its own size, and a
        /// plain host panel copies this panel's size and lays out again.
        /// </summary>
        public void ResizeParent(bool expand)
        {
            var parent = ParentDock as VPDockingPanel;
            if (null != parent)
            {
                parent.Resize(expand);
            }
            else
            {
                ParentDock.Width = Width;
                ParentDock.Height = Height;
                ParentDock.UpdateLayout();
            }
        }

        public void Resize(bool expand)
        {
            // Index 1 is the splitter, so the two content panels are at 0 and 2.
            Panel p1 = (Panel)Children[0];
            Panel p2 = (Panel)Children[2];

            if (System.Windows.Controls.Orientation.Horizontal == Orientation)
            {
                Width = p1.Width + p2.Width + SplitterWidth;
                SetHeight(expand ? Math.Max(p1.Height, p2.Height) : Math.Min(p1.Height, p2.Height));
            }
            else
            {
                Height = p1.Height + p2.Height + SplitterWidth;
                SetWidth(expand ? Math.Max(p1.Width, p2.Width) : Math.Min(p1.Width, p2.Width));
            }
            ResizeParent(expand);
        }

        /// <summary>
        /// Shrinks main along the split axis so that main and dock together fit main's original
        /// size. With main 800 wide and dock 199 wide, the factor is 800 / (800 + 199 + 1) = 0.8.
        /// </summary>
        void SetTtansforms(Display main, Display dock)
        {
            if( main.DisplaySettings.EnableScaling && main == DisplayManager.Current.CurrentDisplay )
            {
                if( System.Windows.Controls.Orientation.Horizontal == Orientation)
                {
                    main.Shrink(main.Width / (main.Width + dock.Width + SplitterWidth ), 1);
                }
                else
                {
                    main.Shrink(1, main.Height / (main.Height + dock.Height + SplitterWidth));
                }
            }
        }
        /// <summary>
        /// Returns the side unchanged for the current display and the mirrored side otherwise. A
        /// value without a mirror case becomes Docking.None.
        /// </summary>
        Docking ReDock(Display main, Docking docking)
        {
            if( DisplayManager.Current.CurrentDisplay == main )
            {
                return docking;
            }
            else
            {
                switch (docking)
                {
                    case Docking.Right: return Docking.Left;
                    case Docking.Left: return Docking.Right;
                    case Docking.Top: return Docking.Bottom;
                    case Docking.Bottom: return Docking.Top;
                }
                return Docking.None;
            }
        }
        void Init(Display main, Display dock , Docking docking)
        {
            Width = main.Width;
            Height = main.Height;

            // When the current display is scaled, the panel keeps main's size and the content is
            // fitted inside it. In every other case the panel grows by the dock's size plus the
            // splitter.
            if( main == DisplayManager.Current.CurrentDisplay )
            {
                if( ! main.DisplaySettings.EnableScaling )
                {
                    if (Docking.Left == docking || Docking.Right == docking)
                    {
                        Width += dock.Width + SplitterWidth;
                    }
                    else
                    {
                        Height += dock.Height + SplitterWidth;
                    }
                }
            }
            else
            {
                if (Docking.Left == docking || Docking.Right == docking)
                {
                    Width += dock.Width + SplitterWidth;
                }
                else
                {
                    Height += dock.Height + SplitterWidth;
                }

            }

            main.Detach();


            double nw, nh;

            // The docked display is stretched across the whole panel on the cross axis and keeps
            // its own length on the split axis. Docking Bottom on an 800x601 panel with a 150-high
            // dock gives 800x150.
            switch (docking)
            {
                case Docking.Top:
                case Docking.Bottom:
                    nw = Width;
                    nh = dock.Height;
                    break;
                default:
                    nh = Height;
                    nw = dock.Width;
                    break;
            }
            // A scaled dock reaches the target size through a transform factor. Otherwise its
            // logical size is set directly.
            if( dock.DisplaySettings.EnableScaling)
            {
                dock.Shrink(nw / dock.Width, nh / dock.Height);
            }
            else
            {
                dock.Width = nw;
                dock.Height = nh;
            }
        }
        public void Detach(Display display)
        {
            Detach(display.ContainerPanel );
        }

        /// <summary>
        /// Anything other than the first child is treated as the second. That slot is removed
        /// instead of being replaced, so a later Add appends into position 2 again.
        /// </summary>
        public void Detach(UIElement  display)
        {
            if( display == Children[0] )
            {
                m_blank = new Canvas();
                Children[0] = m_blank;
                Children[0].SetValue(FrameworkElement.NameProperty, "dummy_" + m_ID);
                m_First =null;
            }
            else
            {
                Children.RemoveAt(2);
                m_Second = null;
            }
        }

        public UIElement UnDock(Display dock)
        {
            // de is whichever side is not being undocked. It survives and takes this panel's
            // place.
            UIElement de = (dock.ContainerPanel == Children[0]) ? Children[2] : Children[0];
            Children.Clear();


            VPDockingPanel parent = ParentDock as VPDockingPanel;
            if (null == parent)
            {
                ParentDock.Children.Remove(this);
                ParentDock.Children.Add(de);
            }
            else
            {
                // Detaching this panel from the parent and then adding de puts de into the same
                // slot this panel held.
                parent.Detach( this );
                parent.Add( de );
            }

            if( de is VPDockingPanel )
            {
                VPDockingPanel dp = (de as VPDockingPanel);
                dp.ParentDock = ParentDock;
                // A nested dock panel that survives is stretched over the space the undocked
                // display gave up.
                Expand(dp, dock.ContainerPanel);
            }
            else
            {
                Display p = de == m_First.Display.ContainerPanel ? m_First.Display : m_Second.Display;
                p.VisualParent = ParentDock;
            }

            // The undocked display floats on the display root with its top-left corner at 30, 30.
            DisplayManager.Current.DisplayRoot.Children.Add(dock.ContainerPanel);
            dock.VisualParent = DisplayManager.Current.DisplayRoot;
            dock.ContainerPanel.SetValue(Canvas.TopProperty, 30.0);
            dock.ContainerPanel.SetValue(Canvas.LeftProperty, 30.0);

            return de;
        }

        /// <summary>
        /// The factor on the split axis is (main + dock + splitter) / main. A 400-wide main beside
        /// a 199-wide dock gives 600 / 400 = 1.5, so main is scaled to fill both. Only one axis
        /// changes.
        /// </summary>
        void Expand( VPDockingPanel main , Panel dock)
        {
            double fx = 1.0;
            double fy = 1.0;

            switch (Orientation)
            {
                case System.Windows.Controls.Orientation.Horizontal:
                    fx = (main.Width + dock.Width + SplitterWidth) / main.Width;
                    break;
                case System.Windows.Controls.Orientation.Vertical:
                    fy = (main.Height + dock.Height + SplitterWidth) / main.Height;
                    break;
            }
            ShrinkPanel(main, fx, fy);

            // Dividing by the current scale turns the dock's scaled size back into its unscaled
            // size before the transform is dropped. For example, Width 100 at ScaleX 0.5 becomes
            // 200.
            if (dock.RenderTransform != null && dock.RenderTransform as ScaleTransform != null)
            {
                dock.Width /= ((dock.RenderTransform) as ScaleTransform).ScaleX;
                dock.Height /= ((dock.RenderTransform) as ScaleTransform).ScaleY;
                dock.RenderTransform = null;
            }
        }

        /// <summary>
        /// Does the same as the panel overload for a pair of displays, scaling main through
        /// Display.Shrink.
        /// </summary>
        void Expand( Display main, Display dock)
        {
            double fx = 1.0;
            double fy = 1.0;

            switch (Orientation)
            {
                case System.Windows.Controls.Orientation.Horizontal:
                    fx = (main.Width + dock.Width + SplitterWidth) / main.Width;
                    break;
                case System.Windows.Controls.Orientation.Vertical:
                    fy = (main.Height + dock.Height + SplitterWidth) / main.Height;
                    break;
            }
            main.Shrink(fx, fy);

            if (dock.ContainerPanel.RenderTransform != null && dock.ContainerPanel.RenderTransform as ScaleTransform != null)
            {
                dock.ContainerPanel.Width /= ((dock.ContainerPanel.RenderTransform) as ScaleTransform).ScaleX;
                dock.ContainerPanel.Height /= ((dock.ContainerPanel.RenderTransform) as ScaleTransform).ScaleY;
                dock.ContainerPanel.RenderTransform = null;
            }
        }

        /// <summary>
        /// Fills the blank first slot when Detach left one. Otherwise the child is appended as the
        /// second content.
        /// </summary>
        public void Add(UIElement child)
        {
            if (m_blank != Children[0])
            {
                Children.Add(child );
                m_Second = new DockContent(child);
            }
            else
            {
                Children[0] = child;
                m_First = new DockContent(child);
            }
        }

        public void AddChild( VPDockingPanel child )
        {
            Add(child);
            child.ParentDock = this;
        }

        /// <summary>
        /// The recursion runs up to the top first, so the text lists the outermost panel under
        /// "Root" and then each nested level down to this one, one per line.
        /// </summary>
        public string ToStringR()
        {
            if( ParentDock as VPDockingPanel != null)
            {
                return (ParentDock as VPDockingPanel).ToStringR() + "\n" + this.ToString();
            }
            return "Root \n"+ this.ToString();
        }

        string ChildToString(UIElement ch) 
        {
            // Gives the element name, the first three letters of its Visibility (such as "Vis" or
            // "Col"), and its width and height.
            return ch.GetValue(FrameworkElement.NameProperty).ToString() + ":" + ch.Visibility.ToString().Substring(0, 3) + " W:" + ch.GetValue(FrameworkElement.WidthProperty) + " H:" + ch.GetValue(FrameworkElement.HeightProperty);
        }

        public override string ToString()
        {
            string r = ChildToString(Children[0]);
            string r2 = ChildToString(Children[1]);
            string r3 = "n/a";
            if (3 == Children.Count)
            {
                r3 = ChildToString(Children[2]);
            }

            // Formatted as DP<id>:<width>*<height> followed by the first child, the splitter and
            // the second child in brackets, with "n/a" when there is no third child.
            return String.Format("DP{0}:{4}*{5} [{1}][{2}][{3}]", m_ID, r,r2,r3,Width,Height);
        }

        private void AddSplitter()
        {
            m_Splitter = new Canvas();

            // Mouse handlers and a resize cursor are attached only when m_Resizable is set.
            // Otherwise the splitter is just a gray bar.
            if (m_Resizable)
            {
                m_Splitter.MouseLeftButtonDown += new MouseButtonEventHandler(m_Splitter_MouseLeftButtonDown);
                m_Splitter.MouseLeftButtonUp += new MouseButtonEventHandler(m_Splitter_MouseLeftButtonUp);
                m_Splitter.MouseMove += new MouseEventHandler(m_Splitter_MouseMove);
            }


            if (System.Windows.Controls.Orientation.Horizontal == Orientation)
            {
                m_Splitter.Width = SplitterWidth;
                if( m_Resizable )
                {
                    m_Splitter.Cursor = Cursors.SizeWE;
                }
            }
            else
            {
                m_Splitter.Height = SplitterWidth;
                if (m_Resizable)
                {
                    m_Splitter.Cursor = Cursors.SizeNS;
                }
            }
            m_Splitter.Background = new SolidColorBrush(Colors.Gray); 
            m_Splitter.SetValue(FrameworkElement.NameProperty, "dspl_" + m_ID);


            Children.Add(m_Splitter);
        }

        void m_Splitter_MouseMove(object sender, MouseEventArgs e)
        {
            // m_Line exists only between button down and button up, so moving the pointer over the
            // splitter without dragging draws nothing.
            if( null != m_Line )
            {
                DrowLine(e.GetPosition(DisplayManager.Current.DisplayRoot), e.GetPosition(this));
            }
        }

        public void Swap()
        {
            UIElement ch1 = Children[0];
            UIElement ch2 = Children[2];

            // A blank Canvas holds index 0 first, so ch1 is already out of the collection when it
            // is placed at index 2. Only the visual order changes, and m_First and m_Second keep
            // their displays.
            Children[0] = new Canvas();
            Children[2] = ch1;
            Children[0] = ch2;
        }

        public void Replace(Display oldDisplay, Display newDisplay)
        {
            // A display that is not docked is first scaled to the old display's size as a whole.
            if (Docking.None == oldDisplay.Docking)
            {
                newDisplay.Shrink(oldDisplay.Width / newDisplay.Width, oldDisplay.Height / newDisplay.Height);
            }
            newDisplay.ContainerPanel.SetValue(FrameworkElement.NameProperty, oldDisplay.ContainerPanel.GetValue(FrameworkElement.NameProperty).ToString() + "_" + m_ID);
            newDisplay.Detach();

            UIElement child;

            // The children are cleared and added again in the order content, splitter, content,
            // with the new display in the old one's slot.
            if (oldDisplay == m_First.Display)
            {
                m_First = new DockContent(newDisplay);
                child = Children[2];
                Children.Clear();
                Children.Add(newDisplay.ContainerPanel);
                Children.Add(m_Splitter);
                Children.Add(child);
            }
            else
            {
                m_Second = new DockContent(newDisplay);
                child = Children[0];
                Children.Clear();
                Children.Add(child);
                Children.Add(m_Splitter);
                Children.Add(newDisplay.ContainerPanel);
            }

            bool reverse;
            // Only the cross axis is matched to the old display. reverse records whether the new
            // display is larger along the split axis and is passed on to the global dock resize.
            if (System.Windows.Controls.Orientation.Vertical == Orientation)
            {
                reverse = newDisplay.Height > oldDisplay.Height;

                if (newDisplay.DisplaySettings.EnableScaling)
                {
                    newDisplay.Shrink(oldDisplay.Width / newDisplay.Width, 1);
                }
                else
                {
                    newDisplay.Width = oldDisplay.Width;
  
                }
            }
            else
            {
                reverse = newDisplay.Width > oldDisplay.Width;
                if (newDisplay.DisplaySettings.EnableScaling)
                {
                    newDisplay.Shrink(1, oldDisplay.Height / newDisplay.Height);
                }
                else
                {
                    newDisplay.Height = oldDisplay.Height;
                }
            }

            newDisplay.VisualParent = this;

            oldDisplay.VisualParent = null;

            MacroProcessor.ResizeAllDocks(reverse);
        }

        void m_Splitter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The split moves only when both sides allow resizing and the drop point lies strictly
            // inside the panel. The guide line is removed either way.
            if (CanResize())
            {
                Point rel = e.GetPosition(this);

                if (0 < rel.X && 0 < rel.Y && rel.X < Width && rel.Y < Height)
                {
                    Panel p1 = (Panel)Children[0];
                    Panel p2 = (Panel)Children[2];

                    if (System.Windows.Controls.Orientation.Horizontal == Orientation)
                    {
                        // p2 is scaled first because its factor reads p1's current width. With p1
                        // 300 and p2 200, a drop at X 350 gives p2 a factor of 150 / 200 = 0.75
                        // and p1 a factor of 350 / 300, so the total stays 500.
                        ShrinkPanel(p2, (p2.Width + p1.Width - rel.X) / p2.Width, 1);
                        ShrinkPanel(p1, rel.X / p1.Width, 1);
                    }
                    else
                    {
                        ShrinkPanel(p2, 1, (p2.Height + p1.Height - rel.Y) / p2.Height);
                        ShrinkPanel(p1, 1, rel.Y / p1.Height);
                    }
                }
            }

            m_Splitter.ReleaseMouseCapture();
            if (null != m_Line)
            {
                m_Line.Visibility = System.Windows.Visibility.Collapsed;
                DisplayManager.Current.DisplayRoot.Children.Remove(m_Line);
                m_Line = null;
            }
        }

        /// <summary>
        /// Asks both contents. A panel whose first or second slot is empty after Detach has null
        /// there.
        /// </summary>
        public bool CanResize()
        {
            return m_First.CanResize() && m_Second.CanResize();
        }

        /// <summary>
        /// The first side's length divided by the second's along the split axis. For example, 300
        /// and 200 give 1.5.
        /// </summary>
        public double Ratio
        {
            get
            {
                Panel p1 = (Panel)Children[0];
                Panel p2 = (Panel)Children[2];

                if (System.Windows.Controls.Orientation.Horizontal == Orientation)
                {
                    return p1.Width / p2.Width;
                }
                else
                {
                    return p1.Height / p2.Height;
                }
            }
            set
            {
                Panel p1 = (Panel)Children[0];
                Panel p2 = (Panel)Children[2];

                // The split keeps its length and is divided in the given ratio, as a splitter
                // drop divides it: with p1 = 300 and p2 = 200, a ratio of 4 gives 400 and 100.
                if (System.Windows.Controls.Orientation.Horizontal == Orientation)
                {
                    double first = (p1.Width + p2.Width) * value / (1 + value);
                    // p2 is rescaled before p1 so that p2's factor is computed from p1's old
                    // length.
                    ShrinkPanel(p2, (p2.Width + p1.Width - first) / p2.Width, 1);
                    ShrinkPanel(p1, first / p1.Width, 1);
                }
                else
                {
                    double first = (p1.Height + p2.Height) * value / (1 + value);
                    ShrinkPanel(p2, 1, (p2.Height + p1.Height - first) / p2.Height);
                    ShrinkPanel(p1, 1, first / p1.Height);
                }
                
            }
        }
        void m_Splitter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the mouse keeps move and button-up events coming to the one-unit splitter
            // after the pointer leaves it.
            m_Splitter.CaptureMouse();
            DrowLine(e.GetPosition(DisplayManager.Current.DisplayRoot), e.GetPosition(this));
        }

        Line m_Line;
        /// <summary>
        /// abs is the pointer position on the display root and rel is its position on this panel,
        /// so abs minus rel gives this panel's origin on the root. For a side-by-side split with
        /// abs (500, 120), rel (200, 20) and Height 300, the line runs at X 500 from Y 100 to Y
        /// 400.
        /// </summary>
        private void DrowLine(Point abs, Point rel)
        {
            if (null == m_Line)
            {
                m_Line = new Line();
                m_Line.StrokeThickness = 0.2;
                m_Line.Stroke = new SolidColorBrush(Colors.Black);
                m_Line.StrokeDashArray = new DoubleCollection() { 20, 4 };
                m_Line.Visibility = System.Windows.Visibility.Visible;
                DisplayManager.Current.DisplayRoot.Children.Add(m_Line);
            }

            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                m_Line.X1 = abs.X;
                m_Line.X2 = abs.X;
                m_Line.Y1 = abs.Y - rel.Y;
                m_Line.Y2 = abs.Y - rel.Y + Height;
            }
            else
            {
                m_Line.X1 = abs.X - rel.X;
                m_Line.X2 = abs.X - rel.X + Width;
                m_Line.Y1 = abs.Y;
                m_Line.Y2 = abs.Y;
            }
        }

        private static void ShrinkPanel(Panel p, double scaleX, double scaleY)
        {
            VPDockingPanel dp = p as VPDockingPanel;

            if (null == dp)
            {
                // Factors multiply into any existing transform. A panel already at ScaleX 0.5 that
                // is scaled by 1.5 ends at 0.75.
                ScaleTransform scaleTransform = p.RenderTransform as ScaleTransform;

                if (null == scaleTransform)
                {
                    scaleTransform = new ScaleTransform();
                    scaleTransform.ScaleX = scaleX;
                    scaleTransform.ScaleY = scaleY;
                    p.RenderTransform = scaleTransform;
                }
                else
                {
                    scaleTransform.ScaleX *= scaleX;
                    scaleTransform.ScaleY *= scaleY;
                }

            }
            else
            {
                // children
                ShrinkPanel((Panel)dp.Children[0], scaleX, scaleY);
                // A nested dock panel is not transformed itself. Its two contents are scaled
                // recursively, which leaves its splitter at full thickness.
                ShrinkPanel((Panel)dp.Children[2], scaleX, scaleY);
            }
            // Every panel also has its logical size multiplied by the factor, nested dock panels
            // included, so the layout sizes follow the visual scale.
            p.Width *= scaleX;
            p.Height *= scaleY;  
        }
        /// <summary>
        /// Applies only to side-by-side panels, where height is the shared cross-axis size. Stacked
        /// panels ignore it.
        /// </summary>
        public void SetHeight(double value)
        {
            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                Height = value;
                m_First.Height = value;
                m_Second.Height = value;
            }
        }

        /// <summary>
        /// Applies only to stacked panels, where width is the shared cross-axis size.
        /// </summary>
        internal void SetWidth(double value)
        {
            if (Orientation == System.Windows.Controls.Orientation.Vertical)
            {
                Width = value;
                m_First.Width = value;
                m_Second.Width = value;
            }
        }

        /// <summary>
        /// Both contents resize first. The cross axis then grows by the delta, and the split axis
        /// is recomputed as the sum of the two contents plus the splitter. Any exception is caught
        /// and dropped, leaving the sizes as far as they got.
        /// </summary>
        public void Resize(double dX, double dY)
        {
            try
            {
                m_First.ResizeDock(dX, dY);
                m_Second.ResizeDock(dX, dY);

                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                {
                    // adjust the size of the container
                    Height += dY;
                    Width = m_First.Width + m_Second.Width + SplitterWidth;
                }
                else
                {
                    // adjust the size of the container
                    Width += dX;
                    Height = m_First.Height + m_Second.Height + SplitterWidth;
                }
            }
            catch( Exception )
            {

            }
        }
    }
}
