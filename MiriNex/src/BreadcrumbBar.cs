using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PVControlPointManagedLibrary;

namespace MiriNex
{
    /// <summary>
    /// The trail of opened folders: a button for the server root, then one for each folder. A click
    /// goes back to that folder, and ContainerChange tells the window to show it.
    /// </summary>
    public class BreadcrumbBar : UserControl
    {
        public event RoutedEventHandler ContainerChange;

        public BreadcrumbBar()
        {
            m_panel.Orientation = Orientation.Horizontal;
            Content = m_panel;
        }

        /// <summary>
        /// A new server starts the trail again at its root; no change is raised.
        /// </summary>
        public PVMediaServerM CurrentServer
        {
            set
            {
                m_server = value;
                m_items.Clear();
                Refresh();
            }
        }

        public bool HasContainers
        {
            get { return m_items.Count > 0; }
        }

        /// <summary>
        /// The last folder of the trail, or null at the server root.
        /// </summary>
        public PVMediaItemM CurrentContainer
        {
            get { return m_items.Count > 0 ? m_items[m_items.Count - 1] : null; }
        }

        public void AppendItem(PVMediaItemM item)
        {
            m_items.Add(item);
            Refresh();
        }

        /// <summary>
        /// Goes up one folder. Does nothing at the root or while the bar is disabled.
        /// </summary>
        public void PopItem()
        {
            if (IsEnabled && m_items.Count > 0)
            {
                GoBackTo(m_items.Count - 1);
            }
        }

        private void GoBackTo(int count)
        {
            m_items.RemoveRange(count, m_items.Count - count);
            Refresh();
            if (ContainerChange != null)
            {
                ContainerChange(this, new RoutedEventArgs());
            }
        }

        private void Refresh()
        {
            m_panel.Children.Clear();
            AddButton(m_server == null ? "" : m_server.Name, 0);
            for (int i = 0; i < m_items.Count; i++)
            {
                AddButton(m_items[i].Name, i + 1);
            }
        }

        private void AddButton(string text, int count)
        {
            Button button = new Button();
            button.Content = text;
            button.Click += (sender, e) => GoBackTo(count);
            m_panel.Children.Add(button);
        }

        private StackPanel m_panel = new StackPanel();
        private PVMediaServerM m_server;
        private List<PVMediaItemM> m_items = new List<PVMediaItemM>();
    }
}
