/*
 * Holds one counted reference to a native renderer event, taken in the constructor and released
 * once on Dispose or finalization. After release the pointer is null, and the getters return
 * UNKNOWN, 0 or null. The renderer getter maps the native renderer to the control point's existing
 * managed wrapper.
 */
using System;

namespace PVControlPointManagedLibrary
{
    public unsafe class PVMediaRendererEventM : IDisposable
    {
        private PVMediaRendererEvent*               m_pEvent;
        
        private PVMediaRendererEventM()
        {
            m_pEvent = null;
        }

        public PVMediaRendererEventM(PVMediaRendererEvent* pEvent)
        {
            m_pEvent = pEvent;
            if (pEvent != null)
            {
                NativeMethods.PVControlPointMediaRendererEventAddRef(pEvent);
            }
        }

        ~PVMediaRendererEventM()
        {
            Dispose(false);
        }

        private void ReleaseEvent()
        {
            if (m_pEvent != null)
            {
                NativeMethods.PVControlPointMediaRendererEventRelease(m_pEvent);
                // Nulling the pointer makes a second Dispose release nothing.
                m_pEvent = null;
            }
        }

        public MEDIA_RENDERER_M_EVENT EventType
        {
            get {return m_pEvent != null ?
                (MEDIA_RENDERER_M_EVENT)NativeMethods.PVControlPointMediaRendererEventType(m_pEvent) : MEDIA_RENDERER_M_EVENT.UNKNOWN;}
        }
        public uint PercentComplete
        {
            get {return m_pEvent != null ? 
                NativeMethods.PVControlPointMediaRendererEventPercentComplete(m_pEvent) : 0;}
        }

        public PVMediaRendererM GetRendererForEvent()
        {
            PVMediaRendererM renderer = null;
            if (m_pEvent != null)
            {
                PVMediaRenderer* pRenderer = NativeMethods.PVControlPointMediaRendererEventGetRenderer(m_pEvent);
                if (pRenderer != null)
                {
                    // Looks up the renderer already tracked by the control point instead of
                    // wrapping a new one, then releases the native renderer pointer.
                    renderer = PVControlPointM.GetInstance().GetRendererList().FindRenderer(pRenderer);
                    NativeMethods.PVControlPointMediaRendererRelease(pRenderer);
                }
            }
            return renderer;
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
