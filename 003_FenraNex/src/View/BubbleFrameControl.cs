/*
 * Gives a content control a template built in code: a Border with fixed four-pixel corners around
 * a ContentPresenter. The Border's background, brush, thickness and padding follow the control's
 * own properties, which start as white, gray, one pixel and eight pixels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RealPresenceContent.View
{
    /// <summary>
    /// The frame of the tip bubbles the popups show (help, snapshot, unpair menu): a bordered box around its content.
    /// </summary>
    public class BubbleFrameControl : ContentControl
    {
        public BubbleFrameControl()
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(4));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            Template = new ControlTemplate(typeof(BubbleFrameControl)) { VisualTree = border };

            // These are local values, so they beat any style setter; a caller changes them by
            // setting the properties after construction.
            Background = Brushes.White;
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
            Padding = new Thickness(8);
        }
    }
}
