/*
 * Wraps a native playlist item and keeps the inherited child list in step with it. Each edit goes
 * to the native playlist first, and the managed list changes only when the native call reports
 * success. With no native handle, single-item edits and Save return false, while AddItems,
 * InsertItems and RemoveRange return true. All children are served as non-container children.
 */
using System;
using System.Runtime.InteropServices;

namespace PVControlPointManagedLibrary
{
  public unsafe class PVMediaItemPlaylistM : PVMediaItemContainerM
  {
    private PVMediaItemPlaylistM()
    {
    }

    public PVMediaItemPlaylistM(string strPlaylistName)
    {
      // The name is copied to an ANSI buffer for the native create call and freed as soon as that
      // call returns.
      IntPtr szPlaylistName = Marshal.StringToHGlobalAnsi(strPlaylistName);
      PVMediaItemPlaylist* pPlaylist = NativeMethods.PVControlPointMediaItemPlaylistCreate(
        (sbyte*)szPlaylistName, PVMediaItem.MEDIA_ITEM_ORIGIN.LOCAL);
      Marshal.FreeHGlobal(szPlaylistName);
      // Stored as the base media item pointer, which every member below casts back to a playlist.
      m_pItem = (PVMediaItem*)pPlaylist;
    }

    public PVMediaItemPlaylistM(PVMediaItemPlaylist* pPlaylist) : base((IntPtr)pPlaylist)
    {
    }

    public PVMediaItemPlaylistM(IntPtr pPlaylist) : this((PVMediaItemPlaylist*)pPlaylist)
    {
    }

    public bool IsSmartPlaylist
    {
      get {return m_pItem != null ? NativeMethods.PVControlPointMediaItemPlaylistIsSmartPlaylist((PVMediaItemPlaylist*)m_pItem) : false;}
    }

    public override PVMediaServerM ParentServer
    {
      set
      {
        // With a native handle, assigning a server also registers this playlist with it.
        base.ParentServer = value;
        if (m_pItem != null)
        {
          value.AddPlaylist(this);
        }
      }
    }

    public override string Name
    {
      get {return base.Name;}
    }

    public override PVLazyLoadedMediaItemListM NonContainerChildren
    {
      get {return AllChildren;}
    }

    public void Clear()
    {
      m_allChildrenList.Clear();
      if (m_pItem != null)
      {
        NativeMethods.PVControlPointMediaItemPlaylistClear((PVMediaItemPlaylist*)m_pItem);
      }
    }

    public bool Add(PVMediaItemM item)
    {
      if (m_pItem != null && NativeMethods.PVControlPointMediaItemPlaylistAdd((PVMediaItemPlaylist*)m_pItem, item.m_pItem))
      {
        m_allChildrenList.Add(item);
        return true;
      }
      return false;
    }

    public bool AddItems(PVMediaItemListM items)
    {
      bool result = true;
      if (m_pItem != null)
      {
        // Adds one item at a time; a failed item is skipped and makes the result false, but the
        // other items stay added.
        for (int i = 0; i < items.Count; i++)
        {
          if (NativeMethods.PVControlPointMediaItemPlaylistAdd((PVMediaItemPlaylist*)m_pItem, ((PVMediaItemM)items[i]).m_pItem))
          {
            m_allChildrenList.Add(items[i]);
          }
          else
          {
            result = false;
          }
        }
      }
      return result;
    }

    public bool Insert(int index, PVMediaItemM item)
    {
      if (m_pItem != null && NativeMethods.PVControlPointMediaItemPlaylistInsert((PVMediaItemPlaylist*)m_pItem, index, item.m_pItem))
      {
        m_allChildrenList.Insert(index, item);
        return true;
      }
      return false;
    }

    public bool InsertItems(int index, PVMediaItemListM items)
    {
      bool result = true;
      if (m_pItem != null)
      {
        // Runs backwards, inserting each item at the same index, so the items keep their original
        // order. Example: A then B inserted at 2 goes B at 2, then A at 2, leaving A and B at 2
        // and 3.
        for (int i = items.Count - 1; i >= 0; i--)
        {
          if (NativeMethods.PVControlPointMediaItemPlaylistInsert((PVMediaItemPlaylist*)m_pItem, index, ((PVMediaItemM)items[i]).m_pItem))
          {
            m_allChildrenList.Insert(index, items[i]);
          }
          else
          {
            result = false;
          }
        }
      }
      return result;
    }

    public bool RemoveAt(int index)
    {
      if (m_pItem != null && NativeMethods.PVControlPointMediaItemPlaylistRemoveAt((PVMediaItemPlaylist*)m_pItem, index))
      {
        m_allChildrenList.RemoveAt(index);
        return true;
      }
      return false;
    }

    public bool RemoveRange(int startIndex, int endIndex)
    {
      bool result = true;
      if (m_pItem != null && startIndex <= endIndex)
      {
        // Removes at startIndex endIndex - startIndex + 1 times, so the range is inclusive: 3 to 5
        // removes three items. A failed native removal leaves that slot in place, and the
        // remaining passes run on the same index.
        for (int count = endIndex - startIndex + 1; count != 0; count--)
        {
          if (NativeMethods.PVControlPointMediaItemPlaylistRemoveAt((PVMediaItemPlaylist*)m_pItem, startIndex))
          {
            m_allChildrenList.RemoveAt(startIndex);
          }
          else
          {
            result = false;
          }
        }
      }
      return result;
    }

    public bool MoveItem(int startIndex, int endIndex)
    {
      if (m_pItem != null && NativeMethods.PVControlPointMediaItemPlaylistMoveItem((PVMediaItemPlaylist*)m_pItem, startIndex, endIndex))
      {
        m_allChildrenList.MoveItem(startIndex, endIndex);
        return true;
      }
      return false;
    }

    public bool Save()
    {
      if (m_pItem != null)
      {
        return NativeMethods.PVControlPointMediaItemPlaylistSave((PVMediaItemPlaylist*)m_pItem);
      }
      return false;
    }

    protected override PVMediaItemM GetNonContainerChild(int index, bool triggerReload)
    {
      return GetChild(index, triggerReload);
    }

    protected override void OnServerEvent(PVMediaServerM server, PVMediaServerEventM serverEvent)
    {
      base.OnServerEvent(server, serverEvent);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
