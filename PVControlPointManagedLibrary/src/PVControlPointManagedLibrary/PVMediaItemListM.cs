/*
 * Delegate types for adding items to, or removing them from, a media item list.
 */
using System.Runtime.InteropServices;
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool PVMediaItemListMRemoveDelegate(PVMediaItemM item);

    public delegate void PVMediaItemListMAddDelegate(PVMediaItemM item);
  }
