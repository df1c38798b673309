using System;
using System.Windows;
using PVControlPointManagedLibrary;

namespace MediaManager
{
    /// <summary>
    /// Reports the end of a copy. A music, photo or video type means the items went to a server on
    /// this computer, and the user may open the matching folder of their own.
    /// </summary>
    public static class MessageWindow
    {
        public static void Show(Window owner, string title, string text, MEDIA_ITEM_M_TYPE type)
        {
            Environment.SpecialFolder folder;
            switch (type)
            {
                case MEDIA_ITEM_M_TYPE.MUSIC:
                    folder = Environment.SpecialFolder.MyMusic;
                    break;
                case MEDIA_ITEM_M_TYPE.PHOTO:
                    folder = Environment.SpecialFolder.MyPictures;
                    break;
                case MEDIA_ITEM_M_TYPE.VIDEO:
                    folder = Environment.SpecialFolder.MyVideos;
                    break;
                default:
                    MessageBox.Show(owner, text, title);
                    return;
            }

            if (MessageBox.Show(owner, text + "\n\nOpen the folder?", title, MessageBoxButton.YesNo)
                == MessageBoxResult.Yes)
            {
                System.Diagnostics.Process.Start(Environment.GetFolderPath(folder));
            }
        }
    }
}
