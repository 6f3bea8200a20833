// Stand-in for Prism.Wpf: the XAML namespace its modularity and region types are known by.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Modularity")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]
