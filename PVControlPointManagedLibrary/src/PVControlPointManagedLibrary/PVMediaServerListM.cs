/*
 * Observable collection of server wrappers that the control point fills and searches. Adds and
 * removes run on the WPF application's dispatcher through Invoke, which blocks the calling native
 * thread until the change is made. As a result, a new server is already listed when
 * ControlPointEvent is raised. With no current Application, nothing changes. Lookups compare
 * stored native pointers, and a native server list pointer is held and freed on Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PVControlPointManagedLibrary
{
	public unsafe class PVMediaServerListM : ObservableCollection<PVMediaServerM>, IDisposable
	{
		private PVMediaServerList* m_pServerList;

		public PVMediaServerListM()
		{
			m_pServerList = null; // probably already NULL
			m_pServerList = PVControlPoint.pvcontrolpointGetMediaServerList(PVControlPoint.pvcontrolpointNew());
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool gcIsDisposing)
		{
			if (gcIsDisposing==false)
			{
				if (m_pServerList != null)
				{
					PVMediaServerList.pvmediaserverlistFree(m_pServerList);
					m_pServerList = null;
				}
			}
			else
			{
				if (m_pServerList != null)
				{
					PVMediaServerList.pvmediaserverlistFree(m_pServerList);
					m_pServerList = null;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void AddServer(PVMediaServerM pServer)
		{
			Application app = Application.Current;
			if (app!=null)
			{
				PVMediaServerListMAddDelegate proc = new PVMediaServerListMAddDelegate(this.Add);
				object[] args = { pServer };
				app.Dispatcher.Invoke(proc, args);
			}
		}

		public bool RemoveServer(PVMediaServerM pServer)
		{
			if (pServer != null)
			{
				for (int i=0;i<Count; i++)
				{
					if (Items[i]==pServer)
					{
						Application app = Application.Current;
						if (app!=null)
						{
							PVMediaServerListMRemoveDelegate proc = new PVMediaServerListMRemoveDelegate(this.Remove);
							object[] args = { pServer };
							// Synchronous, so by the time this returns the server is gone from the
							// collection.
							app.Dispatcher.Invoke(proc, args);
						}

						break;
					}
				}
			}
			return true;
		}

		public PVMediaServerM FindServer(PVMediaServer* pNativeServer)
		{
			PVMediaServerM pReturn = null;

			for (int i=0;i<Count; i++)
			{
				if (Items[i].WrapsNative(pNativeServer))
				{
					pReturn = Items[i];
					break;
				}
			}

			return pReturn;
		}
	}
}
