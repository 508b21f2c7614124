/*
 * Wraps one dockable item, either a Display or a VPDockingPanel, behind a single sizing surface so
 * callers can read and change width and height without knowing which it holds. Each constructor
 * fills one of the two fields, and every member tests m_Display first and falls back to m_Dock. A
 * display-backed item resizes by scaling through Shrink or by setting its size directly, depending
 * on its DisplaySettings. A dock-backed item forwards to the panel's own SetWidth, SetHeight and
 * Resize.
 */
using System.Windows.Controls;
using System.Windows;

namespace ObraTra.Client.Framework
{
    public class DockContent
    {
        Display m_Display;
        VPDockingPanel m_Dock;

        public Display Display { get { return m_Display; }}
        public VPDockingPanel Dock { get { return m_Dock; } }

        public DockContent(Display display)
        {
            m_Display = display;

            // Only display-backed content gets its container anchored to the top-left; the dock
            // constructors leave alignment untouched.
            m_Display.ContainerPanel.HorizontalAlignment = HorizontalAlignment.Left;
            m_Display.ContainerPanel.VerticalAlignment = VerticalAlignment.Top;
        }

        public DockContent(VPDockingPanel dock)
        {
            m_Dock = dock;
        }

        public DockContent(UIElement content)
        {
            if (content is VPDockingPanel)
            {
                m_Dock = content as VPDockingPanel;
            }
            else
            {
                // Any element that is not a docking panel is resolved to the Display containing it
                // through the current DisplayManager.
                m_Display = DisplayManager.Current.GetDisplayByChild(content);
            }
        }

        #region Dock resizing

        public bool CanResize()
        {
            // A display can be resized unless it is blank, and a dock defers to its own CanResize;
            // with neither field set the answer is false.
            if(null == m_Display)
            {
                return null != m_Dock && m_Dock.CanResize();
            }
            else
            return !m_Display.IsBlank;
        }

        public double Width
        {
            get
            {
                if (null != m_Display)
                    return m_Display.Width;
                else
                    return m_Dock.Width;
            }
            set
            {
                if (null != m_Display)
                {
                    // With scaling on, the new width becomes a ratio against the current one:
                    // going from 400 to 300 calls Shrink(0.75, 1), which leaves the vertical
                    // factor at 1.
                    if (m_Display.DisplaySettings.EnableScaling)
                    {
                        m_Display.Shrink(value / m_Display.Width, 1);
                    }
                    else
                    {
                        m_Display.Width = value;
                    }
                }
                else
                {
                    m_Dock.SetWidth(value);
                }
            }
        }

        public double Height
        {
            get
            {
                if (null != m_Display)
                    return m_Display.Height;
                else
                    return m_Dock.Height;
            }
            set
            {
                if (null != m_Display)
                {
                    if (m_Display.DisplaySettings.EnableScaling)
                    {
                        m_Display.Shrink(1, value / m_Display.Height);
                    }
                    else
                    {
                        m_Display.Height = value;
                    }
                }
                else
                {
                    m_Dock.SetHeight(value);
                }
            }
        }

        internal void ResizeDock(double dX, double dY)
        {
            // Only dock-backed content moves by a delta; for display-backed content this call does
            // nothing.
            if (null != m_Dock)
            {
                m_Dock.Resize(dX, dY);
            }
        }

        #endregion
    }
}
