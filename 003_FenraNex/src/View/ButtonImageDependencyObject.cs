/*
 * Declares two attached properties, an ImageSource and a Uri, that any dependency object, for
 * example a button, can carry and that XAML styles or templates can read through the matching
 * static Get and Set accessors. Both default to null and register no change callback, so setting
 * one only stores the value.
 */
using System;
using System.Windows;
using System.Windows.Media;
 
namespace RealPresenceContent.View
{
    public class ButtonImageDependencyObject : DependencyObject
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached("Image", typeof(ImageSource), typeof(ButtonImageDependencyObject), new FrameworkPropertyMetadata(null));
        public static ImageSource GetImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ImageProperty);
        }
        public static void SetImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageProperty, value);
        }
 
        /// <summary>
        /// Same pattern as Image, but it holds a Uri for templates that load the picture
        /// themselves.
        /// </summary>
        public static readonly DependencyProperty ImageUriProperty = DependencyProperty.RegisterAttached("ImageUri", typeof(Uri), typeof(ButtonImageDependencyObject), new FrameworkPropertyMetadata(null));
        public static Uri GetImageUri(DependencyObject obj)
        {
            return (Uri)obj.GetValue(ImageUriProperty);
        }
        public static void SetImageUri(DependencyObject obj, Uri value)
        {
            obj.SetValue(ImageUriProperty, value);
        }
    }
}
