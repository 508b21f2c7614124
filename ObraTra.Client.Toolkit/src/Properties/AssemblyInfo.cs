using System.Windows;

// The default styles of Window, Keypad, Scratchpad, DisplayViewer, DisplayThumb and
// DisplayThumbPreview are in Themes/generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
