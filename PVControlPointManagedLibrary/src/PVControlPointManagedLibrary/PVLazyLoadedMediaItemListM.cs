/*
 * Presents a server query's results as a list of its full size whose slots fill in as batches
 * arrive. The indexer looks in the base list, then in the stored batches; otherwise it returns a
 * shared placeholder and asks the server for that one slot. GetItem and ItemLoaded read the same
 * way without asking. Each stored batch raises a Replace event per slot, and a batch at index 0
 * starts a background prefetch. That prefetch requests one unloaded slot at a time, chaining
 * through OnServerEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PVControlPointManagedLibrary
{
    public class PVLazyLoadedMediaItemListM : PVMediaItemListM
    {
        /// <summary>
        /// Shared by all instances; an unloaded slot is recognised by reference equality with this
        /// object.
        /// </summary>
        private static PVMediaItemM s_loadingItem = new PVMediaItemM("loading...");

        private List<PVLazyLoadedResultsEntry>    m_resultsList;
        private PVMediaServerM                     m_server;
        private int                                m_serverRequestID;

        /// <summary>
        /// -1 means no prefetch request is in flight.
        /// </summary>
        private int                                m_periodicRequestID;
        private bool                               m_completedLoadingPeriodicItems;
        private bool                               m_periodicFetchLarge;

        private int                                m_totalSize;

        /// <summary>
        /// -1 marks the count as stale; LoadedCount recomputes it on the next read.
        /// </summary>
        private int                                m_loadedCount;

        /// <summary>
        /// Set while GetItem reads, so looking up an unloaded slot sends no server request.
        /// </summary>
        private bool                               m_disableFetch;

        private System.Threading.Mutex             m_resultsListMutex;

        private PVLazyLoadedMediaItemListM()
        {
        }

        public PVLazyLoadedMediaItemListM(PVMediaServerM server, int serverRequestID)
        {
            m_server = server;
            m_serverRequestID = serverRequestID;
            m_periodicRequestID = -1;
            m_completedLoadingPeriodicItems = true;
            m_periodicFetchLarge = true;
            m_totalSize = 0;
            m_loadedCount = -1;
            m_disableFetch = false;
            m_resultsList = new List<PVLazyLoadedResultsEntry>();
            m_resultsListMutex = new System.Threading.Mutex();
        }

        public PVMediaServerM Server
        {
            get {return m_server;}
            set {m_server = value;}
        }
        public int ServerRequestID
        {
            get {return m_serverRequestID;}
            set {m_serverRequestID = value;}
        }

        public override int Count
        {
            get {return m_totalSize;}
        }

        public override int TotalSize
        {
            get {return m_totalSize;}
            
            set
            {
                if (value != m_totalSize)
                {
                    m_totalSize = value;

                    // A size change raises one Reset event; setting the same size raises nothing.
                    raise_CollectionChanged(this, 
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }
        }

        public int LoadedCount
        {
            get
            {
                // Recounts by walking every slot through GetItem, one batch search per slot, then
                // caches the result until a new batch arrives or the list is cleared.
                if (m_loadedCount == -1)
                {
                    m_loadedCount = 0;

                    for (int i = 0; i < m_totalSize; i++)
                    {
                        if (GetItem(i) != s_loadingItem)
                        {
                            m_loadedCount++;
                        }
                    }
                }

                return m_loadedCount;
            }
        }

        public override object this[int index]
        {
            get
            {
                object item = base[index];
                if (item != null)
                {
                    return item;
                }

                item = s_loadingItem;

                m_resultsListMutex.WaitOne();

                // Batches are searched newest first, since AddResultsToList inserts at the front,
                // so a later batch covering a slot overrides an earlier one. Example: a batch
                // starting at 40 with 10 items covers indexes 40 to 49, and index 45 reads its
                // element 5.
                for (int i = 0; i < m_resultsList.Count; i++)
                {
                    PVLazyLoadedResultsEntry entry = m_resultsList[i];
                    if (index >= (int)entry.m_startIndex && index < entry.m_itemList.Count + (int)entry.m_startIndex)
                    {
                        item = entry.m_itemList[index - (int)entry.m_startIndex];
                        break;
                    }
                }

                m_resultsListMutex.ReleaseMutex();

                // Only a slot found in no batch sends a request, and only for one item at that
                // index.
                if (item == s_loadingItem && !m_disableFetch)
                {
                    if (m_server != null)
                    {
                        m_server.GetItemsForRequest(m_serverRequestID, index, 1);
                    }
                }

                return item;
            }
        }

        public override PVMediaItemM GetItem(int index)
        {
            m_disableFetch = true;
            PVMediaItemM item = (PVMediaItemM)this[index];
            m_disableFetch = false;
            return item;
        }

        public bool ItemLoaded(int index)
        {
            return GetItem(index) != s_loadingItem;
        }

        /// <summary>
        /// Searches outward from index one step at a time in both directions, checking the lower
        /// side first at each distance. Example: with only slots 3 and 8 loaded, index 5 checks 5,
        /// then 4 and 6, then finds 3. Returns null once both ends pass the list bounds with
        /// nothing loaded.
        /// </summary>
        public PVMediaItemM FindClosestLoadedItemToIndex(int index)
        {
            PVMediaItemM item = null;
            int lowerIndex = index;
            int upperIndex = index;

            do
            {
                if (lowerIndex >= 0 && ItemLoaded(lowerIndex))
                {
                    item = GetItem(lowerIndex);
                }
                else if (upperIndex < m_totalSize && ItemLoaded(upperIndex))
                {
                    item = GetItem(upperIndex);
                }

                lowerIndex--;
                upperIndex++;

                if (lowerIndex < 0 && upperIndex >= m_totalSize)
                {
                    break;
                }
            }
            while (item == null);

            return item;
        }

        public void ClearResults()
        {
            // Only a periodic request still in flight is cancelled, and its handler detached; the
            // list then resets to empty with the loaded count stale.
            if (m_periodicRequestID != -1 && m_server != null)
            {
                m_server.MediaServerEvent -= new MediaServerEventHandler(OnServerEvent);
                m_server.CancelMediaRequest(m_periodicRequestID);
                m_periodicRequestID = -1;
                m_completedLoadingPeriodicItems = true;
            }

            m_resultsListMutex.WaitOne();
            m_resultsList.Clear();
            m_totalSize = 0;
            m_loadedCount = -1;
            m_resultsListMutex.ReleaseMutex();

            base.Clear();
        }

        public override void Clear()
        {
            ClearResults();
        }

        public void AddResultsToList(PVMediaItemListM itemList, uint startIndex)
        {
            m_resultsListMutex.WaitOne();

            // Old values are captured before the new batch is stored, so each Replace event
            // carries the slot's previous item. GetItem takes the same mutex again here, which a
            // Mutex allows on its owning thread.
            ArrayList oldItems = new ArrayList(itemList.Count);
            for (int i = 0; i < itemList.Count; i++)
            {
                oldItems.Add(GetItem(i + (int)startIndex));
            }

            // Inserting at the front makes this batch win over older ones covering the same slots.
            m_resultsList.Insert(0, new PVLazyLoadedResultsEntry(startIndex, itemList));

            m_resultsListMutex.ReleaseMutex();

            m_loadedCount = -1;

            for (int i = 0; i < itemList.Count; i++)
            {
                raise_CollectionChanged(this,
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, itemList[i], oldItems[i], i + (int)startIndex));
            }

            // A batch at index 0 clears the completed flag and starts prefetching from slot 0.
            if (startIndex == 0)
            {
                m_completedLoadingPeriodicItems = false;
                CheckPeriodicFetch(0);
            }
        }

        private void UpdateItems(int startIndex, int numItems)
        {
            if (m_server != null)
            {
                m_server.GetItemsForRequest(m_serverRequestID, startIndex, numItems);
            }
        }

        /// <summary>
        /// Walks forward by the current stride from lastItemRetrieved, skipping loaded slots, and
        /// requests the first unloaded one as a single-item, priority 10 duplicate of the main
        /// request. Passing the end on the 100 stride switches to 20 and restarts at 0; passing it
        /// on 20 marks prefetching complete. Example: with 250 items all loaded, it checks 100 and
        /// 200, then 20, 40 and so on up to 240.
        /// </summary>
        private void CheckPeriodicFetch(int lastItemRetrieved)
        {
            // A request already in flight is left to finish; OnServerEvent continues the walk.
            if (m_periodicRequestID != -1)
            {
                return;
            }

            while (m_periodicRequestID == -1)
            {
                if (m_completedLoadingPeriodicItems)
                {
                    return;
                }

                bool fetchLarge = m_periodicFetchLarge;
                int nextIndex = (fetchLarge ? 100 : 20) + lastItemRetrieved;

                if (nextIndex < m_totalSize)
                {
                    if (!ItemLoaded(nextIndex))
                    {
                        if (m_server != null && m_serverRequestID != -1)
                        {
                            // The handler is attached only while a prefetch request is
                            // outstanding, and detached when its result arrives or the list is
                            // cleared.
                            m_server.MediaServerEvent += new MediaServerEventHandler(OnServerEvent);
                            m_periodicRequestID = m_server.DuplicateItemRequest(m_serverRequestID, nextIndex, 1, true);
                            m_server.SetRequestPriority(m_periodicRequestID, 10);
                        }
                        return;
                    }

                    lastItemRetrieved = nextIndex;
                }
                else
                {
                    if (!fetchLarge)
                    {
                        m_completedLoadingPeriodicItems = true;
                        return;
                    }

                    m_periodicFetchLarge = false;
                    lastItemRetrieved = 0;
                }
            }
        }

        private void OnServerEvent(PVMediaServerM server, PVMediaServerEventM serverEvent)
        {
            // Ignores results for any other request, including the list's own single-slot fetches.
            if (serverEvent.EventType == MEDIA_SERVER_M_EVENT.MEDIA_RESULT_AVAILABLE)
            {
                PVMediaServerResultM result = serverEvent.GetMediaResultForEvent();
                if (result != null && result.RequestID == m_periodicRequestID)
                {
                    PVMediaItemListM itemList = server.GetItemsForRequest(result.RequestID, result.StartIndex, result.NumItems);

                    // The batch goes in as the user's own fetches do, with a Replace event for each
                    // slot; a periodic batch never starts at index 0.
                    AddResultsToList(itemList, (uint)result.StartIndex);

                    // The one-shot prefetch request is cancelled and the handler detached first,
                    // so CheckPeriodicFetch can issue the next one.
                    server.CancelMediaRequest(m_periodicRequestID);
                    m_periodicRequestID = -1;
                    m_server.MediaServerEvent -= new MediaServerEventHandler(OnServerEvent);

                    CheckPeriodicFetch(result.StartIndex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ClearResults cancels any prefetch and detaches the handler before the mutex is
                // closed; base disposal runs even if this throws.
                try
                {
                    ClearResults();
                    m_resultsListMutex.Close();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
