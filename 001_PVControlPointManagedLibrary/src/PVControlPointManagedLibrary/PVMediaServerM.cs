using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public delegate void MediaServerEventHandler(PVMediaServerM server,PVMediaServerEventM ev);

    /// <summary>
    /// The return is marshalled as a one-byte bool to match the native callback signature.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public delegate bool PVMediaServerListMRemoveDelegate(PVMediaServerM p0);

    public delegate void PVMediaServerListMAddDelegate(PVMediaServerM p0);

}
