// Stand-in for Blend's System.Windows.Interactivity: the XAML namespace its types are known by.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]
