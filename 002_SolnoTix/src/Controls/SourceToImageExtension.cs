/*
 * A markup extension that returns a new Image whose Source follows, by resource reference, the key
 * given in Path, sized to that resource's own height and width.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SolnoTix.Controls {
    public class SourceToImageExtension : MarkupExtension {
        public SourceToImageExtension() {}
        public SourceToImageExtension(object path) {
            Path = path;
        }
        [ConstructorArgument("Path")]
        public object Path {get;set;}

        public override object ProvideValue(IServiceProvider serviceProvider) {
            var image = new Image();
            image.SetResourceReference(Image.SourceProperty, Path);
            // If Source is still null here, NaN leaves Height and Width to automatic layout
            // sizing.
            image.Height = image.Source?.Height ?? double.NaN;
            image.Width = image.Source?.Width ?? double.NaN;
            return image;
        }
    }
}
