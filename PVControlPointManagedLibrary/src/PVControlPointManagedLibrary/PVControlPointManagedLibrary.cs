/*
 * Declares native callback delegates for control point, renderer and server events, each taking an
 * event pointer and a private context pointer. Also declares the enums and the managed handler
 * delegate for control point events.
 */
using System.Runtime.InteropServices;
using PVControlPointManagedLibrary;

/// <summary>
/// U1 marshals the bool result as a single byte.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool ControlPointEventCallbackDelegate(PVControlPointEvent* pEvent, void* pPrivate);

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool RendererEventCallbackDelegate(PVMediaRendererEvent* pEvent, void* pPrivate);

[return: MarshalAs(UnmanagedType.U1)]
internal unsafe delegate bool ServerEventCallbackDelegate(PVMediaServerEvent* pEvent, void* pPrivate);

namespace PVControlPointManagedLibrary
{
  public enum CONTROL_POINT_M_EVENT
  {
    RENDERER_ADDED,
    RENDERER_REMOVED,
    SERVER_ADDED,
    SERVER_REMOVED,
    UNKNOWN,
  };

  public enum MEDIA_ITEM_M_TYPE
  {
    MUSIC,
    PHOTO,
    VIDEO,
    CONTAINER,
    PLAYLIST,
    UNKNOWN,
  };

  public delegate void ControlPointEventHandler(PVControlPointEventM @event);
}
