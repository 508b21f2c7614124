/*
 * Lets a user drag a UserControl across its parent Canvas with the left mouse button; Attach must
 * be called to hook the handlers. Button down captures the mouse and records the pointer, each
 * move shifts Canvas.Top and Canvas.Left by the pointer delta, and button up applies the last
 * delta and releases capture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObraTra.Client.Trend
{
    public class FrameworkElementDragger
    {
        private Point m_beginDragPosition;
        /// <summary>
        /// Set on button down and cleared on button up, so moves made without a held button are
        /// ignored.
        /// </summary>
        private Boolean m_isDragging = false;
        private UserControl m_targetControl;

        public FrameworkElementDragger()
        {

        }

        /// <summary>
        /// Attachs the target Control.
        /// </summary>
        /// <param name="targetControl">The targetControl.</param>
        public void Attach(UserControl targetControl)
        {
            m_targetControl = targetControl;
            m_targetControl.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
            m_targetControl.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
            m_targetControl.MouseMove += new MouseEventHandler(OnMouseMove);
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs ea)
        {
            (sender as FrameworkElement).CaptureMouse();
            // Positions are taken relative to the parent Canvas so the deltas match the
            // Canvas.Left and Canvas.Top offsets being changed.
            m_beginDragPosition = ea.GetPosition(m_targetControl.Parent as Canvas);
            m_isDragging = true;
        }

        private void OnMouseMove(object sender, MouseEventArgs ea)
        {
            if (m_isDragging)
            {
                Point newPosition = ea.GetPosition(m_targetControl.Parent as Canvas);
                
           
                m_targetControl.SetValue(Canvas.TopProperty, ((double)m_targetControl.GetValue(Canvas.TopProperty) + newPosition.Y - m_beginDragPosition.Y));
                m_targetControl.SetValue(Canvas.LeftProperty, ((double)m_targetControl.GetValue(Canvas.LeftProperty) + newPosition.X - m_beginDragPosition.X));
                // Resetting the reference point makes each move add only its new delta; from
                // (100,50) to (110,45) adds 10 to Left and -5 to Top.
                m_beginDragPosition = newPosition;
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs ea)
        {
            if (m_isDragging)
            {
                Point endPosition = ea.GetPosition(m_targetControl.Parent as Canvas);


                m_targetControl.SetValue(Canvas.TopProperty, ((double)m_targetControl.GetValue(Canvas.TopProperty) + endPosition.Y - m_beginDragPosition.Y));
                m_targetControl.SetValue(Canvas.LeftProperty, ((double)m_targetControl.GetValue(Canvas.LeftProperty) + endPosition.X - m_beginDragPosition.X));
            }
            // Cleared outside the if, so any release ends the drag state.
            m_isDragging = false;
            (sender as FrameworkElement).ReleaseMouseCapture();
        }
    }
}
