/*
 * Lets the user drag a UserControl around its parent Canvas by holding the left mouse button.
 * Attach hooks the control's button-down, move and button-up events. Button-down captures the
 * mouse and records the start point. Each move adds the pointer's change since the last point to
 * Canvas.Top and Canvas.Left. Button-up applies the last change and releases capture.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace ObraTra.Client.Alarm
{
  public class FrameworkElementDragger
  {
    #region Fields
    private Point m_beginDragPosition;
    private bool m_isDragging;
    /// <summary>
    /// The control being moved; its Parent must be a Canvas, and its Canvas.Top and Canvas.Left
    /// must hold doubles for the casts below.
    /// </summary>
    private UserControl m_targetControl;
    #endregion

    #region Constructors
    public FrameworkElementDragger()
    {
    }
    #endregion

    //Methods
    public void Attach(UserControl targetControl)
    {
      m_targetControl = targetControl;
      m_targetControl.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
      m_targetControl.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
      m_targetControl.MouseMove += this.OnMouseMove;
    }

    private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs ea)
    {
      (sender as FrameworkElement).CaptureMouse();
      m_beginDragPosition = ea.GetPosition((m_targetControl.Parent as Canvas));
      m_isDragging = true;
    }

    private void OnMouseMove(object sender, MouseEventArgs ea)
    {
      if (m_isDragging == true)
      {
        Point point = ea.GetPosition((m_targetControl.Parent as Canvas));
        // For example, with Top at 100 and the last point at y 50, a move to y 60 sets Top to 110.
        // The last point then becomes 60, so the next move only adds its own change.
        m_targetControl.SetValue(Canvas.TopProperty, (double)m_targetControl.GetValue(Canvas.TopProperty) + point.Y - m_beginDragPosition.Y);
        m_targetControl.SetValue(Canvas.LeftProperty, (double)m_targetControl.GetValue(Canvas.LeftProperty) + point.X - m_beginDragPosition.X);
        m_beginDragPosition = point;
      }
    }

    private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs ea)
    {
      if (m_isDragging == true)
      {
        Point point = ea.GetPosition((m_targetControl.Parent as Canvas));
        m_targetControl.SetValue(Canvas.TopProperty, (double)m_targetControl.GetValue(Canvas.TopProperty) + point.Y - m_beginDragPosition.Y);
        m_targetControl.SetValue(Canvas.LeftProperty, (double)m_targetControl.GetValue(Canvas.LeftProperty) + point.X - m_beginDragPosition.X);
      }
      // Cleared unconditionally so a stray button-up leaves the dragger idle.
      m_isDragging = false;

      (sender as FrameworkElement).ReleaseMouseCapture();
    }
  }
}
