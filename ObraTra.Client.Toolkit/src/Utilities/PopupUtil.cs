namespace ObraTra.Client.Toolkit.Utilities
{
  #region Using Directives

  using System;
  using System.Windows;
  using System.Windows.Controls.Primitives;
  using ObraTra.Client.Toolkit.Controls;

  #endregion

  public static class PopupUtil
  {
    /// <summary>Calculate best anchor position for popup.</summary>
    /// <remarks>This method finds the position of one frameworkelement relative to another.
    /// Position is aligned with the two regions are aligned according to respective anchors.</remarks>
    public static Point TestPosition(
          FrameworkElement positionElement, Anchor positionAnchor,
          FrameworkElement element, Anchor elementAnchor,
          double overlapHorizontal, double overlapVertical)
    {
      // Get the root of the visual tree
      UIElement rootVisual = Utilities.GetRootVisual(element);
      try
      {
        // The element's top-left corner in root coordinates, then moved to the chosen anchor
        // point.
        Point p = element.TransformToVisual(rootVisual).Transform(new Point());
        AnchorOffset(element.ActualSize(), ref p, elementAnchor, overlapHorizontal, overlapVertical);

        Point popupOffset = new Point();
        if (positionElement != null)
        {
          // Without a child element the popup offset stays at (0,0), so the popup's top-left
          // corner lands on the element's anchor.
          AnchorOffset(positionElement.ActualSize(), ref popupOffset, positionAnchor, overlapHorizontal, overlapVertical);
        }
        // Subtracting the popup's own anchor offset makes the two anchors meet. For example, an
        // element anchor at (100,50) and a popup BottomRight offset of (40,20) give (60,30).
        return new Point(p.X - popupOffset.X, p.Y - popupOffset.Y);
      }
      catch (Exception)
      {
        // Any failure, for example an element not in the visual tree, falls back to the origin
        // (0,0).
        return new Point();
      }
    }
    /// <summary>Calculate best anchor position for popup.</summary>
    /// <remarks>This method finds the position of one frameworkelement relative to another.
    /// Position is aligned with the two regions are aligned according to respective anchors.</remarks>
    public static Point TestPosition(Popup popup, Anchor popupAnchor, FrameworkElement element, Anchor elementAnchor, 
                                 double overlapHorizontal, double overlapVertical)
    {
      FrameworkElement popupElement = popup.Child as FrameworkElement;
      return TestPosition(popupElement, popupAnchor, element, elementAnchor, overlapHorizontal, overlapVertical);
    }
    /// <summary>Calculate best anchor position for popup.</summary>
    /// <remarks>This method finds the position of one frameworkelement relative to another.
    /// Position is aligned with the two regions are aligned according to respective anchors.</remarks>
    public static Point TestPosition(Popup popup, Anchor popupAnchor, FrameworkElement element, Anchor elementAnchor)
    {
      return TestPosition(popup, popupAnchor, element, elementAnchor, 0, 0);
    }

    static void AnchorOffset(Size elementSize, ref Point p, Anchor anchor, double overlapHorizontal, double overlapVertical)
    {
      // Right anchors move by the width less the overlap. For example, a width of 80 with an
      // overlap of 5 moves X by 75.
      if ((anchor == Anchor.TopRight) || (anchor == Anchor.BottomRight))
      {
        p.X += elementSize.Width - overlapHorizontal;
      }
      if ((anchor == Anchor.BottomLeft) || (anchor == Anchor.BottomRight))
      {
        p.Y += elementSize.Height - overlapVertical;
      }
      // Center ignores the overlap; TopLeft and any other value leave the point unchanged.
      if (anchor == Anchor.Center)
      {
        p.X += elementSize.Width / 2;
        p.Y += elementSize.Height / 2;
      }
    }
  }
}
