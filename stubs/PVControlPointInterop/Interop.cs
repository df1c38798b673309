// Stand-in for the C interface of the native control point (PVControlPointInterop), with the
// names and signatures PVControlPointManagedLibrary calls. Every struct is handed out as a
// pointer; its state is kept in the table of H, keyed by that pointer.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace PVControlPointInterop
{
	public unsafe struct PVControlPoint
	{
		public static PVControlPoint* pvcontrolpointNew()
		{
			return (PVControlPoint*)H.Out(ControlPoint.Get());
		}

		// The lists are the control point's own; the managed lists keep them while they live.
		public static PVMediaServerList* pvcontrolpointGetMediaServerList(PVControlPoint* cp)
		{
			return (PVMediaServerList*)H.Out(new NObj());
		}

		public static PVMediaRendererList* pvcontrolpointGetMediaRendererList(PVControlPoint* cp)
		{
			return (PVMediaRendererList*)H.Out(new NObj());
		}

		/// <summary>
		/// Registers the function that gets the control point's events and starts discovery.
		/// </summary>
		public static void pvcontrolpointSetCallback(PVControlPoint* cp, IntPtr callback, void* pPrivate)
		{
			ControlPoint c = H.Get<ControlPoint>(cp);
			if (c == null)
				return;
			c.Callback = callback;
			Worker.Start();
		}

		public static void pvcontrolpointFree()
		{
			Worker.Stop();
			lock (H.Sync)
				ControlPoint.Instance = null;
		}

		public static void pvcontroplpointStartLogging(sbyte* file, uint flags, uint level)
		{
			Log.Start(new string(file), flags, level);
		}

		public static void pvcontrolpointEndLogging()
		{
			Log.End();
		}

		public static void pvcontrolpointFreeLogging()
		{
			Log.Free();
		}
	}

	public unsafe struct PVControlPointEvent
	{
		public static void pvcontrolpointeventRef(PVControlPointEvent* e) { H.Ref(e); }
		public static void pvcontrolpointeventFree(PVControlPointEvent* e) { H.Release(e); }
		public static int pvcontrolpointeventGetType(PVControlPointEvent* e) { return NativeMethods.PVControlPointMediaServerEventType((PVMediaServerEvent*)e); }
		public static PVMediaRenderer* pvcontrolpointeventGetRenderer(PVControlPointEvent* e) { return (PVMediaRenderer*)H.Out(H.Get<Event>(e)?.Subject as Renderer); }
		public static PVMediaServer* pvcontrolpointeventGetServer(PVControlPointEvent* e) { return (PVMediaServer*)H.Out(H.Get<Event>(e)?.Subject as Server); }
	}

	public unsafe struct PVMediaServerList
	{
		public static void pvmediaserverlistFree(PVMediaServerList* list) { H.Release(list); }
	}

	public unsafe struct PVMediaRendererList
	{
		public static void pvmediarendererlistFree(PVMediaRendererList* list) { H.Release(list); }
	}

	public struct PVMediaServer
	{
	}

	public struct PVMediaServerEvent
	{
		/// <summary>
		/// The same numbers as the managed MEDIA_SERVER_M_EVENT: a page of results, all results,
		/// a metadata load.
		/// </summary>
		public enum MEDIA_SERVER_EVENT
		{
			MEDIA_SERVER_EVENT_METADATA_RESULT_AVAILABLE = 0,
			MEDIA_SERVER_EVENT_RESULT_AVAILABLE = 1,
			MEDIA_SERVER_MEDIA_LOAD_RESULT = 4,
		}
	}

	public struct PVMediaServerResult
	{
	}

	public struct PVMetadataServerResult
	{
		public int m_requestID;
	}

	public struct PVContainerServerResult
	{
	}

	public struct PVMetadataParser
	{
	}

	public struct PVMediaItemContainer
	{
	}

	public struct PVMediaItemPlaylist
	{
	}

	public struct PVMediaRendererEvent
	{
		/// <summary>
		/// The same numbers as the managed MEDIA_RENDERER_M_EVENT.
		/// </summary>
		public enum MEDIA_RENDERER_EVENT
		{
			RENDERER_PLAY = 0,
			RENDERER_PAUSE = 1,
			RENDERER_STOP = 2,
			RENDERER_UPDATE = 3,
			RENDERER_PLAY_STATUS = 9,
			RENDERER_TRANSPORT_INFO = 10,
		}
	}

	public unsafe struct PVMediaRenderer
	{
		private static Renderer R(PVMediaRenderer* r) { return H.Get<Renderer>(r); }

		public static void pvmediarendererFree(PVMediaRenderer* r) { NativeMethods.PVControlPointMediaRendererRelease(r); }
		public static sbyte* pvmediarendererName(PVMediaRenderer* r) { return H.Str(r, "Name", R(r)?.Name); }
		public static sbyte* pvmediarendererUniqueID(PVMediaRenderer* r) { return H.Str(r, "ID", R(r)?.UniqueID); }

		/// <summary>
		/// Registers the function that gets the renderer's events; the current queue is sent at
		/// once so that the caller starts in step.
		/// </summary>
		public static void pvmediarendererSetCallback(PVMediaRenderer* r, IntPtr callback, void* pPrivate)
		{
			Renderer renderer = R(r);
			if (renderer == null)
				return;
			renderer.Callback = callback;
			renderer.Post(Renderer.RENDERER_UPDATE);
		}

		public static void pvmediarendererSetSendProgressUpdateEvents(PVMediaRenderer* r, bool send)
		{
			Renderer renderer = R(r);
			if (renderer != null)
				renderer.SendProgress = send;
		}

		public static int pvmediarendererGetQueueSize(PVMediaRenderer* r)
		{
			lock (H.Sync)
				return R(r)?.Queue.Count ?? 0;
		}

		public static bool pvmediarendererAddItemToQueue(PVMediaRenderer* r, PVMediaItem* item, int index, bool autoStart)
		{
			return R(r)?.Edit(q => Renderer.InsertAt(q, index, H.Get<Item>(item)), autoStart) ?? false;
		}

		public static bool pvmediarendererAddItemsToQueue(PVMediaRenderer* r, PVMediaItemList* list, int index, bool autoStart)
		{
			ItemList items = H.Get<ItemList>(list);
			return items != null && (R(r)?.Edit(q =>
			{
				if (index < 0 || index >= q.Count)
					index = q.Count;
				q.InsertRange(index, items.Items);
				return true;
			}, autoStart) ?? false);
		}

		public static bool pvmediarendererDeleteItemFromQueue(PVMediaRenderer* r, int index)
		{
			return R(r)?.Edit(q => Renderer.RemoveAt(q, index), false) ?? false;
		}

		public static bool pvmediarendererClearQueue(PVMediaRenderer* r)
		{
			return R(r)?.Edit(q => { q.Clear(); return true; }, false) ?? false;
		}

		public static bool pvmediarendererMoveItemInQueue(PVMediaRenderer* r, int startIndex, int endIndex)
		{
			return R(r)?.Edit(q => Renderer.Move(q, startIndex, endIndex), false) ?? false;
		}

		public static PVMediaItem* pvmediarendererGetItemInQueue(PVMediaRenderer* r, int index)
		{
			lock (H.Sync)
			{
				Renderer renderer = R(r);
				return renderer != null && index >= 0 && index < renderer.Queue.Count ? (PVMediaItem*)H.Out(renderer.Queue[index]) : null;
			}
		}

		public static PVMediaRendererEvent.MEDIA_RENDERER_EVENT pvmediarendererEventGetType(PVMediaRendererEvent* e) { return (PVMediaRendererEvent.MEDIA_RENDERER_EVENT)NativeMethods.PVControlPointMediaRendererEventType(e); }
		public static PVMediaRenderer* pvmediarendererEventGetRenderer(PVMediaRendererEvent* e) { return NativeMethods.PVControlPointMediaRendererEventGetRenderer(e); }
		public static void pvmediarendererEventFree(PVMediaRendererEvent* e) { NativeMethods.PVControlPointMediaRendererEventRelease(e); }
	}

	public unsafe struct PVMediaItemList
	{
		public static PVMediaItemList* pvmediaitemlistNew(PVMediaItem.MEDIA_ITEM_TYPE type) { return Module1.PVMediaItemList_new(type); }
		public static void pvmediaitemlistAdd(PVMediaItemList* list, PVMediaItem* item, int index) { Module1.PVMediaItemList_insert(list, item, index); }
		public static void pvmediaitemlistFree(PVMediaItemList* list) { Module1.PVMediaItemList_delete(list); }
	}

	public unsafe struct PVMediaItem
	{
		/// <summary>
		/// The first six have the numbers of the managed MEDIA_ITEM_M_TYPE; an album is any
		/// folder, which the managed side shows as a container.
		/// </summary>
		public enum MEDIA_ITEM_TYPE
		{
			MEDIA_ITEM_TYPE_MUSIC = Item.MUSIC,
			MEDIA_ITEM_TYPE_PHOTO = Item.PHOTO,
			MEDIA_ITEM_TYPE_VIDEO = Item.VIDEO,
			MEDIA_ITEM_TYPE_ALBUM = Item.ALBUM,
			MEDIA_ITEM_TYPE_PLAYLIST = Item.PLAYLIST,
			MEDIA_ITEM_TYPE_UNKNOWN = Item.UNKNOWN,
			MEDIA_ITEM_TYPE_PVCONTAINER = Item.PVCONTAINER,
			MIXED,
		}

		public enum MEDIA_ITEM_ORIGIN
		{
			PVMI_ORIGIN_UNKNOWN,
			LOCAL,
		}

		public static void pvmediaitemFree(PVMediaItem* p) { Module1.PVMediaItem_Dispose((IntPtr)p); }

		private PVMediaItem* Self
		{
			get { fixed (PVMediaItem* p = &this) return p; }
		}

		private Item Me
		{
			get { return H.Get<Item>(Self); }
		}

		private sbyte* Get(string key)
		{
			Item it = Me;
			return it == null ? null : H.Str(Self, key, it.S(key));
		}

		private void Set(string key, sbyte* value)
		{
			Item it = Me;
			if (it != null)
				lock (H.Sync)
					it.Meta[key] = new string(value);
		}

		private int Number(string key)
		{
			Item it = Me;
			int v = 0;
			if (it != null)
				lock (H.Sync)
					it.Numbers.TryGetValue(key, out v);
			return v;
		}

		private void SetNumber(string key, int value)
		{
			Item it = Me;
			if (it != null)
				lock (H.Sync)
					it.Numbers[key] = value;
		}

		public void Retain() { H.Ref(Self); }
		public void Release() { pvmediaitemFree(Self); }
		public MEDIA_ITEM_TYPE get_Type() { return (MEDIA_ITEM_TYPE)Module1.PVMediaItem_getType((IntPtr)Self); }
		public sbyte* get_Name() { return (sbyte*)Module1.PVMediaItem_getName((IntPtr)Self); }
		public void set_Name(sbyte* v) { Set("Name", v); }
		public sbyte* get_Artist() { return Get("Artist"); }
		public void set_Artist(sbyte* v) { Set("Artist", v); }
		public sbyte* get_Genre() { return Get("Genre"); }
		public void set_Genre(sbyte* v) { Set("Genre", v); }
		public sbyte* get_Album() { return Get("Album"); }
		public void set_Album(sbyte* v) { Set("Album", v); }
		public sbyte* get_Folder() { return get_Album(); }
		public sbyte* get_Description() { return Get("Description"); }
		public void set_Description(sbyte* v) { Set("Description", v); }
		public sbyte* get_Keywords() { return Get("Keywords"); }
		public void set_Keywords(sbyte* v) { Set("Keywords", v); }
		public sbyte* get_Creator() { return Get("Creator"); }
		public void set_Creator(sbyte* v) { Set("Creator", v); }
		public sbyte* get_Author() { return get_Creator(); }
		public sbyte* get_Composer() { return get_Creator(); }
		public sbyte* get_Date() { return Get("Date"); }
		public sbyte* get_LastPlayedTime() { return Get("LastPlayedTime"); }
		public sbyte* get_FileType() { return Get("FileType"); }
		public sbyte* get_Resolution() { return Get("Resolution"); }
		public sbyte* get_Mimetype() { return Get("Mimetype"); }
		public sbyte* getItemURI() { return (sbyte*)Module1.PVMediaItem_getURI((IntPtr)Self); }
		public sbyte* getThumbnailURI() { return Get("ThumbnailURI"); }
		public sbyte* getUniqueID() { return H.Str(Self, "ID", Me?.ID); }
		public int get_Year() { int y; return int.TryParse(new string(Get("Date")).Split('-')[0], out y) ? y : 0; }
		public int get_PlayCount() { return Number("PlayCount"); }
		public int get_FileSize() { return Number("FileSize"); }
		public int get_TrackNumber() { return Number("TrackNumber"); }
		public void set_TrackNumber(int v) { SetNumber("TrackNumber", v); }
		public int get_Rating() { return Number("Rating"); }
		public void set_Rating(int v) { SetNumber("Rating", v); }
		public bool IsOnlineItem() { return new string(getItemURI()).StartsWith("http", StringComparison.OrdinalIgnoreCase); }
		public bool IsContainer() { return Me?.IsContainer ?? false; }

		/// <summary>
		/// The thumbnail bytes once loaded; until then null, and the load is started with the
		/// caller's item ID as the cookie of the metadata result.
		/// </summary>
		public byte* Thumbnail(int id)
		{
			Item it = Me;
			if (it == null)
				return null;
			if (it.Thumb != null)
				return H.Block(Self, "Thumbnail", it.Thumb);
			it.RequestThumbnail(id);
			return null;
		}

		public int NumThumbnailBytes() { return Me?.Thumb?.Length ?? 0; }

		public void CancelMetadataRequests()
		{
			Item it = Me;
			if (it != null && it.Server != null && it.Server.Cancel(it.MetaRequest))
				it.MetaRequest = -1;
		}

		public void ElevateMetadataRequests()
		{
			Item it = Me;
			if (it != null && it.Server != null)
				it.Server.SetPriority(it.MetaRequest, -1);
		}
	}

	public static unsafe class NativeMethods
	{
		private static Event E(void* e) { return H.Get<Event>(e); }
		private static Result R(void* r) { return H.Get<Result>(r); }

		public static void PVControlPointMediaServerEventAddRef(PVMediaServerEvent* e) { H.Ref(e); }
		public static void PVControlPointMediaServerEventRelease(PVMediaServerEvent* e) { H.Release(e); }
		public static int PVControlPointMediaServerEventType(PVMediaServerEvent* e) { return E(e)?.Type ?? -1; }
		public static uint PVControlPointMediaServerEventPercentComplete(PVMediaServerEvent* e) { return E(e)?.Percent ?? 0; }
		public static PVMediaServerResult* PVControlPointMediaServerEventGetMediaResult(PVMediaServerEvent* e) { Result r = E(e)?.Result as Result; return r == null || r.Container != null ? null : (PVMediaServerResult*)H.Out(r); }
		public static PVContainerServerResult* PVControlPointMediaServerEventGetContainerResult(PVMediaServerEvent* e) { Result r = E(e)?.Result as Result; return r?.Container == null ? null : (PVContainerServerResult*)H.Out(r); }

		public static PVMetadataServerResult* PVControlPointMediaServerEventGetMetadataResult(PVMediaServerEvent* e)
		{
			Event ev = E(e);
			Result r = ev?.Result as Result;
			if (r == null || (ev.Type != Server.METADATA_RESULT_AVAILABLE && ev.Type != Server.METADATA_REQUEST_FAILED))
				return null;
			PVMetadataServerResult* p = (PVMetadataServerResult*)H.Out(r);
			p->m_requestID = r.RequestID;
			return p;
		}

		public static void PVControlPointMediaServerResultAddRef(PVMediaServerResult* r) { H.Ref(r); }
		public static void PVControlPointMediaServerResultRelease(PVMediaServerResult* r) { H.Release(r); }
		public static int PVControlPointMediaServerResultRequestID(PVMediaServerResult* r) { return R(r)?.RequestID ?? -1; }
		public static int PVControlPointMediaServerResultStartIndex(PVMediaServerResult* r) { return R(r)?.Start ?? -1; }
		public static int PVControlPointMediaServerResultNumItems(PVMediaServerResult* r) { return R(r)?.Num ?? -1; }
		public static void PVControlPointMetadataServerResultAddRef(PVMetadataServerResult* r) { H.Ref(r); }
		public static void PVControlPointMetadataServerResultRelease(PVMetadataServerResult* r) { H.Release(r); }
		public static void PVControlPointContainerServerResultRelease(PVContainerServerResult* r) { H.Release(r); }

		public static void PVControlPointMediaRendererEventAddRef(PVMediaRendererEvent* e) { H.Ref(e); }
		public static void PVControlPointMediaRendererEventRelease(PVMediaRendererEvent* e) { H.Release(e); }
		public static int PVControlPointMediaRendererEventType(PVMediaRendererEvent* e) { return E(e)?.Type ?? -1; }
		public static uint PVControlPointMediaRendererEventPercentComplete(PVMediaRendererEvent* e) { return E(e)?.Percent ?? 0; }
		public static PVMediaRenderer* PVControlPointMediaRendererEventGetRenderer(PVMediaRendererEvent* e) { return (PVMediaRenderer*)H.Out(E(e)?.Subject as Renderer); }
		public static void PVControlPointMediaRendererRelease(PVMediaRenderer* r) { H.Release(r); }

		private static Item P(PVMediaItemPlaylist* p)
		{
			Item it = H.Get<Item>(p);
			try
			{
				it?.Load();
				return it;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static bool Edit(PVMediaItemPlaylist* p, Func<Item, bool> edit)
		{
			Item it = P(p);
			if (it == null)
				return false;
			lock (H.Sync)
				return edit(it);
		}

		public static PVMediaItemPlaylist* PVControlPointMediaItemPlaylistCreate(sbyte* name, PVMediaItem.MEDIA_ITEM_ORIGIN origin)
		{
			Item it = new Item { Type = Item.PLAYLIST, Children = new System.Collections.Generic.List<Item>(), Delivered = 7 };
			it.Meta["Name"] = new string(name);
			it.Meta["URI"] = "playlist:" + Worker.NextID();
			return (PVMediaItemPlaylist*)H.Out(it);
		}

		// Playlists here are plain lists of items; none is built from a query.
		public static bool PVControlPointMediaItemPlaylistIsSmartPlaylist(PVMediaItemPlaylist* p) { return false; }
		public static void PVControlPointMediaItemPlaylistClear(PVMediaItemPlaylist* p) { Edit(p, it => { it.Children.Clear(); return true; }); }
		public static bool PVControlPointMediaItemPlaylistAdd(PVMediaItemPlaylist* p, PVMediaItem* item) { return Edit(p, it => Renderer.InsertAt(it.Children, -1, H.Get<Item>(item))); }
		public static bool PVControlPointMediaItemPlaylistInsert(PVMediaItemPlaylist* p, int index, PVMediaItem* item) { return Edit(p, it => Renderer.InsertAt(it.Children, index, H.Get<Item>(item))); }
		public static bool PVControlPointMediaItemPlaylistRemoveAt(PVMediaItemPlaylist* p, int index) { return Edit(p, it => Renderer.RemoveAt(it.Children, index)); }
		public static bool PVControlPointMediaItemPlaylistMoveItem(PVMediaItemPlaylist* p, int startIndex, int endIndex) { return Edit(p, it => Renderer.Move(it.Children, startIndex, endIndex)); }
		public static bool PVControlPointMediaItemPlaylistSave(PVMediaItemPlaylist* p) { return P(p)?.Save() ?? false; }
	}

	/// <summary>
	/// The global functions of the native module.
	/// </summary>
	public static unsafe class Module1
	{
		public static void* @new(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }
		public static void @delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		public static PVMediaItem* ConstructMediaItem(PVMediaItem* mem, sbyte* name, PVMediaItem.MEDIA_ITEM_TYPE type, PVMediaItem.MEDIA_ITEM_ORIGIN origin)
		{
			Item it = new Item { Type = (int)type };
			it.Meta["Name"] = new string(name);
			it.Meta["URI"] = "item:" + Worker.NextID();
			return (PVMediaItem*)H.At(mem, it);
		}

		public static PVMetadataParser* ConstructMetadataParser(PVMetadataParser* mem, sbyte* metadata) { return (PVMetadataParser*)H.At(mem, new Parser(new string(metadata))); }
		public static void DeleteMetadataParser(PVMetadataParser* p) { H.Release(p); }
		public static sbyte* get_currentTitle(PVMetadataParser* p) { return H.Str(p, "Title", H.Get<Parser>(p)?.Title); }
		public static sbyte* get_currentArtist(PVMetadataParser* p) { return H.Str(p, "Artist", H.Get<Parser>(p)?.Artist); }
		public static sbyte* get_currentAlbum(PVMetadataParser* p) { return H.Str(p, "Album", H.Get<Parser>(p)?.Album); }
		public static sbyte* get_currentThumbnailURI(PVMetadataParser* p) { return H.Str(p, "Thumbnail", H.Get<Parser>(p)?.ThumbnailURI); }

		public static sbyte* getMimetypeForURL(PVMetadataParser* p, sbyte* url)
		{
			string mime = null;
			H.Get<Parser>(p)?.Mimetypes.TryGetValue(new string(url), out mime);
			return H.Str(p, "Mimetype", mime);
		}

		private static Server S(PVMediaServer* p) { return H.Get<Server>(p); }
		private static Item I(IntPtr p) { return H.Get<Item>((void*)p); }

		/// <summary>
		/// Registers the function that gets a server's events; a zero function stops them.
		/// </summary>
		public static void PVMediaServer_setCallback(PVMediaServer* p, IntPtr callback, void* pPrivate)
		{
			Server s = S(p);
			if (s != null)
				s.Callback = callback;
		}

		public static void PVMediaServer_delete(PVMediaServer* p) { H.Release(p); }
		public static sbyte* PVMediaServer_name_get(PVMediaServer* p) { return H.Str(p, "Name", S(p)?.Name); }
		public static sbyte* PVMediaServer_uniqueID_get(PVMediaServer* p) { return H.Str(p, "ID", S(p)?.Path); }
		public static bool PVMediaServer_isBeamServer_get(PVMediaServer* p) { return S(p)?.IsBeam ?? false; }
		public static bool PVMediaServer_handlesPlaylists_get(PVMediaServer* p) { return S(p)?.HandlesPlaylists ?? false; }
		public static bool PVMediaServer_isLocal_get(PVMediaServer* p) { return S(p)?.IsLocal ?? false; }

		public static void PVMediaServer_setSendProgressUpdateEvents(PVMediaServer* p, bool send)
		{
			Server s = S(p);
			if (s != null)
				s.SendProgress = send;
		}

		public static bool PVMediaServer_cancel(PVMediaServer* p, int requestID) { return S(p)?.Cancel(requestID) ?? false; }
		public static bool PVMediaServer_cancelGetMetadataRequest(PVMediaServer* p, int requestID) { return PVMediaServer_cancel(p, requestID); }
		public static void PVMediaServer_setRequestPriority(PVMediaServer* p, int requestID, int priority) { S(p)?.SetPriority(requestID, priority); }
		public static int PVMediaServer_duplicateItemRequest(PVMediaServer* p, int requestID, int startIndex, int numItems, bool limit) { return S(p)?.Duplicate(requestID, startIndex, numItems, limit) ?? -1; }
		public static int PVMediaServer_getFullResultSize(PVMediaServer* p, int requestID) { return S(p)?.Find(requestID)?.Items?.Count ?? 0; }
		public static PVMediaItemList* PVMediaServer_getItemsForRequest(PVMediaServer* p, int requestID, int startIndex, int numItems) { return (PVMediaItemList*)H.Out(S(p)?.GetItems(requestID, startIndex, numItems)); }
		public static int PVMediaServer_uploadItem(PVMediaServer* p, PVMediaItem* item) { return S(p)?.Upload(H.Get<Item>(item) ?? new Item()) ?? -1; }

		public static int PVMediaServer_browse(PVMediaServer* p, sbyte* objectID, int startIndex, int numItems, int pageSize, int preFetchPages, int childType, uint fields, sbyte* sortCriteria)
		{
			return S(p)?.Browse(new string(objectID), startIndex, numItems, pageSize, preFetchPages, childType, fields, new string(sortCriteria)) ?? -1;
		}

		/// <summary>
		/// A playlist added to a server is saved in that server's folder.
		/// </summary>
		public static void PVMediaServer_addPlaylist(PVMediaServer* p, PVMediaItem* playlist)
		{
			Item it = H.Get<Item>(playlist);
			if (it != null)
				it.Server = S(p);
		}

		public static PVMediaServerEvent.MEDIA_SERVER_EVENT PVMediaServerEvent_eventType_get(PVMediaServerEvent* e) { return (PVMediaServerEvent.MEDIA_SERVER_EVENT)NativeMethods.PVControlPointMediaServerEventType(e); }
		public static PVMediaServerResult* PVMediaServerEvent_mediaServerResult(PVMediaServerEvent* e) { return NativeMethods.PVControlPointMediaServerEventGetMediaResult(e); }
		public static PVMetadataServerResult* PVMediaServerEvent_mediaServerMediaLoadResult(PVMediaServerEvent* e) { return NativeMethods.PVControlPointMediaServerEventGetMetadataResult(e); }
		public static int PVMediaServerResult_requestID_get(PVMediaServerResult* r) { return NativeMethods.PVControlPointMediaServerResultRequestID(r); }
		public static int PVMediaServerResult_size_get(PVMediaServerResult* r) { return H.Get<Result>(r)?.Size ?? 0; }
		public static void PVMediaServerResult_delete(PVMediaServerResult* r) { NativeMethods.PVControlPointMediaServerResultRelease(r); }
		public static void* PVMetadataServerResult_item_get(PVMetadataServerResult* r) { return (void*)(H.Get<Result>(r)?.Cookie ?? 0); }
		public static int PVMetadataServerResult_metadataFlags_get(PVMetadataServerResult* r) { return H.Get<Result>(r)?.Flags ?? 0; }
		public static void PVMetadataServerResult_delete(PVMetadataServerResult* r) { NativeMethods.PVControlPointMetadataServerResultRelease(r); }

		public static void PVMetadataServerResult_item_set(PVMetadataServerResult* r, void* item)
		{
			Result result = H.Get<Result>(r);
			if (result != null)
				result.Cookie = (int)item;
		}

		public static void PVContainerServerResult_dup(IntPtr r) { H.Ref((void*)r); }
		public static void PVContainerServerResult_Dispose(IntPtr r) { NativeMethods.PVControlPointContainerServerResultRelease((PVContainerServerResult*)r); }
		public static IntPtr PVContainerServerResult_getContainer(IntPtr r) { return (IntPtr)H.Out(H.Get<Result>((void*)r)?.Container); }
		public static int PVContainerServerResult_getRequestId(IntPtr r) { return H.Get<Result>((void*)r)?.RequestID ?? -1; }
		public static int PVContainerServerResult_getStartIndex(IntPtr r) { return H.Get<Result>((void*)r)?.Start ?? -1; }
		public static int PVContainerServerResult_getNumItems(IntPtr r) { return H.Get<Result>((void*)r)?.Num ?? -1; }
		public static int PVContainerServerResult_getChildType(IntPtr r) { return H.Get<Result>((void*)r)?.ChildType ?? 0; }

		public static PVMediaItemList* PVMediaItemList_new(PVMediaItem.MEDIA_ITEM_TYPE type) { return (PVMediaItemList*)H.Out(new ItemList()); }
		public static int PVMediaItemList_size_get(PVMediaItemList* list) { return H.Get<ItemList>(list)?.Items.Count ?? 0; }
		public static PVMediaItem* PVMediaItemList_get(PVMediaItemList* list, int index) { return (PVMediaItem*)H.Out(H.Get<ItemList>(list)?.Items.ElementAtOrDefault(index)); }
		public static void PVMediaItemList_delete(PVMediaItemList* list) { H.Release(list); }

		public static void PVMediaItemList_insert(PVMediaItemList* list, PVMediaItem* item, int index)
		{
			ItemList l = H.Get<ItemList>(list);
			if (l != null)
				Renderer.InsertAt(l.Items, index, H.Get<Item>(item));
		}

		public static void PVMediaItem_delete(PVMediaItem* p) { PVMediaItem_Dispose((IntPtr)p); }
		public static void PVMediaItem_Dispose(IntPtr p) { H.Release((void*)p); }
		public static int PVMediaItem_getType(IntPtr p) { return I(p)?.Type ?? Item.UNKNOWN; }
		public static IntPtr PVMediaItem_getName(IntPtr p) { return (IntPtr)H.Str((void*)p, "Name", I(p)?.S("Name")); }
		public static IntPtr PVMediaItem_getURI(IntPtr p) { return (IntPtr)H.Str((void*)p, "URI", I(p)?.S("URI")); }
		public static int PVMediaItem_getNumChildren(IntPtr p, sbyte load) { return I(p)?.Count(Item.ALL, load != 0) ?? -1; }
		public static int PVMediaItem_getNumContainerChildren(IntPtr p, sbyte load) { return I(p)?.Count(Item.CONTAINER, load != 0) ?? -1; }
		public static int PVMediaItem_getNumNonContainerChildren(IntPtr p, sbyte load) { return I(p)?.Count(Item.NON_CONTAINER, load != 0) ?? -1; }
		public static IntPtr PVMediaItem_getChild(IntPtr p, int index, sbyte load) { return (IntPtr)H.Out(I(p)?.Child(Item.ALL, index, load != 0)); }
		public static IntPtr PVMediaItem_getContainerChild(IntPtr p, int index, sbyte load) { return (IntPtr)H.Out(I(p)?.Child(Item.CONTAINER, index, load != 0)); }
		public static IntPtr PVMediaItemContainer_getNonContainerChild(IntPtr p, int index, sbyte load) { return (IntPtr)H.Out(I(p)?.Child(Item.NON_CONTAINER, index, load != 0)); }
		public static bool PVMediaItemContainer_setSortCriteria(IntPtr p, IntPtr sortCriteria) { return I(p)?.SetSort(Marshal.PtrToStringAnsi(sortCriteria)) ?? false; }
	}
}
