using System;
using System.Windows;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Exception if a property is changed but for an unexpected type
    /// </summary>
    public class PropertyChangeException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyChangeException(Type objDataType, Type valueDataType, DependencyObject d, DependencyPropertyChangedEventArgs e) :
            base("Type mismatch in propchange " + e.Property.ToString() + " for " + objDataType.Name + " / " + valueDataType.Name + " expected - got " + d.GetType().Name + "/" + e.NewValue.GetType().Name)
        {
        }

    }
}
