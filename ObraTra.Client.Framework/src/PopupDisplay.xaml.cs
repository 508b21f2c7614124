/*
 * Code-behind for the frame around a popup display, with a caption bar, a close button and a
 * content border holding one child. Callers wire up the behaviour by passing event handlers for
 * closing and dragging. The popup only reports its geometry, the title bar height and the border
 * thickness, so the caller can do the positioning.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace ObraTra.Client.Framework
{
    public partial class PopupDisplay : UserControl
    {
        public PopupDisplay()
        {
            // Required to initialize variables
            InitializeComponent();
        }
        /// <summary>
        /// The close button column is hidden by clamping its MaxWidth to 0 rather than by
        /// collapsing it. The handler is attached whether or not the button is shown.
        /// </summary>
        public void ToggleCloseButton(bool showCloseButton, RoutedEventHandler closeHandler)
        {
            if (showCloseButton)
            {
                _closeButtonColumn.MaxWidth = Double.PositiveInfinity;
            }
            else
            {
                _closeButtonColumn.MaxWidth = 0;
            }

            _closeButton.Click += closeHandler;
        }
        public void ToggleTitlebar(bool showTitlebar)
        {
            if (showTitlebar)
            {
                _borderCaptionCanvas.Visibility = Visibility.Visible;
                // With the caption bar visible, the content border has no top edge and only the
                // outer top corners are rounded, so the caption and the content join as one frame.
                _contentCanvas.BorderThickness = new Thickness(1, 0, 1, 1);
                _outerBorder.CornerRadius = new CornerRadius(3, 3, 0, 0);
            }
            else
            {
                _borderCaptionCanvas.Visibility = Visibility.Collapsed;
                _contentCanvas.BorderThickness = new Thickness(1);
                _outerBorder.CornerRadius = new CornerRadius(0);
            }
        }
        public void SetCaption(String caption)
        {
            _captionText.Text = String.IsNullOrEmpty(caption) ? "" : caption;
        }
        /// <summary>
        /// Only attaches the handlers to the drag area; the caller does the moving itself.
        /// </summary>
        public void SetDraggable(MouseButtonEventHandler mouseDownHandler, MouseButtonEventHandler mouseUpHandler, MouseEventHandler mouseMoveHandler)
        {
            _draggable.MouseLeftButtonDown += mouseDownHandler;
            _draggable.MouseLeftButtonUp += mouseUpHandler;
            _draggable.MouseMove += mouseMoveHandler;
        }
        public double GetTitlebarHeight()
        {
            return _borderCaptionCanvas.Height;
        }
        public Thickness GetPopupThickness()
        {
            var thickness = new Thickness();

            thickness.Left = _contentCanvas.BorderThickness.Left;
            thickness.Right = _contentCanvas.BorderThickness.Right;
            thickness.Bottom = _contentCanvas.BorderThickness.Bottom;
            // The top is the caption height while the caption is visible; otherwise it is the
            // border's own top edge. After ToggleTitlebar(true) with a 20-pixel caption this gives
            // (1,20,1,1), and after ToggleTitlebar(false) it gives (1,1,1,1).
            thickness.Top = _borderCaptionCanvas.Visibility == Visibility.Visible ? _borderCaptionCanvas.Height : _contentCanvas.BorderThickness.Top;

            return thickness;
        }
        public void AddContent(UIElement content)
        {
            // Replaces any earlier content, because the border holds only a single child.
            _contentCanvas.Child = content;
        }
        public UIElement GetContent()
        {
            return _contentCanvas.Child;
        }
    }
}
