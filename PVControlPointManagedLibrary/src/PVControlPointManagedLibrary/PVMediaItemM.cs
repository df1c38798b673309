/*
 * Wraps a native PVMediaItem pointer in a managed object that exposes its metadata as properties
 * and raises PropertyChanged when a setter changes a value. CreateItem decides whether a native
 * item gets this wrapper or one from PVMediaItemContainerM. The pointer and name constructors give
 * each wrapper a sequential ID and add a WeakReference to a static list shared by every instance,
 * so GetMediaItemFromID can map an ID back to a live wrapper. ReleaseNativeItem, reached from
 * Dispose or the finalizer, releases the native item and removes the list entry. Getters return a
 * fixed placeholder when no native item is held.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows;


namespace PVControlPointManagedLibrary
{
	public unsafe partial class PVMediaItemM : INotifyPropertyChanged, IDisposable
	{
		#region types and constants
		/// <summary>
		/// Albums and playlists go to PVMediaItemContainerM.GetContainer with the pointer cast to
		/// IntPtr, and every other native type gets a plain wrapper. pItem is dereferenced without
		/// a check, so it must be non-null.
		/// </summary>
		public static PVMediaItemM CreateItem(PVMediaItem* pItem)
		{
			unsafe
			{
				if(pItem->get_Type() != PVMediaItem.MEDIA_ITEM_TYPE.MEDIA_ITEM_TYPE_ALBUM &&
					pItem->get_Type() != PVMediaItem.MEDIA_ITEM_TYPE.MEDIA_ITEM_TYPE_PLAYLIST)
					return new PVMediaItemM(pItem);
				else
					return PVMediaItemContainerM.GetContainer((IntPtr)pItem);
			}
		}
		#endregion

		#region constructors/destructors
		/// <summary>
		/// This constructor sets no ID and adds no WeakReference, so m_ID stays 0 and a lookup by
		/// ID never returns this instance.
		/// </summary>
		protected PVMediaItemM()
		{
			unsafe
			{
				m_pItem = null;
			}
		}

		protected PVMediaItemM(PVMediaItem* pItem)
		{
			m_pItem = pItem;
			m_thumbnail = null;
			// Retain is balanced by the Release in ReleaseNativeItem. A null pointer is accepted
			// and leaves the wrapper without a native item.
			if(pItem != null)
				pItem->Retain();
			
			// The shared counter is incremented before it is read, so the first wrapper gets ID 1
			// and the second gets 2.
			s_lastMediaItemID++;
			m_ID = s_lastMediaItemID;
			s_mediaItemList.Add(new WeakReference(this));
		}
		
		public PVMediaItemM(String name)
		{
			// The ANSI copy stays allocated until the end of the constructor because
			// ConstructMediaItem reads the name through p_nameData.
			IntPtr p_szName = Marshal.StringToHGlobalAnsi(name);
			unsafe
			{
				sbyte	*p_nameData = (sbyte *)p_szName.ToPointer();
				// Native storage is allocated and then passed to ConstructMediaItem. The
				// constructed flag is still false if construction throws, so the finally block
				// deletes the storage in that case. If allocation returns null, m_pItem stays null
				// and every getter returns its fallback value. Unlike the pointer constructor,
				// this path calls no Retain.
				PVMediaItem* pNewItem = (PVMediaItem*)Module1.@new((uint)sizeof(PVMediaItem));
				bool constructed = false;
				try
				{
					if (pNewItem != null)
						m_pItem = Module1.ConstructMediaItem(pNewItem, p_nameData, PVMediaItem.MEDIA_ITEM_TYPE.MEDIA_ITEM_TYPE_PVCONTAINER, PVMediaItem.MEDIA_ITEM_ORIGIN.PVMI_ORIGIN_UNKNOWN);
					else
						m_pItem = null;
					constructed = true;
				}
				finally
				{
					if (!constructed)
						Module1.@delete(pNewItem);
				}
				s_lastMediaItemID++;
				m_ID = s_lastMediaItemID;
				s_mediaItemList.Add(new WeakReference(this));
			}
			Marshal.FreeHGlobal(p_szName);
		}

		/// <summary>
		/// Runs only when Dispose was not called, because Dispose suppresses finalization.
		/// </summary>
		~PVMediaItemM()
		{
			ReleaseNativeItem();
		}
		#endregion

		#region interface Properties
		public int ID
		{
			get
			{
				return m_ID;
			}
		}
		public virtual String Name { 
			get 
			{
				// The native character string is copied into a new managed string. "Error" is
				// returned when no native item is held.
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Name());
				}
				return res;
			}
			set 
			{
				// Without a native item the setter does nothing and raises no event.
				if(m_pItem != null)
				{
					// The value is copied to ANSI heap memory only for the length of the native
					// call and freed right after it. The native side must therefore copy the text
					// if it keeps it.
					IntPtr p_szName = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte* p_nameData = (sbyte*)p_szName.ToPointer();
						m_pItem->set_Name(p_nameData);
					}
					Marshal.FreeHGlobal(p_szName);
					NotifyPropertyChanged("Name");
				}
			}
		}
		
		public String Artist { 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Artist());
				}
				return res;
			}
			set 
			{
				if(m_pItem != null)
				{
					IntPtr p_szStrArtist = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrArtistData = (sbyte *)p_szStrArtist.ToPointer();
						m_pItem->set_Artist(p_StrArtistData);
					}
					Marshal.FreeHGlobal(p_szStrArtist);
					NotifyPropertyChanged("Artist");
				}
			}
		}
		
		public String Genre { 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Genre());
				}
				return res;
			}
			set 
			{
				if(m_pItem != null)
				{
					IntPtr p_szStrVal = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrValData = (sbyte *)p_szStrVal.ToPointer();
						m_pItem->set_Genre(p_StrValData);
					}
					Marshal.FreeHGlobal(p_szStrVal);
					NotifyPropertyChanged("Genre");
				}
			}
		}
		
		public String Album { 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Album());
				}
				return res;
			}
			set 
			{
				if(m_pItem != null)
				{
					IntPtr p_szStrVal = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrValData = (sbyte *)p_szStrVal.ToPointer();
						m_pItem->set_Album(p_StrValData);
					}
					Marshal.FreeHGlobal(p_szStrVal);
					NotifyPropertyChanged("Album");
					// Folder is also raised because the Folder setter writes Album, so views bound
					// to either property refresh.
					NotifyPropertyChanged("Folder");
				}
			}
		}
		
		public String Folder
		{ 
			get
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Folder());
				}
				return res;
			}
			set 
			{
				// Folder has no native setter of its own, so assigning it changes Album and raises
				// both Album and Folder.
				Album = value;
			}
		}
		
		
		public String Description 
		{ 
			get {
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Description());
				}
				return res;
			}
			set 
			{
				if(m_pItem != null)
				{
					IntPtr p_szStrVal = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrValData = (sbyte *)p_szStrVal.ToPointer();
						m_pItem->set_Description(p_StrValData);
					}
					Marshal.FreeHGlobal(p_szStrVal);
					NotifyPropertyChanged("Description");
				}
			}
		}
		
		public String Keywords
		{ 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Keywords());
				}
				return res;
			}
			set 
			{
				if(m_pItem != null)
				{
					IntPtr p_szStrVal = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrValData = (sbyte *)p_szStrVal.ToPointer();
						m_pItem->set_Keywords(p_StrValData);
					}
					Marshal.FreeHGlobal(p_szStrVal);
					NotifyPropertyChanged("Keywords");
				}
			}
		}
		
		public String Creator
		{
			get {
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Creator());
				}
					return res;
			}
			set 
			{ 
				
				if(m_pItem != null)
				{
					IntPtr p_szStrVal = Marshal.StringToHGlobalAnsi(value);
					unsafe
					{
						sbyte *p_StrValData = (sbyte *)p_szStrVal.ToPointer();
						m_pItem->set_Creator(p_StrValData);
					}
					Marshal.FreeHGlobal(p_szStrVal);
					NotifyPropertyChanged("Creator");
					// Author and Composer both write Creator in their setters, so any of the three
					// properties can change the others. All three are raised here.
					NotifyPropertyChanged("Author");
					NotifyPropertyChanged("Composer");
				}
			}
		}
		
		public String Author
		{ 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Author());
				}
				return res;
			}
			set 
			{
				Creator = value;
			}
		}
		
		
		public String Composer
		{ 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Composer());
				}
				return res;
			}
			set 
			{
				Creator = value;
			}
		}
		
		
		public String Date
		{ 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Date());
				}
				return res;
			}
		}
		
		public int Year
		{ 
			get 
			{
				// Numeric getters return 0 when no native item is held.
				int res = 0;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->get_Year();
				}
				return res;
			}
		}
		
		public int TrackNumber
		{ 
			get 
			{
				int res = 0;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->get_TrackNumber();
				}
				return res;
			}
			// Unlike the string setters, this setter raises no PropertyChanged, and neither does
			// the Rating setter.
			set
			{
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						p->set_TrackNumber(value);
				}
			}
		}
		
		public int Rating
		{ 
			get 
			{			
				int res = 0; 
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->get_Rating();
				}
				return res;
			}
			set
			{
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						p->set_Rating(value);
				}
			}
		}
		public String LastPlayedTime
		{ 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_LastPlayedTime());
				}
				return res;
			}
		}
		
		public int PlayCount
		{ 
			get 
			{
				int res = 0;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->get_PlayCount();
				}
				return res;
			}
		}
		
		public int FileSize
		{ 
			get 
			{		
				int res = 0;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->get_FileSize();
				}
				return res;
			}
		}
		
		public String FileType
		{ 
			get 
			{		
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_FileType());
				}
				return res;
			}
		}

		public String Resolution
		{ 
			get 
			{		
				// Returns the fallback "Unk" here, where most string getters use "Error".
				String res = "Unk";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Resolution());
				}
				return res;
			}
		}

		public bool IsOnlineItem
		{                                                                         
			get                                                                   
			{           
				bool res = false;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->IsOnlineItem();
				}
				return res;
			}                                                                     
		}

		public String ItemURI
		{ 
			get 
			{		
				// Returns null rather than a placeholder when no native item is held, and so does
				// ThumbnailURI.
				String res = null;	
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->getItemURI());
				}
				return res;
			}
		}
		
		public String ThumbnailURI
		{ 
			get 
			{		
				String res = null;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->getThumbnailURI());
				}
				return res;
			}
		}
		
		public BitmapSource Thumbnail
		{
			get
			{
				// A new BitmapSource is built on every read, and null is returned when there is no
				// native item or no thumbnail bytes.
				BitmapSource thumbnail = null; // The BitmapSource we want back
				if (thumbnail == null)
				{
					unsafe
					{
						PVMediaItem* p = m_pItem;
						if (p != null)
						{
							// The native bytes are requested with this wrapper's ID.
							// NumThumbnailBytes items are then copied one by one into a managed
							// array.
							var thumbData = p->Thumbnail(m_ID);
							if (thumbData != null)
							{
								int thumbDataLength = m_pItem->NumThumbnailBytes();
								byte[] streamData = new byte[thumbDataLength];
								for (int i = 0; i < thumbDataLength; ++i)
								{
									streamData[i] = thumbData[i];
								}
								
								MemoryStream ms = new MemoryStream(streamData);

								// The bytes are decoded by GDI+ into a Bitmap, which is converted
								// to an HBITMAP and then to a WPF BitmapSource.
								Bitmap bmp = new Bitmap(ms);
								IntPtr bmpHandle = bmp.GetHbitmap();

								// Int32Rect.Empty makes the conversion take the whole bitmap.
								Int32Rect rect = Int32Rect.Empty;
								try
								{
									thumbnail = System.Windows.Interop.
										Imaging.CreateBitmapSourceFromHBitmap(bmpHandle, IntPtr.Zero, rect,
										System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
								}
								finally
								{
									// GetHbitmap creates a GDI handle the caller owns, so it is
									// deleted once WPF has made its own copy, as is the Bitmap.
									Module1.DeleteObject(bmpHandle);
									bmp.Dispose();
								}
								ms.Close();
							}
						}
					}
				}
				return thumbnail;
			}
		}
		
		public String UniqueID { 
			get 
			{
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->getUniqueID());
				}
				return res;
			}
		}
		
			
		public MEDIA_ITEM_M_TYPE Type
		{
			get
			{
				MEDIA_ITEM_M_TYPE res = MEDIA_ITEM_M_TYPE.UNKNOWN;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = (MEDIA_ITEM_M_TYPE) p->get_Type();
				}
				return res;
			}
		}
		
			
		public String MimeType { 
			get
			{	
				String res = "Error";
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = new String(p->get_Mimetype());
                }
				return res;
			}
		}
		
			
		public unsafe PVMediaItem* NativeItem { 
			get
			{	
				// Returns the raw pointer without a Retain, so it is valid only until this wrapper
				// releases it.
				return m_pItem;
			}
		}
		
		public bool IsContainer { 
			get
			{        
				bool res = false;
				unsafe
				{
					PVMediaItem* p = m_pItem;
					if(p != null)
						res = p->IsContainer();
				}
				return res;
			}
		}

		public override String ToString()
		{
		    return String.Format("{0}", Name);
		}
		#endregion

		#region method overrides
		#endregion

		#region interface methods
		public void CancelMetadataRequests()
		{
			unsafe
			{
				PVMediaItem* p = m_pItem;
				if(p != null)
					p->CancelMetadataRequests();
            }
		}

		public void ElevateMetadataRequests()
		{
			unsafe
			{
				PVMediaItem* p = m_pItem;
				if(p != null)
					p->ElevateMetadataRequests();
            }
		}
		
		public void MetadataUpdated(uint metadataFields)
		{
			// Only the ALBUM_ART_BYTES bit of the field mask is handled, and it re-raises
			// Thumbnail; other bits are ignored.
			if ((metadataFields & (uint)MEDIA_SERVER_FIELD_TYPE.ALBUM_ART_BYTES) != 0)
			{
				NotifyPropertyChanged("Thumbnail");
			}
		}


		// Find and return an item from its ID
		public static PVMediaItemM GetMediaItemFromID(int id)
		{
			// The returned index only ever points at a live entry. IsAlive is checked again
			// because the target can be collected between the two calls.
			int index = GetMediaItemIndexFromID(id);

			if (index >= 0)
			{
				WeakReference weakRef = s_mediaItemList[index];
				if (weakRef.IsAlive)
				{
					return (PVMediaItemM)weakRef.Target;
				}
			}
			
			return null;
		}
		
		protected static int GetMediaItemIndexFromID(int id)
		{
			// Scans the list in order and skips collected entries. It returns the first live
			// wrapper whose m_ID matches, or -1 if none does.
			for(int index = 0; index < s_mediaItemList.Count; index++)
			{
				WeakReference weakRef = s_mediaItemList[index];
				if (weakRef.IsAlive)
				{
					PVMediaItemM pvMediaItem = weakRef.Target as PVMediaItemM;
					if (pvMediaItem != null && pvMediaItem.m_ID == id)
					{
						return index;
					}
				}

			}
			return -1;
		}
		#endregion

		#region private/protected methods

		protected void NotifyPropertyChanged(String info)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		/// <summary>
		/// Calling this again is harmless because m_pItem is nulled after Release, so the native
		/// item is released only once.
		/// </summary>
		private void ReleaseNativeItem()
		{
			unsafe
			{
				int index;
				PVMediaItem* p = m_pItem;
				if(p != null)
				{
					p->Release();
					m_pItem = null;
				}
			
				// The entry is found by ID through its weak reference, so it is removed only while
				// that reference still reports alive.
				index = GetMediaItemIndexFromID(m_ID);
				if(index >= 0)
					s_mediaItemList.RemoveAt(index);
            }
		}
		

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both the Dispose path and the non-disposing path call ReleaseNativeItem.
			if (disposing)
			{
				ReleaseNativeItem();
			}
			else
			{
				ReleaseNativeItem();
			}
		
		}
		#endregion

		#region INotifyPropertyChanged implementation
        /// <summary>
        /// Subscribers live in a private delegate. The add and remove accessors combine and remove
        /// handlers under a Synchronized lock on the instance.
        /// </summary>
        private event PropertyChangedEventHandler _PropertyChanged;
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_PropertyChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_PropertyChanged, value); }
        }
        [SpecialName]
        protected virtual void raise_PropertyChanged(Object sender, PropertyChangedEventArgs args)
        {
            // Handlers are copied to a local first, so a concurrent remove cannot leave a null
            // delegate between the check and the call.
            PropertyChangedEventHandler handler = _PropertyChanged;
            if (handler != null)
                handler(sender, args);
        }
        #endregion
		

		#region interface delegates
		#endregion

		#region event delegates
		#endregion

		#region signals
		#endregion

		#region variables
		/// <summary>
		/// The last ID handed out, shared across all instances and incremented in the constructors.
		/// </summary>
		protected static int s_lastMediaItemID = 0;
		/// <summary>
		/// Holds weak references so that the registry does not keep wrappers alive.
		/// </summary>
		protected static readonly List<WeakReference> s_mediaItemList = new List<WeakReference>();
		#endregion

		#region private/protected members
		
		// Native Object for this wrapper instance
        protected internal unsafe PVMediaItem *m_pItem;

        /// <summary>
        /// No code here reads or writes this field except the pointer constructor, which sets it to
        /// null.
        /// </summary>
        protected BitmapSource	m_thumbnail;
        protected int			m_ID;

		#endregion

		#region IDisposable Implement
		/// <summary>
		/// Releases the native item now and skips the finalizer. A second call does nothing more
		/// because m_pItem is already null.
		/// </summary>
		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

}
