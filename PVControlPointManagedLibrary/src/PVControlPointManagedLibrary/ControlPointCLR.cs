/*
 * Wraps a native media item list and a native media server so they can be used from managed,
 * data-bound code. PVMediaItemListM keeps PVMediaItemM wrappers in m_itemList. Its native-pointer
 * constructor fills it from a native list, and NativeList turns it back into a new native
 * playlist. Its editing methods first pass FillItemList, then raise CollectionChanged on each
 * subscriber's dispatcher. PVMediaServerM forwards requests to a native server pointer; most
 * request methods answer with -1, 0, false or null when no pointer is set. It turns native events
 * into metadata updates, a loaded media-types list announced through PropertyChanged, and a
 * managed MediaServerEvent.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;


using System.Collections.Specialized;
using System.Windows.Threading;
using System.ComponentModel;

using System.Windows;

namespace PVControlPointManagedLibrary {
    public partial class PVMediaItemListM : IList, INotifyCollectionChanged, IDisposable
    {
        /// <summary>
        /// Walks a PVMediaItemListM by index through the list's own indexer and Count, so it sees
        /// the live list and not a snapshot.
        /// </summary>
        public class enumerator : IEnumerator, IDisposable
        {
            /// <summary>
            /// Starts before the first element. Current read before MoveNext goes to index -1,
            /// where the list's indexer returns null instead of throwing.
            /// </summary>
            public enumerator(PVMediaItemListM list)
            {
                m_list = list;
                m_currentIndex = -1;
            }
            /// <summary>
            /// Advances only while the next index is below the list's Count. At the end it returns
            /// false and leaves m_currentIndex on the last valid index.
            /// </summary>
            public bool MoveNext()
            {
                int newIndex = m_currentIndex;
                ++newIndex;
                if (newIndex < m_list.Count) {
                    m_currentIndex = newIndex;
                    return true;
                }
                return false;
            }
            public object Current
            {
                get { return m_list[m_currentIndex]; }
            }
            public void Reset()
            {
                m_currentIndex = -1;
            }

            private void PrivateDispose()
            {
            }

            /// <summary>
            /// Finalizer path. PrivateDispose is empty here, so both dispose routes do no work for
            /// the enumerator.
            /// </summary>
            ~enumerator()
            {
                Dispose(false);
            }

            protected virtual void Dispose(bool fromUser)
            {
                PrivateDispose();
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #region Private members

            public PVMediaItemListM m_list;
            public int m_currentIndex;
            #endregion
        }


#region Demonstrate the preferred pattern for class destruction 
/// <summary>
/// Both the finalizer and Dispose route here through Dispose(bool).
/// </summary>
private void PrivateDispose()
{ 
}

~PVMediaItemListM()
{ 
Dispose(false); 
}

protected virtual void Dispose(bool fromUser) {  
PrivateDispose(); 
}

/// <summary>
/// Suppresses the finalizer once disposed explicitly, so PrivateDispose does not run a second time
/// from the finalizer.
/// </summary>
public void Dispose()
{ 
Dispose(true); 
GC.SuppressFinalize(this);
}
#endregion 

		public PVMediaItemListM ()
		{

		}


/// <summary>
/// A null pointer yields an empty list. Each native item fetched with PVMediaItemList_get is
/// wrapped by PVMediaItemM.CreateItem and then deleted with PVMediaItem_delete. The native list
/// itself is left to the caller.
/// </summary>
unsafe public PVMediaItemListM(PVMediaItemList* pList)
{
if (pList != null) {
int numItems = PVMediaItemList_size_get (pList);
for (int i = 0; i < numItems; ++i) {
PVMediaItem * pItem = PVMediaItemList_get (pList, i);
PVMediaItemM newItem = PVMediaItemM.CreateItem (pItem);
this.m_itemList.Add (newItem);
PVMediaItem_delete (pItem);
}
}
}

		/// <summary>
		/// Backing store for every IList member; indexes exposed to callers are indexes into this
		/// list.
		/// </summary>
		protected readonly List<PVMediaItemM> m_itemList = new List<PVMediaItemM>();
		/// <summary>
		/// Allocates a new native playlist on every read and appends each item's NativeItem,
		/// passing -1 as the position. Two reads give two distinct native lists.
		/// </summary>
		unsafe public PVMediaItemList * NativeList {
			get
			{
				PVMediaItemList * retVal = PVMediaItemList_new (PVMediaItem.MEDIA_ITEM_TYPE.MEDIA_ITEM_TYPE_PLAYLIST);
				for (int i = 0; i < m_itemList.Count; ++i) {
					PVMediaItemList_insert (retVal, m_itemList[i].NativeItem, -1);
				}
				return retVal;
			}
		}

		#region IList Members

        /// <summary>
        /// Reads mirror m_itemList.Count. The setter is empty in this class, so the TotalSize
        /// assignments after edits only matter to an override.
        /// </summary>
        public virtual int TotalSize
        {
            get
            {
                return m_itemList.Count;
            }
            set
            {
            }
        }

        public virtual int Count
        {
            get
            {
                return m_itemList.Count;
            }
        }

        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Out-of-range reads, including -1, return null rather than throwing. Writing through the
        /// indexer always throws NotSupportedException.
        /// </summary>
        public virtual object this[int index]
        {
            get
            {
                PVMediaItemM ret = null;
                if ((index >= 0) && (index < m_itemList.Count)) {
                    ret = m_itemList[index];
                }
                return ret;
            }
            set
            {
                throw new NotSupportedException ();
            }
        }
        public virtual PVMediaItemM GetItem(int index)
        {
            PVMediaItemM ret = null;
            if ((index >= 0) && (index < m_itemList.Count))
            {
                ret = m_itemList[index];
            }
            return ret;
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            return new enumerator(this);
        }
        /// <summary>
        /// Reports whether FillItemList succeeds, which is the same gate every editing method
        /// checks before changing the list.
        /// </summary>
        public bool CanEditList ()
        {
            return FillItemList ();
        }
        /// <summary>
        /// The cast throws InvalidCastException for anything that is not a PVMediaItemM. On success
        /// it returns the new item's index, for example 3 when the list held three items; it
        /// returns -1 when FillItemList fails.
        /// </summary>
        public virtual int Add(object item)
        {
            if (FillItemList ()) {
				m_itemList.Add ((PVMediaItemM)item);
				raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, (m_itemList.Count - 1)));
                TotalSize = m_itemList.Count;
                return m_itemList.Count - 1;
            }
            return -1;
        }
        /// <summary>
        /// Appends through Add, so subscribers get one Add notification per item rather than a
        /// single batch. Returns the index of the last item, or -1 when the fill check fails.
        /// </summary>
        public virtual int AddItems(PVMediaItemListM items)
        {
            if (FillItemList ()) {
                for (int i = 0; i < items.Count; ++i) {
                    this.Add (items[i]);
                }
                TotalSize = m_itemList.Count;
                return m_itemList.Count - 1;
            }
            return -1;
        }
        /// <summary>
        /// Does not consult FillItemList and announces a Reset instead of per-item removals.
        /// </summary>
        public virtual void Clear()
        {
            m_itemList.Clear();
            raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            TotalSize = m_itemList.Count;
        }

        /// <summary>
        /// Both Contains and IndexOf cast to PVMediaItemM, so a value of another type throws
        /// instead of reporting absence.
        /// </summary>
        public virtual bool Contains(object item)
        {
			return (m_itemList.IndexOf ((PVMediaItemM)item) != -1);
        }

        public virtual void CopyTo(Array ar, int arrayIndex)
        {
            throw new NotSupportedException ();
        }
        public virtual int IndexOf(object item)
        {
			return m_itemList.IndexOf ((PVMediaItemM)item);
        }

        /// <summary>
        /// Only indexes 0 to Count-1 insert in place. Any other index, including Count itself,
        /// falls through to Add and appends, which raises Add at the final position.
        /// </summary>
        public virtual void Insert(int index, object item)
        {
			if (FillItemList ()) {
				if ((index >= 0) && (index < m_itemList.Count)) {
					m_itemList.Insert(index, (PVMediaItemM)item);
					raise_CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Add, item, index));
				}
				else {
					Add(item);
				}
				TotalSize = m_itemList.Count;
			}
        }
		public virtual void InsertItems(int index, PVMediaItemListM items)
		{
			if (FillItemList ()) {
				// Items are inserted in reverse at the same index so they end up in their original
				// order. Index 2 with items A, B, C gives ..., A, B, C. An index outside the range
				// 0 to Count appends, as Insert does, so it becomes Count: the first item then
				// goes at the end and the others in front of it.
				if ((index < 0) || (index > m_itemList.Count))
					index = m_itemList.Count;
				for (int i = (items.Count - 1); i >= 0; --i) {
					Insert(index, items[i]);
				}
				TotalSize = m_itemList.Count;
			}
		}



        /// <summary>
        /// Unlike RemoveAt, this skips FillItemList and raises Remove without an index. The
        /// notification is raised whether or not the item was found.
        /// </summary>
        public virtual void Remove(object item)
        {
			m_itemList.Remove((PVMediaItemM)item);
			raise_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            TotalSize = m_itemList.Count;
        }

        /// <summary>
        /// An index outside 0 to Count-1 changes nothing and raises no event. The removed item and
        /// its old index are passed in the notification.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
			if (FillItemList ()) {
				if ((index >= 0) && (index < Count)) {
					PVMediaItemM item = m_itemList [index];
					m_itemList.RemoveAt (index);
					raise_CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Remove, item, index));
				}
				TotalSize = m_itemList.Count;
			}
        }
		/// <summary>
		/// Both indexes are inclusive. Because later items shift down after each removal, it
		/// removes repeatedly at startIndex: startIndex 2 and endIndex 4 removes three items at
		/// index 2. Removals past the end are ignored by RemoveAt.
		/// </summary>
		public virtual void RemoveRange(int startIndex, int endIndex)
		{
			if (FillItemList ()) {
			if (startIndex <= endIndex) {
				for (int i = (endIndex - startIndex + 1); i > 0; --i) {
					RemoveAt (startIndex);
				}
			}
			TotalSize = m_itemList.Count;
			}
		}
		/// <summary>
		/// endIndex is a position in the list before the move and may equal Count to mean the end.
		/// Moving down subtracts one because the removal shifts later items: in A,B,C,D,E, start 1
		/// and end 4 removes B and inserts it at 3, giving A,C,D,B,E. Start 3 and end 0 inserts D
		/// at 0. Subscribers see a Remove followed by an Add.
		/// </summary>
		public void MoveItem(int startIndex, int endIndex)
		{
			if (
				FillItemList () && 
				(startIndex != endIndex) && 
				(startIndex >= 0) &&
				(startIndex < m_itemList.Count) && 
				(endIndex >= 0) &&
				(endIndex <= m_itemList.Count)
				) {

				PVMediaItemM item = m_itemList [startIndex];
				m_itemList.RemoveAt (startIndex);
				raise_CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Remove, item, startIndex));
				int realIndex;
				if (startIndex < endIndex) {
					realIndex = endIndex - 1;
				} else {
					realIndex = endIndex;
				}
				m_itemList.Insert (realIndex, item);
				if (startIndex < endIndex) {
					realIndex = endIndex - 1;
				} else {
					realIndex = endIndex;
				}

				raise_CollectionChanged (this, new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Add, item, realIndex));
			}
		}
        #endregion
		/// <summary>
		/// Maps each CollectionChanged handler to the dispatcher of the thread that subscribed. All
		/// access is under a lock on this dictionary.
		/// </summary>
		private readonly Dictionary<NotifyCollectionChangedEventHandler, Dispatcher> m_collectionChangedHandlers
			= new Dictionary<NotifyCollectionChangedEventHandler, Dispatcher>();

		// We gather the modifying methods here so that we don't clutter up the
		// declarations in the class and we have some hope of tracking changes.
		#region Declare non-interface methods that trigger CollectionChanged event

		// We rebroadcast collection changes using the dispatcher of each subscriber's thread.
		public virtual event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add
			{
				// Dispatcher.FromThread returns null for a thread without a dispatcher. Such
				// handlers are later called directly. Subscribing the same delegate twice throws,
				// because Dictionary.Add rejects a duplicate key.
				Dispatcher dispatcher = Dispatcher.FromThread (System.Threading.Thread.CurrentThread);
				lock (m_collectionChangedHandlers)
					m_collectionChangedHandlers.Add (value, dispatcher);
			}
			remove
			{ 
				lock (m_collectionChangedHandlers)
					m_collectionChangedHandlers.Remove (value);
			}
		}

		/// <summary>
		/// Handlers with a dispatcher are run synchronously through Dispatcher.Invoke at DataBind
		/// priority, so the caller waits for them. Because the try surrounds the whole loop, a
		/// handler that throws also skips the handlers after it.
		/// </summary>
		protected virtual void raise_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			try {
					// The handlers are copied under the lock, so a subscribe or unsubscribe on
					// another thread does not change the dictionary while it is walked.
					List<KeyValuePair<NotifyCollectionChangedEventHandler, Dispatcher>> handlers;
					lock (m_collectionChangedHandlers)
						handlers = new List<KeyValuePair<NotifyCollectionChangedEventHandler, Dispatcher>>(m_collectionChangedHandlers);
					foreach (var kvp in handlers)
					{
						if (kvp.Value == null) // handler is agnostic to threading, so just invoke it
						{
							kvp.Key (sender, args);
						}
						else
						{
								kvp.Value.Invoke (kvp.Key, DispatcherPriority.DataBind, new object[] { sender, args });
						}
					}
			}
			// Exceptions thrown while notifying are swallowed.
			catch (Exception)
			{
				// swallow
			}
		}

		#endregion

		/// <summary>
		/// Count is virtual. In this class it returns m_itemList.Count, so the check passes at
		/// once; a subclass whose Count exceeds the list goes on to pull items through GetItem up
		/// to that size. Finding a null item stops the fill and returns false, which blocks the
		/// edit.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool FillItemList () {
			bool retVal = false;
			if (m_itemList.Count == Count) {
				retVal = true;
			} else {
				int curItem    = m_itemList.Count;
				int numItemsNeeded = Count;
				retVal = true;
				if (curItem < numItemsNeeded) {
					while (curItem < numItemsNeeded) {
						PVMediaItemM newItem = GetItem (curItem);
						if (null != newItem) {
							m_itemList.Add (newItem);
							++curItem;
						} else {
							retVal = false;
							break;
						}
					}
				}
			}
			return retVal;
		}
    }

	public partial class PVMediaServerM : INotifyPropertyChanged, IDisposable
	{
		#region Public members
		public virtual event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The handler is copied to a local first, so an unsubscribe on another thread between the
		/// null check and the call cannot cause a null invocation.
		/// </summary>
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			var handler = this.PropertyChanged;
			if (handler != null)
				handler(sender, args);
		}
		unsafe public string Name {
			get {
				return new String (PVMediaServer_name_get (m_pServer));
			}
		}

		/// <summary>
		/// Write-only; when no native server is set, the value is dropped.
		/// </summary>
		unsafe public bool SendProgressUpdateEvents {
			set {
				if (null != m_pServer) {
					PVMediaServer_setSendProgressUpdateEvents (m_pServer, value);
				}
			}
		}

		/// <summary>
		/// Until a media-types list has been loaded by HandleEvent, readers get the shared static
		/// s_placeholderList instead.
		/// </summary>
		public PVMediaItemListM MediaTypesList {
			get
			{
				PVMediaItemListM ret = m_mediaTypesList;
				if (null != ret)
				{
					return ret;
				}
				return s_placeholderList;
			}
		}

		/// <summary>
		/// Compares pointer identity only; used to match a native server back to this wrapper.
		/// </summary>
		[return: MarshalAs (UnmanagedType.U1)]
		unsafe public bool WrapsNative (PVMediaServer * pServer)
		{
			return (m_pServer == pServer);
		}

		[return: MarshalAs (UnmanagedType.U1)]
		unsafe public bool CancelMediaRequest (int requestID)
		{
			if (null != m_pServer) {
				return PVMediaServer_cancel (m_pServer, requestID);
			}
			return false;
		}

		[return: MarshalAs (UnmanagedType.U1)]
		unsafe public bool CancelMetadataRequest (int requestID)
		{
			if (null != m_pServer) {
				return PVMediaServer_cancelGetMetadataRequest (m_pServer, requestID);
			}
			return false;
		}
		/// <summary>
		/// Passes the native server's answer through; -1 means there was no native server to ask.
		/// </summary>
		unsafe public int DuplicateItemRequest (int requestID, int startIndex, int numItems, [MarshalAs (UnmanagedType.U1)] bool limitResponseToRequestedItems)
		{
			if (null != m_pServer) {
				return PVMediaServer_duplicateItemRequest (m_pServer, requestID, startIndex, numItems, limitResponseToRequestedItems);
			}
			return -1;
		}
		unsafe public int GetFullResultSize(int requestID)
		{
			if (null != m_pServer) {
				return PVMediaServer_getFullResultSize (m_pServer, requestID);
			}
			return 0;
		}
		/// <summary>
		/// The native list is wrapped and then deleted here, so the returned managed list does not
		/// depend on it. Any container whose ParentServer is another server is re-pointed to this
		/// one. The (object) cast forces a reference null check that bypasses any overloaded
		/// operator. Returns null when there is no server or no native list.
		/// </summary>
		unsafe public PVMediaItemListM GetItemsForRequest(int requestID, int startIndex, int numItems)
		{
			PVMediaItemListM ret = null;
			PVMediaServer * pServer = m_pServer;
			if (null != pServer) {
				PVMediaItemList * pList = PVMediaServer_getItemsForRequest (pServer, requestID, startIndex, numItems);
				if (pList != null) {
					ret = new PVMediaItemListM (pList);
					PVMediaItemList_delete (pList);
					// Containers among the results follow this server's events.
					foreach (object item in ret) {
						PVMediaItemContainerM container = item as PVMediaItemContainerM;
						if (((object)container != null) && (container.ParentServer != this))
							container.ParentServer = this;
					}
				}
			}
			return ret;
		}
		#endregion
		#region Private members
		#region Demonstrate the preferred pattern for class destruction 
		/// <summary>
		/// Finalizer path; Dispose(false) and Dispose(true) both end in PrivateDispose.
		/// </summary>
		~PVMediaServerM()
		{ 
			Dispose(false); 
		}

		protected virtual void Dispose(bool fromUser) {  
			PrivateDispose(); 
		}

		public void Dispose()
		{ 
			Dispose(true); 
			GC.SuppressFinalize(this);
		}
		#endregion
		public static string SPECIAL_FOLDER_ALL_MUSIC_M = "ALLMUSIC";
		public static string SPECIAL_FOLDER_ALL_PHOTOS_M = "ALLPHOTOS";
		public static string SPECIAL_FOLDER_ALL_VIDEOS_M = "ALLVIDEOS";
		public static string SPECIAL_FOLDER_MUSIC_ALBUMS_M = "MUSICALBUMS";



		public PVMediaItemListM PlaylistList {
			get
			{
				return m_playlistList;
			}
		}
		public PVMediaItemListM SmartPlaylistList {
			get
			{
				return m_smartPlaylistList;
			}
		}
		public PVMediaItemListM UserPlaylistList {
			get
			{
				return m_userPlaylistList;
			}
		}

		public event MediaServerEventHandler MediaServerEvent;

		protected void raise_MediaServerEvent (PVMediaServerM sourceServer, PVMediaServerEventM args)
		{
			var handler = this.MediaServerEvent;
			if (handler != null)
				handler(sourceServer, args);
		}

/// <summary>
/// Handles three native event types, then forwards every non-null event, handled or not, to
/// MediaServerEvent wrapped in PVMediaServerEventM with this server as sender.
/// </summary>
unsafe void HandleEvent (PVMediaServerEvent * pEvent)
{
if (pEvent != null) {
PVMediaServerEvent.MEDIA_SERVER_EVENT eventType = PVMediaServerEvent_eventType_get (pEvent);
switch (eventType) {
case PVMediaServerEvent.MEDIA_SERVER_EVENT.MEDIA_SERVER_MEDIA_LOAD_RESULT:
{
PVMetadataServerResult * pResult = PVMediaServerEvent_mediaServerMediaLoadResult (pEvent);
if (pResult != null) {
// The native item field carries an identifier, converted to int and used to look up the managed
// item. The item's metadata flags are then passed on through MetadataUpdated.
void * pItem = PVMetadataServerResult_item_get (pResult);
if (pItem != null) {
PVMediaItemM item = PVMediaItemM.GetMediaItemFromID ((int)pItem);
if (item != null) {
item.MetadataUpdated ((uint)PVMetadataServerResult_metadataFlags_get (pResult));
}
PVMetadataServerResult_item_set (pResult, null);
}
PVMetadataServerResult_delete (pResult);
}
}
break;
case PVMediaServerEvent.MEDIA_SERVER_EVENT.MEDIA_SERVER_EVENT_RESULT_AVAILABLE:
{
PVMediaServerResult * pResult = PVMediaServerEvent_mediaServerResult (pEvent);
if (pResult != null) {
// When the result belongs to the pending media-types request, that request is cancelled and the ID
// reset to -1. A METADATA_RESULT_AVAILABLE for it that arrives later no longer matches.
int mediaTypesRequestID = m_mediaTypesRequestID;
if (PVMediaServerResult_requestID_get (pResult) == mediaTypesRequestID) {
PVMediaServer_cancel (m_pServer, mediaTypesRequestID);
m_mediaTypesRequestID = -1;
}
PVMediaServerResult_delete (pResult);
}
}
break;
case PVMediaServerEvent.MEDIA_SERVER_EVENT.MEDIA_SERVER_EVENT_METADATA_RESULT_AVAILABLE:
{
PVMediaServerResult* pResult = PVMediaServerEvent_mediaServerResult(pEvent);
if (pResult != null) {
// A media-types result loads the whole result, from index 0 for its full size, into
// m_mediaTypesList. The PropertyChanged notice then lets bindings re-read MediaTypesList.
if (PVMediaServerResult_requestID_get(pResult) == m_mediaTypesRequestID)
{
m_mediaTypesList = GetItemsForRequest(m_mediaTypesRequestID, 0, PVMediaServerResult_size_get(pResult));

raise_PropertyChanged(this, new PropertyChangedEventArgs("MediaTypesList"));
}
PVMediaServerResult_delete(pResult);
}
}
break;
}
PVMediaServerEventM args = new PVMediaServerEventM (pEvent);
var handler = this.MediaServerEvent;
if (handler != null)
handler(this, args);
}
}
		// Help send info in the raise_PropertyChanged events
		void NotifyPropertyChanged (String info)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		unsafe private PVMediaServer * m_pServer;
		private PVMediaItemListM m_mediaTypesList;
		private PVMediaItemListM m_playlistList;
		private PVMediaItemListM m_smartPlaylistList;
		private PVMediaItemListM m_userPlaylistList;
		private GCHandle m_hCallbackDelegate;
		private IntPtr m_ipForServerCallback;
		private int m_iconIndex;
		/// <summary>
		/// -1 means no media-types request is pending; HandleEvent compares incoming request IDs
		/// against this field.
		/// </summary>
		private int m_mediaTypesRequestID = -1;
		private static PVMediaItemListM s_placeholderList = null;
		private static PVMediaItemM s_loadingItem = new PVMediaItemM ("loading...");
		#endregion
	}
}
