/*
 * Holds one counted reference to a native server event, taken in the constructor and released once
 * on Dispose or finalization. After release the getters return UNKNOWN, 0 or null. Each result
 * getter wraps the native result of its kind in a managed object, then releases the pointer the
 * native getter handed back. For media and metadata results the wrapper's constructor takes its
 * own reference, so it outlives that release.
 */
using System;

namespace PVControlPointManagedLibrary
{
    public unsafe class PVMediaServerEventM : IDisposable
    {
        private PVMediaServerEvent*                 m_pEvent;
        
        private PVMediaServerEventM()
        {
            m_pEvent = null;
        }

        public PVMediaServerEventM(PVMediaServerEvent* pEvent)
        {
            m_pEvent = pEvent;
            if (pEvent != null)
            {
                NativeMethods.PVControlPointMediaServerEventAddRef(pEvent);
            }
        }

        ~PVMediaServerEventM()
        {
            Dispose(false);
        }

        private void ReleaseEvent()
        {
            if (m_pEvent != null)
            {
                NativeMethods.PVControlPointMediaServerEventRelease(m_pEvent);
                // Nulled so a repeat Dispose releases nothing.
                m_pEvent = null;
            }
        }

        public MEDIA_SERVER_M_EVENT EventType
        {
            // Casts the native event code straight to the managed enum, so the two must share
            // values.
            get {return m_pEvent != null ?
                (MEDIA_SERVER_M_EVENT)NativeMethods.PVControlPointMediaServerEventType(m_pEvent) : MEDIA_SERVER_M_EVENT.UNKNOWN;}
        }
        public uint PercentComplete
        {
            get {return m_pEvent != null ? 
                NativeMethods.PVControlPointMediaServerEventPercentComplete(m_pEvent) : 0;}
        }

        public PVMediaServerResultM GetMediaResultForEvent()
        {
            PVMediaServerResultM result = null;
            if (m_pEvent != null)
            {
                PVMediaServerResult* pResult = NativeMethods.PVControlPointMediaServerEventGetMediaResult(m_pEvent);
                if (pResult != null)
                {
                    // The wrapper adds its own reference before the getter's is released, so the
                    // result stays alive.
                    result = new PVMediaServerResultM(pResult);
                    NativeMethods.PVControlPointMediaServerResultRelease(pResult);
                }
            }
            return result;
        }

        public PVMetadataServerResultM GetMetadataResultForEvent()
        {
            PVMetadataServerResultM result = null;
            if (m_pEvent != null)
            {
                PVMetadataServerResult* pResult = NativeMethods.PVControlPointMediaServerEventGetMetadataResult(m_pEvent);
                if (pResult != null)
                {
                    result = new PVMetadataServerResultM(pResult);
                    NativeMethods.PVControlPointMetadataServerResultRelease(pResult);
                }
            }
            return result;
        }

        public PVContainerServerResultM GetContainerResultForEvent()
        {
            PVContainerServerResultM result = null;
            if (m_pEvent != null)
            {
                PVContainerServerResult* pResult = NativeMethods.PVControlPointMediaServerEventGetContainerResult(m_pEvent);
                if (pResult != null)
                {
                    // Passed as IntPtr, unlike the other two result wrappers.
                    result = new PVContainerServerResultM((IntPtr)pResult);
                    NativeMethods.PVControlPointContainerServerResultRelease(pResult);
                }
            }
            return result;
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseEvent();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
