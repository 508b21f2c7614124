namespace ObraTra.Client.Toolkit.Utilities
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    internal static class Utilities
    {
        /// <summary>
        /// This method only exists to make it easier to split the product logic from the design logic.
        /// In Silverlight 3.0, the Application.RootVisual property can only be set once.
        /// This means that blend cannot create an empty main page and display its
        /// contents. Instead it has to create another UI-less control and
        /// set that to RootVisual. In order for product logic to work, everything
        /// that traverses up the visual tree must implement their own GetRootVisual,
        /// hence this class. It's just a pass through in production, but at design time
        /// it will make the UI appear in design view.
        /// </summary>
        internal static UIElement GetRootVisual(this UIElement element)
        {
            // The element argument is ignored, so every caller gets the application's root visual.
            return Application.Current.RootVisual;
        }

        internal static bool IsInVisualTree(this FrameworkElement elem)
        {
            FrameworkElement parent = elem;
            // Climbs until neither the logical nor the visual parent is a FrameworkElement, then
            // checks whether that top element is the root visual. Anything detached, such as
            // unattached popup content, yields false.
            while (parent.Parent is FrameworkElement || VisualTreeHelper.GetParent(parent) is FrameworkElement)
            {
                // The logical parent is preferred. The visual parent covers template parts, whose
                // logical Parent is null.
                parent = (parent.Parent ?? VisualTreeHelper.GetParent(parent)) as FrameworkElement;
            }
            return parent == Application.Current.RootVisual;
        }

        internal static FrameworkElement GetKeyboardFocusedElement()
        {
            return Keyboard.FocusedElement as FrameworkElement;
        }

        /// <summary>
        /// Appends to errors instead of throwing, so a caller can check every part and report once.
        /// A missing optional child is accepted, but a wrong type is reported whether or not the
        /// child is required.
        /// </summary>
        internal static void VerifyTemplateChild(Type type, string childType, string childName, object child, bool required, ref string errors)
        {
            if (child == null)
            {
                if (required)
                {
                    errors += string.Format(CultureInfo.InvariantCulture, "\nThe {0} {1} is null!", childType, childName);
                }
                return;
            }
            if (!type.IsInstanceOfType(child))
            {
                errors += string.Format(CultureInfo.InvariantCulture, "The {0} {1} isn't an instance of {2}!", childType, childName, type.Name);
            }
        }

        internal static Storyboard GetStoryBoard(FrameworkElement root, string groupName, string stateName)
        {
            // Returns null when the group or the state is absent.
            IList groups = VisualStateManager.GetVisualStateGroups(root);
            Storyboard storyboard = null;
            for (int i = 0; i < groups.Count; i++)
            {
                var group = groups[i] as VisualStateGroup;
                if (group.Name == groupName)
                {
                    for (int j = 0; j < group.States.Count; j++)
                    {
                        var state = group.States[j] as VisualState;
                        if (state.Name == stateName)
                        {
                            storyboard = state.Storyboard;
                            break;
                        }
                    }
                    // The search ends after the first group with this name, even if that group
                    // lacks the state.
                    break;
                }
            }

            return storyboard;
        }
    }
}
