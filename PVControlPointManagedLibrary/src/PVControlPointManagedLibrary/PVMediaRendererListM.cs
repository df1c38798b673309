/*
 * Observable collection of renderer wrappers that the control point fills and searches as
 * renderers come and go. Adds and removes are posted to the WPF application's dispatcher with
 * BeginInvoke, so they return at once and the collection changes later on the UI thread. With no
 * current Application, nothing changes. Lookups compare stored native pointers. A native renderer
 * list pointer is also held and freed on Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PVControlPointManagedLibrary
{
	public unsafe class PVMediaRendererListM : ObservableCollection<PVMediaRendererM>, IDisposable
	{
		private PVMediaRendererList* m_pRendererList;

		public PVMediaRendererListM()
		{
			m_pRendererList = null; // probably already NULL
			m_pRendererList = PVControlPoint.pvcontrolpointGetMediaRendererList(PVControlPoint.pvcontrolpointNew());
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool gcIsDisposing)
		{
			if (gcIsDisposing==false)
			{
				if (m_pRendererList != null)
				{
					PVMediaRendererList.pvmediarendererlistFree(m_pRendererList);
					m_pRendererList = null;
				}
			}
			else
			{
				if (m_pRendererList != null)
				{
					PVMediaRendererList.pvmediarendererlistFree(m_pRendererList);
					m_pRendererList = null;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void AddRenderer(PVMediaRendererM pRenderer)
		{
			Application app = Application.Current;
			if (app!=null)
			{
				PVMediaRendererListMAddDelegate proc = new PVMediaRendererListMAddDelegate(this.Add);
				object[] args = { pRenderer };
				// The add is queued, not run: until the dispatcher processes it, FindRenderer will
				// not see this renderer.
				app.Dispatcher.BeginInvoke(proc, args);
			}
		}

		public bool RemoveRenderer(PVMediaRendererM pRenderer)
		{
			if (pRenderer != null)
			{
				for (int i=0;i<Count; i++)
				{
					// Matches by reference. A renderer not in the list is ignored, and the method
					// still returns true.
					if (Items[i]==pRenderer)
					{
						Application app = Application.Current;
						if (app!=null)
						{
							PVMediaRendererListMRemoveDelegate proc = new PVMediaRendererListMRemoveDelegate(this.Remove);
							object[] args = { pRenderer };
							app.Dispatcher.BeginInvoke(proc, args);
						}

						break;
					}
				}
			}

			return true;
		}

		public PVMediaRendererM FindRenderer(PVMediaRenderer* pNativeRenderer)
		{
			PVMediaRendererM pReturn = null;

			for (int i=0;i<Count; i++)
			{
				if (Items[i].WrapsNative(pNativeRenderer))
				{
					pReturn = Items[i];
					break;
				}
			}

			return pReturn;
		}
	}
}
