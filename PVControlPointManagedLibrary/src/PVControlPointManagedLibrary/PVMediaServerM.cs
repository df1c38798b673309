using System;
using System.Runtime.InteropServices;
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public delegate void MediaServerEventHandler(PVMediaServerM server,PVMediaServerEventM ev);

    /// <summary>
    /// The return is marshalled as a one-byte bool to match the native callback signature.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public delegate bool PVMediaServerListMRemoveDelegate(PVMediaServerM server);

    public delegate void PVMediaServerListMAddDelegate(PVMediaServerM server);

    public unsafe partial class PVMediaServerM
    {
        /// <summary>
        /// Wraps a native server found by the control point, taking over the caller's reference, and
        /// registers for its events.
        /// </summary>
        public PVMediaServerM(PVMediaServer* pServer)
        {
            m_pServer = pServer;
            m_playlistList = new PVMediaItemListM();
            m_smartPlaylistList = new PVMediaItemListM();
            m_userPlaylistList = new PVMediaItemListM();
            ServerEventCallbackDelegate callback = new ServerEventCallbackDelegate(ServerEventCallback);
            m_hCallbackDelegate = GCHandle.Alloc(callback);
            m_ipForServerCallback = Marshal.GetFunctionPointerForDelegate(callback);
            PVMediaServer_setCallback(pServer, m_ipForServerCallback, null);
        }

        /// <summary>
        /// Runs on the native thread and owns pEvent, which it frees once handled.
        /// </summary>
        private bool ServerEventCallback(PVMediaServerEvent* pEvent, void* pPrivate)
        {
            HandleEvent(pEvent);
            NativeMethods.PVControlPointMediaServerEventRelease(pEvent);
            return true;
        }

        private void PrivateDispose()
        {
            if (null != m_pServer)
            {
                PVMediaServer_setCallback(m_pServer, IntPtr.Zero, null);
                PVMediaServer_delete(m_pServer);
                m_pServer = null;
            }
            if (m_hCallbackDelegate.IsAllocated)
                m_hCallbackDelegate.Free();
        }

        public string UniqueId
        {
            get { return new String(PVMediaServer_uniqueID_get(m_pServer)); }
        }

        public bool IsBeamServer
        {
            get { return PVMediaServer_isBeamServer_get(m_pServer); }
        }

        public bool HandlesPlaylists
        {
            get { return PVMediaServer_handlesPlaylists_get(m_pServer); }
        }

        public bool IsLocal
        {
            get { return PVMediaServer_isLocal_get(m_pServer); }
        }

        public void SetRequestPriority(int requestID, int priority)
        {
            if (null != m_pServer)
                PVMediaServer_setRequestPriority(m_pServer, requestID, priority);
        }

        /// <summary>
        /// The playlist is kept by this server from now on; it is listed once.
        /// </summary>
        public void AddPlaylist(PVMediaItemPlaylistM playlist)
        {
            if (null != m_pServer && !m_playlistList.Contains(playlist))
            {
                PVMediaServer_addPlaylist(m_pServer, playlist.NativeItem);
                m_playlistList.Add(playlist);
                (playlist.IsSmartPlaylist ? m_smartPlaylistList : m_userPlaylistList).Add(playlist);
            }
        }

        /// <summary>
        /// Returns the request ID; the server answers with ITEM_UPLOAD_* events for it.
        /// </summary>
        public int UploadItem(PVMediaItemM item)
        {
            if (null != m_pServer)
                return PVMediaServer_uploadItem(m_pServer, item.NativeItem);
            return -1;
        }

        /// <summary>
        /// Requests the children of an object ("0" is the server's root) and returns the request ID;
        /// results come as MEDIA_RESULT_AVAILABLE events, numItems 0 meaning pages as prefetched.
        /// </summary>
        public int Browse(string strObjectID, int startIndex, int numItems, int pageSize, int preFetchPages,
            MEDIA_SERVER_CHILD_TYPE childType, uint requestedFields, string strSortCriteria)
        {
            int ret = -1;
            if (null != m_pServer)
            {
                IntPtr pObjectID = Marshal.StringToHGlobalAnsi(strObjectID);
                IntPtr pSortCriteria = Marshal.StringToHGlobalAnsi(strSortCriteria);
                ret = PVMediaServer_browse(m_pServer, (sbyte*)pObjectID, startIndex, numItems, pageSize, preFetchPages,
                    (int)childType, requestedFields, (sbyte*)pSortCriteria);
                Marshal.FreeHGlobal(pObjectID);
                Marshal.FreeHGlobal(pSortCriteria);
            }
            return ret;
        }
    }
}
