namespace ObraTra.Client.Toolkit.Utilities
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Turns left-button presses on an element into drag moves, with the mouse captured until the
    /// button is released, and into double clicks. Positions are taken relative to RelativeTo, or
    /// to the root visual when RelativeTo is null.
    /// </summary>
    internal class MouseHelper
    {
        private readonly FrameworkElement element;
        private Point previousPosition;
        private bool isDragging;

        public MouseHelper(FrameworkElement dragElement)
        {
            element = dragElement;
            element.MouseLeftButtonDown += Element_MouseLeftButtonDown;
            element.MouseMove += Element_MouseMove;
            element.MouseLeftButtonUp += Element_MouseLeftButtonUp;
            element.LostMouseCapture += Element_LostMouseCapture;
        }

        public UIElement RelativeTo { get; set; }

        public event EventHandler<MouseDragEventArgs> MouseDragMove;

        public event MouseButtonEventHandler MouseDoubleClick;

        private UIElement Reference
        {
            get { return RelativeTo ?? element.GetRootVisual(); }
        }

        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double click does not start another drag.
            if (e.ClickCount == 2)
            {
                if (MouseDoubleClick != null)
                {
                    MouseDoubleClick(element, e);
                }
                return;
            }
            previousPosition = e.GetPosition(Reference);
            isDragging = element.CaptureMouse();
        }

        private void Element_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                Point position = e.GetPosition(Reference);
                if (MouseDragMove != null)
                {
                    MouseDragMove(this, new MouseDragEventArgs(e, previousPosition));
                }
                previousPosition = position;
            }
        }

        private void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDragging)
            {
                element.ReleaseMouseCapture();
            }
        }

        private void Element_LostMouseCapture(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }
    }

    /// <summary>
    /// One step of a drag: the current mouse event and the position of the step before, in the
    /// helper's reference coordinates.
    /// </summary>
    internal class MouseDragEventArgs : EventArgs
    {
        private readonly MouseEventArgs mouseArgs;

        public MouseDragEventArgs(MouseEventArgs mouseArgs, Point previousPosition)
        {
            this.mouseArgs = mouseArgs;
            PreviousPosition = previousPosition;
        }

        public Point PreviousPosition { get; private set; }

        public Point GetPosition(UIElement relativeTo)
        {
            return mouseArgs.GetPosition(relativeTo);
        }
    }
}
