/*
 * Holds an image's name, alignment text and its scaling and blink flags.
 */
using System.Windows;

namespace ObraTra.Client.Controls
{
    public class ImageSettings : DependencyObject
    {
        public string ImageName { get; set; }
        public string Alignment { get; set; }
        public bool Scaled { get; set; }
        public bool Blink { get; set; }
    }
}
