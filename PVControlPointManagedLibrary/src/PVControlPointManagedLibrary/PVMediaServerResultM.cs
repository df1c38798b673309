/*
 * Holds one counted reference to a native media query result and exposes its request ID, start
 * index and item count. After Dispose or finalization releases it, each of the three reads returns
 * -1.
 */
using System;

namespace PVControlPointManagedLibrary
{
    public unsafe class PVMediaServerResultM : IDisposable
    {
        private PVMediaServerResult*                m_pResult;
        
        private PVMediaServerResultM()
        {
            m_pResult = null;
        }

        public PVMediaServerResultM(PVMediaServerResult* pResult)
        {
            // The constructor adds its own reference, so callers such as the server event wrapper
            // can release theirs right away.
            m_pResult = pResult;
            if (pResult != null)
            {
                NativeMethods.PVControlPointMediaServerResultAddRef(pResult);
            }
        }

        ~PVMediaServerResultM()
        {
            Dispose(false);
        }

        private void ReleaseResult()
        {
            if (m_pResult != null)
            {
                // Nulled so a second Dispose releases nothing.
                NativeMethods.PVControlPointMediaServerResultRelease(m_pResult);
                m_pResult = null;
            }
        }

        public int RequestID
        {
            get {return m_pResult != null ? NativeMethods.PVControlPointMediaServerResultRequestID(m_pResult) : -1;}
        }
        public int StartIndex
        {
            get {return m_pResult != null ? NativeMethods.PVControlPointMediaServerResultStartIndex(m_pResult) : -1;}
        }
        public int NumItems
        {
            get {return m_pResult != null ? NativeMethods.PVControlPointMediaServerResultNumItems(m_pResult) : -1;}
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
