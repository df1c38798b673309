/*
 * Wraps a native control-point event pointer for managed callers. The public constructor takes its
 * own reference on the pointer and Dispose releases it, so the wrapper's lifetime is separate from
 * the reference its creator holds. Once the wrapper is disposed, the stored pointer is null,
 * EventType reports UNKNOWN and both lookups return null. The lookups turn the event's native
 * device into the managed wrapper already listed by the control point singleton, matching by
 * pointer.
 */
using System;

namespace PVControlPointManagedLibrary
{
	public unsafe class PVControlPointEventM : IDisposable
	{
		private PVControlPointEvent* m_pEvent;

		private PVControlPointEventM()
		{
			m_pEvent = null;
		}

		public PVControlPointEventM(PVControlPointEvent* pEvent)
		{
			m_pEvent = pEvent;
			// A null pointer is stored as is and gets no reference, so Dispose has nothing to
			// free.
			if (pEvent != null)
				PVControlPointEvent.pvcontrolpointeventRef(pEvent);
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool gcIsDisposing)
		{
			if (gcIsDisposing==false)
			{
				PVControlPointEvent* pEvent = m_pEvent;
				if (pEvent != null)
				{
					PVControlPointEvent.pvcontrolpointeventFree(pEvent);
					m_pEvent = null;
				}
			}
			else
			{
				PVControlPointEvent* pEvent = m_pEvent;
				if (pEvent != null)
				{
					PVControlPointEvent.pvcontrolpointeventFree(pEvent);
					m_pEvent = null;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public CONTROL_POINT_M_EVENT EventType
		{
			get
			{
				PVControlPointEvent* pEvent = m_pEvent;
				return (pEvent == null) ? CONTROL_POINT_M_EVENT.UNKNOWN : (CONTROL_POINT_M_EVENT)PVControlPointEvent.pvcontrolpointeventGetType(pEvent);
			}
		}

		public PVMediaRendererM GetRendererForEvent()
		{
			PVMediaRendererM pReturn = null;

			PVControlPointEvent* pEvent = m_pEvent;
			if (pEvent != null)
			{
				PVMediaRenderer* pNativeRenderer = PVControlPointEvent.pvcontrolpointeventGetRenderer(pEvent);
				if (pNativeRenderer != null)
				{
					// Calling GetInstance here creates the control point if none exists yet. The
					// native renderer pointer is freed right after, since only its value is needed
					// for the match.
					pReturn = PVControlPointM.GetInstance().GetRendererList().FindRenderer(pNativeRenderer);
					PVMediaRenderer.pvmediarendererFree(pNativeRenderer);
				}
			}

			return pReturn;
		}

		/// <summary>
		/// Returns null when the server is not in the managed list, for example once it is removed.
		/// </summary>
		public PVMediaServerM GetServerForEvent()
		{
			PVMediaServerM pReturn = null;

			PVControlPointEvent* pEvent = m_pEvent;
			if (pEvent != null)
			{
				PVMediaServer* pNativeServer = PVControlPointEvent.pvcontrolpointeventGetServer(pEvent);
				if (pNativeServer != null)
				{
					pReturn = PVControlPointM.GetInstance().GetServerList().FindServer(pNativeServer);
					PVMediaServer_delete(pNativeServer);
				}
			}

			return pReturn;
		}
	}
}
