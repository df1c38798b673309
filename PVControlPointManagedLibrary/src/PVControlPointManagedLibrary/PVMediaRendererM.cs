/*
 * Managed wrapper for one native media renderer, exposing its name, id and play queue to data
 * binding. The constructor registers a static callback through a delegate held by a GCHandle. That
 * callback finds this wrapper in the control point's renderer list by native pointer and hands the
 * event to HandleEvent. HandleEvent raises MediaRendererEvent, then PropertyChanged for the
 * affected properties, and on RENDERER_UPDATE rebuilds the managed queue from the native one.
 * Queue edits go to the native renderer first and are mirrored in the managed queue only when the
 * native call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

namespace PVControlPointManagedLibrary
{
    public unsafe class PVMediaRendererM : INotifyPropertyChanged, IDisposable
    {        
        #region pvmediarendererM
		public virtual event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies the handler to a local before the null check, so an unsubscribe in between cannot
		/// cause a call through null.
		/// </summary>
		protected virtual void raise_PropertyChanged (Object sender, PropertyChangedEventArgs args)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler!=null)
				handler(sender, args);
		}

        private PVMediaRenderer* m_pRenderer;
        private int m_iconIndex;
        /// <summary>
        /// Keeps the callback delegate alive while the native renderer can still call its function
        /// pointer; it is released in InnerDispose.
        /// </summary>
        private GCHandle m_hCallbackDelegate;

		/// <summary>
		/// Frees the callback handle and the native renderer; both Dispose paths run this same
		/// cleanup, and a second call finds nothing left to free.
		/// </summary>
		private void InnerDispose() 
		{
			// The native callback is cleared before the GCHandle is freed, so the native side
			// drops the function pointer before its delegate can be collected.
			if (m_pRenderer != null)
				PVMediaRenderer.pvmediarendererSetCallback (m_pRenderer, IntPtr.Zero, null);
			if (m_hCallbackDelegate.IsAllocated)
				m_hCallbackDelegate.Free ();
			if (m_pRenderer != null)
				PVMediaRenderer.pvmediarendererFree (m_pRenderer);
			m_pRenderer = null;
		}

        public string Name
        { get
            {
                unsafe
                {
                    // Builds the string from the null-terminated byte string the native call
                    // returns.
                    return new string(PVMediaRenderer.pvmediarendererName(m_pRenderer));
                }
            }
          // Assignments are discarded; the name always comes from the native renderer.
          set { return; }
        }

        public string UniqueId
        {
            get
            {
                return new string(PVMediaRenderer.pvmediarendererUniqueID(m_pRenderer));
            }
        }
        
        public Image Icon
        {
            get
            {
                // Always null; no image is loaded.
                return null;
            }
        }

        public bool SendProgressUpdateEvents 
        {
            set
            {
                // Ignored once disposed.
                if (m_pRenderer != null)
                    PVMediaRenderer.pvmediarendererSetSendProgressUpdateEvents(m_pRenderer, value);
            }
        }

        public bool WrapsNative(PVMediaRenderer* pRenderer)
        {
            // Identity is pointer equality only; the lists use this to map a native pointer back
            // to its wrapper.
            if (m_pRenderer == pRenderer)
                return true;

            return false;
        }

        private PVMediaRendererM()
        {
        }

        /// <summary>
        /// Wraps a native renderer found by the control point, taking over the caller's reference,
        /// and registers for its events; the queue fills from the first RENDERER_UPDATE.
        /// </summary>
        public PVMediaRendererM(PVMediaRenderer* pRenderer)
        {
            m_pRenderer = pRenderer;
            m_queue = new PVMediaItemListM();
            RendererEventCallbackDelegate callback = new RendererEventCallbackDelegate(RendererEventCallback);
            m_hCallbackDelegate = GCHandle.Alloc(callback);
            PVMediaRenderer.pvmediarendererSetCallback(pRenderer, Marshal.GetFunctionPointerForDelegate(callback), null);
        }

        #endregion

        #region pvmediarendererqScriptInterfaces
        // renderer queue
        private PVMediaItemListM m_queue;

        public PVMediaItemListM Queue
        {
            get { return m_queue; }
        }

        public bool HasQueue
        {
            get
            {
                if (m_pRenderer != null)
                {
                    // Asks the native renderer each time rather than counting the managed queue,
                    // which can lag behind it.
                    if (PVMediaRenderer.pvmediarendererGetQueueSize(m_pRenderer) > 0)
                    return true;
                }

                return false;
            }
        }
        public bool AddItemToQueue(PVMediaItemM item, int insertIndex, bool autoStartAfterAdd)
        {
            if (m_pRenderer != null)
            {
                // The managed queue is touched only after the native add succeeds, which keeps
                // both queues in the same order.
                if (PVMediaRenderer.pvmediarendererAddItemToQueue(m_pRenderer, item.NativeItem, insertIndex, autoStartAfterAdd))
                {
                    // An index of -1 appends, and any other index inserts there. For example,
                    // queue [a, b] with index 1 becomes [a, item, b].
                    if (insertIndex == -1)
                        m_queue.Add(item);
                    else
                        m_queue.Insert(insertIndex, item);

                    SendQueueChangedNotifications();
                    return true;
                }
            }
            return false;
        }

        public bool AddItemsToQueue(PVMediaItemListM list, int insertIndex, bool autoStartAfterAdd)
        {
            bool bReturn = false;
            if (m_pRenderer != null)
            {
                unsafe
                {
                    PVMediaItemList *pList = list.NativeList;
                    if (pList != null)
                    {
                        // Only the native queue changes here. m_queue and the property
                        // notifications wait for the next RENDERER_UPDATE event.
                        bReturn = PVMediaRenderer.pvmediarendererAddItemsToQueue(m_pRenderer, pList, insertIndex, autoStartAfterAdd);
                        PVMediaItemList.pvmediaitemlistFree(pList);
                    }
                }
            }
            return bReturn;
        }

        public bool DeleteItemFromQueue(int indexToDelete)
        {
            if (m_pRenderer != null)
            {
                if (PVMediaRenderer.pvmediarendererDeleteItemFromQueue(m_pRenderer, indexToDelete))
                {
                    // The same index is removed from the managed queue, so both queues stay
                    // aligned.
                    m_queue.RemoveAt(indexToDelete);
                    SendQueueChangedNotifications();
                    return true;
                }
            }
            return false;
        }

        public bool ClearQueue()
        {
           if (m_pRenderer != null)
            {
                if (PVMediaRenderer.pvmediarendererClearQueue(m_pRenderer))
                {
                    m_queue.Clear();
                    SendQueueChangedNotifications();
                    return true;
                }
            }
            return false;
        }

        public bool MoveItemInQueue(int startIndex, int endIndex)
        {
            if (m_pRenderer != null)
            {
                if (PVMediaRenderer.pvmediarendererMoveItemInQueue(m_pRenderer, startIndex, endIndex))
                {
                    // The same start and end indices are applied to the managed queue after the
                    // native move succeeds.
                    m_queue.MoveItem(startIndex, endIndex);
                    SendQueueChangedNotifications();
                    return true;
                }
            }
            return false;
        }

        public int NumItemsInQueue
        {
            get
            {
                if (m_pRenderer != null)
                {
                    // Reads the native count, which is 0 once the wrapper is disposed.
                    return PVMediaRenderer.pvmediarendererGetQueueSize(m_pRenderer);
                }
                return 0;
            }
        }

        #endregion

        #region eventsAndFiringEvents

        // callbacks not called on main thread:  be sure to raise_PropertyChanged events on main thread..

        public event MediaRendererEventHandler MediaRendererEvent;

        protected void raise_MediaRendererEvent(PVMediaRendererM sourceRenderer, PVMediaRendererEventM args)
        {
            if (MediaRendererEvent != null)
            {
                MediaRendererEvent(sourceRenderer, args);
            }
        }

        /// <summary>
        /// Raises PropertyChanged once per name, in this order, on the calling thread; bindings
        /// then re-read those properties.
        /// </summary>
        private void SendQueueChangedNotifications()
        {
            NotifyPropertyChanged("HasQueue");
            NotifyPropertyChanged("NumItemsInQueue");
            NotifyPropertyChanged("NumItemsStillToBePlayedInQueue");			        
            NotifyPropertyChanged("PreviousItemsAvailableForPlayInQueue");
            NotifyPropertyChanged("ItemsStillToBePlayedInQueue");
            NotifyPropertyChanged("CurrentlyPlayingIndexInQueue");
        }

        private void HandleEvent(PVMediaRendererEvent* pEvent)
        {
            unsafe
            {
                if (pEvent != null)
                {
                    // Subscribers see the event before any property notification for it.
                    PVMediaRendererEventM eventM = new PVMediaRendererEventM(pEvent);
                    MediaRendererEventHandler handler = MediaRendererEvent;
                    if (handler != null)
                    {
                        handler(this, eventM);
                    }

                    switch (PVMediaRenderer.pvmediarendererEventGetType(pEvent))
                    {
                        // Play, pause and stop all refresh the three state properties and then
                        // every queue property.
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_PAUSE:
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_PLAY:
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_STOP:
                            NotifyPropertyChanged("IsPlaying");
                            NotifyPropertyChanged("IsStopped");
                            NotifyPropertyChanged("IsPaused");
                            SendQueueChangedNotifications();
                            break;
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_UPDATE:
                            // update the queue..
                            PVMediaRenderer* pRenderer = PVMediaRenderer.pvmediarendererEventGetRenderer(pEvent);
                            // The event's renderer pointer is its own reference, freed at the end
                            // of this block once the queue is copied. With no renderer, only the
                            // notifications below run.
                            if (pRenderer != null)
                            {
                                // build a managed list of the native queue
                                PVMediaItemList* pList = PVMediaItemList.pvmediaitemlistNew(PVMediaItem.MEDIA_ITEM_TYPE.MIXED);

                                // Each position from 0 to numItems-1 is copied into the temporary
                                // list, and the per-item reference is then freed. An item returned
                                // as null is skipped, so with 3 queued items and one null, the new
                                // queue holds 2.
                                int numItems = PVMediaRenderer.pvmediarendererGetQueueSize(pRenderer);
                                for (int currentItem = 0; currentItem < numItems; currentItem++)
                                {
                                    PVMediaItem* pNativeItem = PVMediaRenderer.pvmediarendererGetItemInQueue(pRenderer, currentItem);
                                    if (pNativeItem != null)
                                    {
                                        PVMediaItemList.pvmediaitemlistAdd(pList, pNativeItem, -1);
                                        PVMediaItem.pvmediaitemFree(pNativeItem);
                                    }
                                }

                                // construct new managed queue object with the new native list
                                m_queue = new PVMediaItemListM(pList);
                                // The temporary native list is freed after the managed list is
                                // built from it.
                                PVMediaItemList.pvmediaitemlistFree(pList);
                                PVMediaRenderer.pvmediarendererFree(pRenderer);
                            }
                            // Queue is announced because the list object itself was replaced
                            // above, not just edited.
                            NotifyPropertyChanged("Queue");
                            SendQueueChangedNotifications();
                            break;
                        // Progress and transport updates leave the queue contents alone and
                        // refresh only the position-related properties.
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_PLAY_STATUS:
                        case PVMediaRendererEvent.MEDIA_RENDERER_EVENT.RENDERER_TRANSPORT_INFO:
                            NotifyPropertyChanged("NumItemsStillToBePlayedInQueue");
                            NotifyPropertyChanged("PreviousItemsAvailableForPlayInQueue");
                            NotifyPropertyChanged("ItemsStillToBePlayedInQueue");
                            NotifyPropertyChanged("CurrentlyPlayingIndexInQueue");
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Static, so the native side calls it with no instance; the target wrapper is found
        /// through the control point singleton.
        /// </summary>
        unsafe private static bool RendererEventCallback (PVMediaRendererEvent* pEvent, void* pPrivate)
        {
            unsafe
            {
                // Returns before touching pEvent when the control point is gone; in that case
                // pEvent is not freed here.
                if (PVControlPointM.GetInstanceNoCreate () == null)
                    return false; // app is going away
            }

            // find the correct renderer in the list of renderers..
            PVMediaRenderer* pRenderer=PVMediaRenderer.pvmediarendererEventGetRenderer(pEvent);                

            // Lookup is by the native pointer the event carries. A renderer not in the list, or
            // not in it yet, gets no HandleEvent.
            PVMediaRendererM pRendererM = PVControlPointM.GetInstance().GetRendererList().FindRenderer(pRenderer);

            // Only the pointer value was needed, so this reference is released right after the
            // lookup.
            if (pRenderer != null)
                PVMediaRenderer.pvmediarendererFree (pRenderer);

            if (pRendererM != null)
            {
                pRendererM.HandleEvent (pEvent);
            }

            // Freed after HandleEvent returns, so handlers and the event wrapper must not use
            // pEvent afterwards.
            PVMediaRenderer.pvmediarendererEventFree (pEvent);

            return true;
        }

        private void NotifyPropertyChanged(string info)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #region dtorAndUnmanagedCodeCleanup

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool gcIsDisposing)
        {
            // Both branches run the same InnerDispose, which checks and clears the pointer, so a
            // repeated call frees nothing.
            if (gcIsDisposing == false)
            {
                unsafe
                {
                    InnerDispose();
                }
            }
            else
	        {
                unsafe
                {
                    InnerDispose ();
                }
            }
        }



        public void Dispose()
        {
		    Dispose(true);
		    GC.SuppressFinalize(this);
        }

        #endregion
    }
}
