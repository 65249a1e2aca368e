/*
 * Picks the item template for a sharing list by the type of the item: cloud files, monitors and
 * everything else each get their own template. Each template is looked up by key from the nearest
 * UserControl above the container in the visual tree, so that control, its ancestors or the
 * application resources must define all three keys.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RealPresenceContent.ViewModel.SignInMode;

namespace RealPresenceContent.ViewModel.TemplateSelectors
{
    public class SharingItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The walk starts from the container's parent, so the container itself is never
            // chosen, even if it is a UserControl.
            DependencyObject parent = container;
            do
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            while (!(parent is UserControl));

            if (item is CloudFileItem)
            {
                // FindResource throws when the key is not found, and the as cast yields null when
                // the resource is not a DataTemplate.
                return (parent as UserControl).FindResource("fileListItemWithButtonTemplate") as DataTemplate;
            }
            else if (item is MonitorInfo)
            {
                return (parent as UserControl).FindResource("monitorItemTemplate") as DataTemplate;
            }
            else
            {
                return (parent as UserControl).FindResource("sharingAppListItemTemplate") as DataTemplate;
            }
        }
    }
}
