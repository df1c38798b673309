/*
 * A small message panel, centered over whatever holds it, on the system info background with
 * wrapping text; the text can only be set, through Message.
 */
using System.Windows;
using System.Windows.Controls;

namespace MiriNex
{
    /// <summary>
    /// A short message shown over the item list.
    /// </summary>
    public class InfoBox : UserControl
    {
        public InfoBox()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
            Background = SystemColors.InfoBrush;
            Padding = new Thickness(10);
            m_text.TextWrapping = TextWrapping.Wrap;
            Content = m_text;
        }

        public string Message
        {
            // Write-only: the text can be replaced but not read back through this control.
            set { m_text.Text = value; }
        }

        private TextBlock m_text = new TextBlock();
    }
}
