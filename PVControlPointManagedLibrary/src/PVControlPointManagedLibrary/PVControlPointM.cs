/*
 * Holds one native control point for the process, created on the first GetInstance, and turns its
 * events into managed ones. The native callback is routed through a delegate held by a GCHandle.
 * Each event is wrapped, the device lists are updated around raising ControlPointEvent, and then
 * the event is released. The server and renderer collections are created lazily; event and
 * renderer lookups search these same collections. Dispose frees the delegate handle, the native
 * control point and both lists, in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace PVControlPointManagedLibrary
{
	public unsafe class PVControlPointM : IDisposable
	{
		private static PVControlPointM s_pSingleton = null;

		private PVMediaServerListM m_pServerListM;
		private PVMediaRendererListM m_pRendererListM;
		private PVControlPoint* m_pCP;
		/// <summary>
		/// Keeps the callback delegate reachable for as long as native code may call the function
		/// pointer taken from it; the marshaled pointer does not keep the delegate alive by itself.
		/// </summary>
		private GCHandle m_hCallbackDelegate;

		public event ControlPointEventHandler ControlPointEvent;

		/// <summary>
		/// Creates the native control point and registers for its events; discovery starts then.
		/// </summary>
		private PVControlPointM()
		{
			m_pCP = PVControlPoint.pvcontrolpointNew();
			ControlPointEventCallbackDelegate callback = new ControlPointEventCallbackDelegate(ControlPointEventCallback);
			m_hCallbackDelegate = GCHandle.Alloc(callback);
			PVControlPoint.pvcontrolpointSetCallback(m_pCP, Marshal.GetFunctionPointerForDelegate(callback), null);
		}

		/// <summary>
		/// Runs on the native thread and owns pEvent. A found device is wrapped and listed before
		/// ControlPointEvent is raised; a lost one is raised first, so handlers can still find it,
		/// then unlisted and released.
		/// </summary>
		private bool ControlPointEventCallback(PVControlPointEvent* pEvent, void* pPrivate)
		{
			PVControlPointEventM eventM = new PVControlPointEventM(pEvent);
			CONTROL_POINT_M_EVENT eventType = eventM.EventType;
			// Each add hands the pointer from the event getter to a new wrapper, which keeps that
			// reference.
			if (eventType == CONTROL_POINT_M_EVENT.SERVER_ADDED)
				GetServerList().AddServer(new PVMediaServerM(PVControlPointEvent.pvcontrolpointeventGetServer(pEvent)));
			else if (eventType == CONTROL_POINT_M_EVENT.RENDERER_ADDED)
				GetRendererList().AddRenderer(new PVMediaRendererM(PVControlPointEvent.pvcontrolpointeventGetRenderer(pEvent)));

			raise_ControlPointEvent(eventM);

			if (eventType == CONTROL_POINT_M_EVENT.SERVER_REMOVED)
			{
				PVMediaServerM server = eventM.GetServerForEvent();
				if (server != null)
				{
					GetServerList().RemoveServer(server);
					server.Dispose();
				}
			}
			else if (eventType == CONTROL_POINT_M_EVENT.RENDERER_REMOVED)
			{
				PVMediaRendererM renderer = eventM.GetRendererForEvent();
				if (renderer != null)
				{
					GetRendererList().RemoveRenderer(renderer);
					renderer.Dispose();
				}
			}
			// Dispose releases the reference the wrapper's constructor took, and the next line
			// releases the one this callback was handed. After this, EventType on eventM reads
			// UNKNOWN, so handlers must not keep it for later use.
			eventM.Dispose();
			PVControlPointEvent.pvcontrolpointeventFree(pEvent);
			return true;
		}

		protected void raise_ControlPointEvent(PVControlPointEventM args)
		{
			// Copying the delegate to a local means an unsubscribe between the null check and the
			// call cannot leave a null delegate to invoke.
			ControlPointEventHandler handler = ControlPointEvent;
			if (handler != null)
				handler(args);
		}

		public static void StartLogging(String strLogFilename, uint flags, uint minimumMessageLevel)
		{
		// The name is copied to unmanaged ANSI memory and freed right after the native call
		// returns.
		sbyte* pLogname = (sbyte*)(Marshal.StringToHGlobalAnsi(strLogFilename)).ToPointer();
		PVControlPoint.pvcontroplpointStartLogging(pLogname, flags, minimumMessageLevel);
		Marshal.FreeHGlobal(new IntPtr(pLogname));
		}

		public static void StopLogging()
		{
			// Logging is ended before its resources are freed.
			PVControlPoint.pvcontrolpointEndLogging();
			PVControlPoint.pvcontrolpointFreeLogging();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool gcIsDisposing)
		{
			if (gcIsDisposing==false)
			{
				// Both branches do the same cleanup. Each handle or pointer is checked and then
				// cleared, so a second Dispose frees nothing again.
				if (m_hCallbackDelegate.IsAllocated)
					m_hCallbackDelegate.Free();
				if (m_pCP != null)
				{
					PVControlPoint.pvcontrolpointFree();
					m_pCP = null;
				}

				if (m_pServerListM != null)
					m_pServerListM.Dispose();
				if (m_pRendererListM != null)
					m_pRendererListM.Dispose();
				m_pServerListM = null;
				m_pRendererListM = null;
			}
			else
			{
				if (m_hCallbackDelegate.IsAllocated)
					m_hCallbackDelegate.Free();
				if (m_pCP != null)
				{
					PVControlPoint.pvcontrolpointFree();
					m_pCP = null;
				}

				if (m_pServerListM != null)
					m_pServerListM.Dispose();
				if (m_pRendererListM != null)
					m_pRendererListM.Dispose();
				m_pServerListM = null;
				m_pRendererListM = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public static PVControlPointM GetInstance()
		{
			// The first call constructs the control point, which also registers the native
			// callback and starts discovery; later calls return the same object.
			if (s_pSingleton == null)
				s_pSingleton = new PVControlPointM();

			return s_pSingleton;
		}

		public static PVControlPointM GetInstanceNoCreate()
		{
			// Returns null before the first GetInstance or after Cleanup. Renderer callbacks use
			// this to detect shutdown without creating a new instance.
			return s_pSingleton;
		}

		public static void Cleanup()
		{
			if (s_pSingleton != null)
			{
				// Only drops the static reference; the instance is not disposed here.
				s_pSingleton = null;
			}
		}

		public PVMediaServerListM GetServerList()
		{
			// Created on first use, so whichever event or caller first needs the list constructs
			// it.
			if (m_pServerListM==null)
				m_pServerListM = new PVMediaServerListM();

			return m_pServerListM;
		}

		public PVMediaRendererListM GetRendererList()
		{
			if (m_pRendererListM==null)
				m_pRendererListM = new PVMediaRendererListM();

			return m_pRendererListM;
		}
	}
}
