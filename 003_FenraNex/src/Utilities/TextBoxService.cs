/*
 * Adds an attached IsNumericOnly property that limits a WPF TextBox to digit characters. Setting
 * it true attaches three handlers. One rejects typed text that is not all digits, one swallows the
 * Space key, and one strips text added by other means, such as pasting, when the result is not all
 * digits. Setting it false detaches the same handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace RealPresenceContent.Utilities
{
    public static class TextBoxService
    {
        public static readonly DependencyProperty IsNumericOnlyProperty =
            DependencyProperty.RegisterAttached("IsNumericOnly", typeof(bool), typeof(TextBoxService), new UIPropertyMetadata(false, OnIsNumericOnlyChanged));

        public static bool GetIsNumericOnly(DependencyObject d)
        {
            return (bool)d.GetValue(IsNumericOnlyProperty);
        }

        public static void SetIsNumericOnly(DependencyObject d, bool value)
        {
            d.SetValue(IsNumericOnlyProperty, value);
        }

        /// <summary>
        /// The cast assumes the property is only set on a TextBox; on any other element it throws
        /// InvalidCastException.
        /// </summary>
        private static void OnIsNumericOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (TextBox)d;

            var value = (bool)e.NewValue;
            if (value)
            {
                textBox.PreviewTextInput += BlockNonDigitCharacters;
                textBox.TextChanged += textBox_TextChanged;
                textBox.PreviewKeyDown += ReviewKeyDown;
            }
            else
            {
                textBox.PreviewTextInput -= BlockNonDigitCharacters;
                textBox.TextChanged -= textBox_TextChanged;
                textBox.PreviewKeyDown -= ReviewKeyDown;
            }
        }

        /// <summary>
        /// Runs after the text has already changed, so it catches edits that bypass
        /// PreviewTextInput, such as pasting. Only the first change is undone. For example, pasting
        /// "a3" into "12" at offset 1 gives "1a32", and removing 2 characters at offset 1 restores
        /// "12". Assigning Text raises this handler again, but "12" matches, so nothing more
        /// happens.
        /// </summary>
        static void textBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Regex regex = new Regex("^[0-9]+$");
            if (!regex.IsMatch((sender as System.Windows.Controls.TextBox).Text))
            {
                if (e.Changes.Count > 0)
                {
                    System.Collections.Generic.IEnumerator<TextChange> enumerator = e.Changes.GetEnumerator();
                    enumerator.MoveNext();
                    TextChange change = enumerator.Current;
                    // A pure deletion has AddedLength 0 and leaves the text as it is, even when
                    // the result is empty and fails the pattern.
                    if (change.AddedLength > 0 && (!String.IsNullOrEmpty((sender as System.Windows.Controls.TextBox).Text)))
                    {
                        (sender as System.Windows.Controls.TextBox).Text = (sender as System.Windows.Controls.TextBox).Text.Remove(change.Offset, change.AddedLength);
                    }
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Each piece of composed input must consist entirely of digits, so "5" passes and "5." or
        /// "-" is marked handled and never reaches the box.
        /// </summary>
        private static void BlockNonDigitCharacters(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]+$");
            e.Handled = !regex.IsMatch((e.Text));
        }

        static void ReviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
