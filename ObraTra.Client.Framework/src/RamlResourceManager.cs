/*
 * Prepares a loaded display tree for its runtime behaviour. Initialize first makes brushes and
 * path geometries mutable across the whole logical tree. It then walks the panels and initialises
 * each resource item found in an element's resources or implemented by the element itself. The
 * thawing pass runs first, so resource items set up in the second pass work on the replacement
 * brushes and geometries rather than on the frozen ones that were swapped out.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.API;
using ObraTra.Client.Util;
using ObraTra.Client.Toolkit;
using System.Windows.Markup;

namespace ObraTra.Client.Framework
{
    public class RamlResourceManager
    {
        public RamlResourceManager()
        {
        }

        public void Initialize(DisplaySettings displaySettings, Panel contentPanel)
        {
            ThawShapes(contentPanel);
            AddResourceItems(displaySettings, contentPanel);
        }
        /// <summary>
        /// Silverlight read path markup into a PathGeometry with no Transform, and a colour name
        /// into a brush of its own; the animations rely on that (they add a MatrixTransform where
        /// there is none and change it, read the figures, and set brush colours). WPF reads path
        /// markup into a frozen StreamGeometry, gives every geometry the frozen identity transform
        /// and shares a frozen brush per colour name, so each shape is given Silverlight's form.
        /// </summary>
        private static void ThawShapes(DependencyObject element)
        {
            var shape = element as Shape;
            if (shape != null)
            {
                // Clone returns an unfrozen copy, so this shape stops sharing the brush with other
                // shapes that use the same colour name.
                if (shape.Fill != null && shape.Fill.IsFrozen)
                {
                    shape.Fill = shape.Fill.Clone();
                }
                if (shape.Stroke != null && shape.Stroke.IsFrozen)
                {
                    shape.Stroke = shape.Stroke.Clone();
                }
            }
            var path = element as Path;
            if (path != null && path.Data != null)
            {
                if (path.Data is StreamGeometry)
                {
                    // CreateFromGeometry yields a PathGeometry whose figures can be read and
                    // changed, which a StreamGeometry does not allow.
                    path.Data = PathGeometry.CreateFromGeometry(path.Data);
                }
                // This is a reference comparison with the shared identity transform. Setting it to
                // null leaves the geometry without a transform, so a MatrixTransform can be added
                // later.
                if (!path.Data.IsFrozen && path.Data.Transform == Transform.Identity)
                {
                    path.Data.Transform = null;
                }
            }
            // Recursion follows the logical tree; children that are not DependencyObjects, such as
            // plain strings, are skipped.
            foreach (var child in LogicalTreeHelper.GetChildren(element))
            {
                var childObject = child as DependencyObject;
                if (childObject != null)
                {
                    ThawShapes(childObject);
                }
            }
        }
        /// <summary>
        /// Walks only through Panel children, so elements under other kinds of containers are not
        /// visited here.
        /// </summary>
        private void AddResourceItems(DisplaySettings displaySettings, Panel container)
        {
            for (int i = 0; i < container.Children.Count; i++)
            {
                FrameworkElement child = container.Children[i] as FrameworkElement;
                if (child != null)
                {
                    if (child.Resources != null)
                    {
                        // Resources are found by the element's name plus a suffix. An element
                        // named "Pump1" is checked for "Pump1_command", "Pump1_at" and so on, and
                        // keys that are missing are skipped.
                        foreach (var suffix in new[] { "_command",
                                                       "_at", "_ac", "_av", "_af", "_afMin", "_afMax",
                                                       "_aw", "_awMin", "_awMax", "_ah", "_ahMin", "_ahMax",
                                                       "_ahp", "_ahpMin", "_ahpMax", "_avp", "_avpMin", "_avpMax",
                                                       "_ar", "_arMin", "_arMax" })
                        {
                            var res = child.Resources[child.Name + suffix] as IRamlResourceItem;
                            if (res != null)
                            {
                                // A resource found by key is bound to the element that owns it,
                                // while an element that is itself a resource item is bound to its
                                // parent.
                                res.InitializeRamlResource(displaySettings, child);
                            }
                            // A resource that is a Panel has its own children set up recursively,
                            // as if it were part of the tree.
                            Panel panel = res as Panel;
                            if (panel != null)
                            {
                                AddResourceItems(displaySettings, panel);
                            }
                        }
                    }
                    var childResourceItem = child as IRamlResourceItem;
                    if (childResourceItem != null)
                    {
                        childResourceItem.InitializeRamlResource(displaySettings, child.Parent as FrameworkElement);
                    }
                    var panelGrandchild = child as Panel;
                    if (panelGrandchild != null)
                    {
                        AddResourceItems(displaySettings, panelGrandchild);
                    }
                }
            }
        }
    }
}
