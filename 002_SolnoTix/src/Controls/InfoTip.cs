/*
 * Content controls that show a fixed icon: the base class turns the pack URI that each subclass
 * passes into a BitmapImage and stores it in ImageSource for a template to bind to. InfoTip and
 * QuestionTip differ only in the URI they pass.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SolnoTix.Controls
{
    public abstract class InfoTipBase : System.Windows.Controls.ContentControl
    {
        public BitmapSource ImageSource
        {
            get { return (BitmapSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(InfoTipBase), new PropertyMetadata(null));

        protected InfoTipBase(string imagePath)
        {
            // The image is created once in the constructor; setting ImageSource later replaces it
            // for that instance only.
            ImageSource = new BitmapImage(new Uri(imagePath));
        }
    }

    public class InfoTip : InfoTipBase
    {
        /// <summary>
        /// Pack URI to an image resource inside the SolnoTix.Controls assembly.
        /// </summary>
        public InfoTip() : base(@"pack://application:,,,/SolnoTix.UI;component/Themes/Images/info.png")
        {
        }
    }

    public class QuestionTip : InfoTipBase
    {
        public QuestionTip() : base(@"pack://application:,,,/SolnoTix.UI;component/Themes/Images/property-tooltip.png")
        {
        }
    }
}
