/*
 * Delegate types for renderer list add and remove callbacks and for handling renderer events.
 */
using System.Runtime.InteropServices;
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    /// <summary>
    /// Marshals the return as a one-byte bool.
    /// </summary>
    [return : MarshalAs(UnmanagedType.U1)]
    public delegate bool PVMediaRendererListMRemoveDelegate(PVMediaRendererM renderer);

    public delegate void PVMediaRendererListMAddDelegate(PVMediaRendererM renderer);

    public delegate void MediaRendererEventHandler(PVMediaRendererM Renderer,PVMediaRendererEventM ev);

}
