/*
 * Holds one counted reference to a native metadata query result, released once on Dispose or
 * finalization, and exposes only its request ID.
 */
using System;

namespace PVControlPointManagedLibrary
{
    public unsafe class PVMetadataServerResultM : IDisposable
    {
        private PVMetadataServerResult*             m_pResult;
        
        private PVMetadataServerResultM()
        {
            m_pResult = null;
        }

        public PVMetadataServerResultM(PVMetadataServerResult* pResult)
        {
            m_pResult = pResult;
            if (pResult != null)
            {
                NativeMethods.PVControlPointMetadataServerResultAddRef(pResult);
            }
        }

        ~PVMetadataServerResultM()
        {
            Dispose(false);
        }

        private void ReleaseResult()
        {
            if (m_pResult != null)
            {
                NativeMethods.PVControlPointMetadataServerResultRelease(m_pResult);
                m_pResult = null;
            }
        }

        public int RequestID
        {
            // Reads the field straight from the native struct instead of through an accessor call;
            // returns -1 once released or when built without a pointer.
            get {return m_pResult != null ? m_pResult->m_requestID : -1;}
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseResult();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
