/*
 * Builds a fixed-size window, centered on its owner, around a label, one size text box, and OK and
 * Cancel buttons; MaxCopySize writes and reads that box's text directly, so its value is only sure
 * to parse after the dialog returns true.
 */
using System.Windows;
using System.Windows.Controls;

namespace MiriNex
{
    /// <summary>
    /// Edits the maximum copy size in megabytes. OK closes with true only for a positive number.
    /// </summary>
    public class SettingsDialog : Window
    {
        public SettingsDialog()
        {
            Title = Locale.UIStrings.ProgramTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Button okButton = new Button();
            okButton.Content = "OK";
            okButton.IsDefault = true;
            okButton.Click += okButton_Click;
            Button cancelButton = new Button();
            cancelButton.Content = "Cancel";
            cancelButton.IsCancel = true;

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(10);
            panel.Children.Add(new Label() { Content = "Maximum copy size (MB):" });
            panel.Children.Add(m_sizeBox);
            panel.Children.Add(okButton);
            panel.Children.Add(cancelButton);
            Content = panel;
        }

        public double MaxCopySize
        {
            // double.Parse throws on text that is not a number, such as "abc" or an empty box, so
            // read this only after OK has succeeded.
            get { return double.Parse(m_sizeBox.Text); }
            set { m_sizeBox.Text = value.ToString(); }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            double size;
            if (double.TryParse(m_sizeBox.Text, out size) && size > 0)
            {
                // Setting DialogResult closes the dialog; for zero, negative or unparsable text
                // nothing happens, and the window stays open.
                DialogResult = true;
            }
        }

        private TextBox m_sizeBox = new TextBox();
    }
}
