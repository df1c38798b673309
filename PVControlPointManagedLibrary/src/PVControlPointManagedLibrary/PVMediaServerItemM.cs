using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using MediaItemType = PVControlPointInterop.PVMediaItem.MEDIA_ITEM_TYPE;

namespace PVControlPointManagedLibrary
{
    public partial class PVMediaItemContainerM : PVMediaItemM
    {
        /// <summary>
        /// stores weak references to all existing PVMediaItemContainerM objects, so that the same
        ///   native container is only wrapped once.
        /// </summary>
        private static readonly List<WeakReference> s_allContainers = new List<WeakReference>();
        private static Mutex s_listOfContainersMutex = new Mutex();
        private static bool s_listOfContainersCriticalSectionInitialized = false;

        /// <summary>
        /// Use this function instead of calling the constructor directly to make sure you don't create
        /// multiple PVMediaItemContainerM objects for the same pContainer.
        /// </summary>
        /// <param name="pContainer"></param>
        /// <returns></returns>
        public static PVMediaItemContainerM GetContainer(IntPtr pContainer)
        {
            // Every read and write of s_allContainers in this method happens between WaitOne and
            // ReleaseMutex. A Mutex must be released on the same thread that acquired it, so the
            // method does all its work on the calling thread.
            s_listOfContainersMutex.WaitOne();      // use this ad a critical section

            PVMediaItemContainerM container = null;
            bool found = false;

            // first, try to find it in the list of existing containers
            for (int k = 0; (k < s_allContainers.Count) && (found == false); k++)
            {
                // Dead weak references stay in the list and are skipped here. Only CallDisposeCode
                // removes entries. The target is read once, so a collection after the read cannot
                // null it.
                PVMediaItemContainerM tempContainer = ( PVMediaItemContainerM) s_allContainers[k].Target;
                if ((object)tempContainer != null)
                {
                    // Each pass compares the native URI of the requested pointer with the URI of
                    // the live wrapper. Two wrappers whose URIs compare as a match are treated as
                    // the same container, even when their native pointers differ.
                    IntPtr pContainerURI = PVMediaItemM.PVMediaItem_getURI(pContainer);
                    IntPtr pTempURI = PVMediaItemM.PVMediaItem_getURI(tempContainer.m_pItem);
                    // Each URI byte is read as a signed byte, so bytes of 0x80 and above compare
                    // as negative numbers.
                    sbyte requestedByte = (sbyte)Marshal.ReadByte(pContainerURI);
                    sbyte existingByte = (sbyte)Marshal.ReadByte(pTempURI);
                    // A wrapper whose first URI byte is lower than the requested one is rejected
                    // without walking the strings.
                    if (existingByte >= requestedByte)
                    {
                        // diff is the distance from the requested URI to the existing URI. It lets
                        // a single advancing pointer, pContainerURI, address both strings. For
                        // example, with the strings at 0x1000 and 0x1040, diff is 0x40, so offset
                        // 3 reads 0x1003 and 0x1043.
                        long diff = pTempURI.ToInt64() - pContainerURI.ToInt64();
                        // The walk continues only while the existing URI's byte is not greater
                        // than the requested URI's byte at the same offset.
                        while(existingByte <= requestedByte)
                        {
                            // Reaching a zero byte in the existing URI inside the loop is the only
                            // way a match is recorded.
                            if (existingByte == 0)
                            {
                                // we found it
                                container = tempContainer;
                                found = true;
                                break;
                            }
                            // Both strings advance together by one byte. The break below ends the
                            // walk as soon as the existing URI's byte falls below the requested
                            // one.
                            pContainerURI += 1;
                            existingByte = (sbyte)Marshal.ReadByte(new IntPtr(pContainerURI.ToInt64() + diff));
                            requestedByte = (sbyte)Marshal.ReadByte(pContainerURI);
                            if (existingByte < requestedByte)
                                break;

                        }
                    }
                }
            }

            // When no live wrapper matched, a new one is created and registered, so a later call
            // for the same URI can return it.
            if (found == false)
            {
                // create a new one
                if (PVMediaItemM.PVMediaItem_getType(pContainer) == (int)MediaItemType.MEDIA_ITEM_TYPE_PLAYLIST)
                {
                    container = new PVMediaItemPlaylistM(pContainer);
                }
                else
                {
                    container = new PVMediaItemContainerM(pContainer);
                }
                // The list holds only a WeakReference, so registering the wrapper here does not
                // keep it from being collected.
                s_allContainers.Add(new WeakReference(container));
            }

            s_listOfContainersMutex.ReleaseMutex();       // use this ad a critical section

            return container;
        }

        protected PVMediaServerM m_server;

        protected PVLazyLoadedMediaItemListM m_allChildrenList;
        protected PVLazyLoadedMediaItemListM m_containerChildrenList;
        protected PVLazyLoadedMediaItemListM m_nonContainerChildrenList;

        // maintains a count of the number of event subscribers. We don't want to subscribe more than once,
        //  or we'll get two copies of the event handler running for every event
        private int m_eventHandlerCount = 0;

        private bool m_loadedAll = false;
        private bool m_loadedNonContainers = false;
        private bool m_loadedContainers = false;

        /// <summary>
        /// cleans out itself from its server's event handler and from the list of all containers
        /// </summary>
        private void CallDisposeCode()
        {
            // The count is forced to zero first, so the unsubscribe below detaches the handler no
            // matter how many subscribe calls were made.
            m_eventHandlerCount = 0;
            // This unsubscribe must run before m_server is cleared, because it only detaches the
            // handler while m_server is still set.
            UnsubscribeToServerEvents();
            if (m_server != null)
            {
                m_server = null;
            }

            // see if we are in the list of all containers; GetContainer reads the list under the
            // same mutex
            s_listOfContainersMutex.WaitOne();
            for (int k = 0; k < s_allContainers.Count; k++)
            {
                if (s_allContainers[k].IsAlive)
                {
                    PVMediaItemContainerM container = (PVMediaItemContainerM)s_allContainers[k].Target;
                    // The cast to object makes this a reference null check. It avoids the
                    // overloaded == operator, which reads m_pItem.
                    if (((object)container != null) && (container.m_pItem == this.m_pItem))
                    {
                        s_allContainers.RemoveAt(k);        // it's gone
                        break;
                    }
                }
            }
            s_listOfContainersMutex.ReleaseMutex();
        }

        /// <summary>
        /// use this as a final cleanup. This let's us clean up and unsubscribe from events. 
        /// Unwanted events might call methods that are no longer valid, defined, if we are 
        /// in the middle of or past a destructor. This can cause .NET to crash (especially
        /// if we access event handlers after it is already garbage collected).
        /// </summary>
        private void FinalCleanUp()
        {
            CallDisposeCode();
        }

        public virtual int NumChildren
        {
            get
            {
                // A zero item pointer always reports 0 children.
                if (m_pItem != IntPtr.Zero)
                {
                    // Only the first read can trigger the subscribe path. After m_loadedAll is
                    // set, later reads go straight to the native count.
                    if (m_loadedAll == false)
                    {
                        m_loadedAll = true;
                        // A native count of -1 means the children are not loaded yet. The getter
                        // then subscribes so OnServerEvent can fill the list, and it falls through
                        // to return 0 for this call.
                        if (PVMediaItemM.PVMediaItem_getNumChildren(m_pItem, (sbyte)1) == -1)
                        {
                            SubscribeToServerEvents();      // in case the client is waiting on this event, otherwise, we can't 
                            // pop the command queue, if we loop it will call PopCommandQueue more 
                            // than once, which can cause crashes (it removes things off the stack)
                        }
                        else
                        {
                            return PVMediaItemM.PVMediaItem_getNumChildren(m_pItem, (sbyte)1);
                        }
                    }
                    else
                    {
                        return PVMediaItemM.PVMediaItem_getNumChildren(m_pItem, (sbyte)1);
                    }
                }
                return 0;
            }
        }

        public virtual PVLazyLoadedMediaItemListM AllChildren
        {
            get
            {
                // The flag is set before the native call, so the load request and its subscription
                // happen at most once per container until the flag is reset.
                if ((m_loadedAll == false) && (m_pItem != IntPtr.Zero))
                {
                    m_loadedAll = true;
                    // Passing 1 asks the native side to load the children when it does not have
                    // them. A result of -1 means the data will arrive later as a server event.
                    if (PVMediaItemM.PVMediaItem_getNumChildren(m_pItem, (sbyte)1) == -1)
                    {
                        SubscribeToServerEvents();  // in case the client is waiting on this event, otherwise, we can't 
                        // pop the command queue, if we loop it will call PopCommandQueue more 
                        // than once, which can cause crashes (it removes things off the stack)
                    }
                }

                return m_allChildrenList;
            }
        }

        public virtual int NumContainerChildren
        {
            get
            {
                if (m_pItem == IntPtr.Zero)
                {
                    return 0;
                }
                else
                {
                    // Unlike ContainerChildren, this count never subscribes. A -1 from the native
                    // side is returned to the caller unchanged.
                    return PVMediaItemM.PVMediaItem_getNumContainerChildren(m_pItem, (sbyte)1);
                }
            }
        }

        public virtual PVLazyLoadedMediaItemListM ContainerChildren
        {
            get
            {
                // The flag is set first, so a second read does not subscribe a second time while
                // results are still pending.
                if ((m_loadedContainers == false) && (m_pItem != IntPtr.Zero))
                {
                    m_loadedContainers = true;
                    if (PVMediaItemM.PVMediaItem_getNumContainerChildren(m_pItem, (sbyte)1) == -1)
                    {
                        SubscribeToServerEvents();  // in case the client is waiting on this event, otherwise, we can't 
                        // pop the command queue, if we loop it will call PopCommandQueue more 
                        // than once, which can cause crashes (it removes things off the stack)
                    }
                }

                return m_containerChildrenList;
            }
        }

        public PVMediaItemContainerM FindChildContainer(string name)
        {
            PVMediaItemContainerM returnContainer = null;

            if (m_pItem != IntPtr.Zero)
            {
                IntPtr pChildContainer;

                // The count is read once before the loop. If it is -1 because the children are not
                // loaded, the loop does not run and the method returns null.
                int numContainerChildren = NumContainerChildren;
                bool found = false;
                for (int k = 0; k < numContainerChildren; k++)
                {
                    if (found == false)
                    {
                        // The loop keeps running after a match but does no more work, because
                        // found is checked at the top of each pass.
                        pChildContainer = PVMediaItemM.PVMediaItem_getContainerChild(m_pItem, k, (sbyte)1);
                        if (pChildContainer != IntPtr.Zero)
                        {
                            IntPtr pStrChildName = PVMediaItemContainerM.PVMediaItem_getName(pChildContainer);
                            // The names are compared without regard to case. A null native name
                            // marshals to null.
                            if (String.Compare(Marshal.PtrToStringAnsi(pStrChildName), name, true) == 0)
                            {
                                // GetContainer wraps the pointer by URI, so the native child
                                // pointer can be disposed right after the lookup.
                                returnContainer = GetContainer(pChildContainer);
                                found = true;
                            }
                            PVMediaItemContainerM.PVMediaItem_Dispose(pChildContainer);
                        }
                    }
                }
            }

            return returnContainer;
        }

        public int NumNonContainerChildren
        {
            get
            {
                if (m_pItem == IntPtr.Zero)
                {
                    return 0;
                }
                return PVMediaItemM.PVMediaItem_getNumNonContainerChildren(m_pItem, (sbyte)1);
            }
        }

        /// <summary>
        /// This variant passes 0, so reading the count never triggers a native load.
        /// </summary>
        public int NumNonContainerChildrenNoLoad
        {
            get
            {
                if (m_pItem == IntPtr.Zero)
                {
                    return 0;
                }
                return PVMediaItemM.PVMediaItem_getNumNonContainerChildren(m_pItem, (sbyte)0);
            }
        }

        public virtual PVLazyLoadedMediaItemListM NonContainerChildren
        {
            get
            {
                if ((m_loadedNonContainers == false) && (m_pItem != IntPtr.Zero))
                {
                    m_loadedNonContainers = true;
                    // A result of -1 means the non-container children are still being fetched, so
                    // the container subscribes to receive them.
                    if (PVMediaItemM.PVMediaItem_getNumNonContainerChildren(m_pItem, (sbyte)1) == -1)
                    {
                        SubscribeToServerEvents();  // in case the client is waiting on this event, otherwise, we can't 
                        // pop the command queue, if we loop it will call PopCommandQueue more 
                        // than once, which can cause crashes (it removes things off the stack)
                    }
                }

                return m_nonContainerChildrenList;
            }
        }

        public virtual PVMediaServerM ParentServer
        {
            get
            {
                return m_server;
            }
            set
            {
                m_server = value;
                // The lists fetch their items and follow the server's events through it.
                m_allChildrenList.Server = value;
                m_containerChildrenList.Server = value;
                m_nonContainerChildrenList.Server = value;
            }
        }

        public bool SetNonContainerChildrenSortCriteria(string strSortCriteria)
        {
            bool status = false;

            // remove any existing results
            m_nonContainerChildrenList.ClearResults();
            m_loadedNonContainers = false;    // make sure we search again next time

            // set the sort sortCriteria
            if (m_pItem != IntPtr.Zero)
            {
                // A null sort criteria is passed to the native side as a zero pointer rather than
                // as a marshalled string.
                if (strSortCriteria == null)
                {
                    status = PVMediaItemM.PVMediaItemContainer_setSortCriteria(m_pItem, IntPtr.Zero);
                }
                else
                {
                    // The ANSI copy lives in unmanaged memory and is freed right after the native
                    // call. The native side must not keep this pointer.
                    IntPtr pStrSortID = Marshal.StringToHGlobalAnsi(strSortCriteria);

                    status = PVMediaItemM.PVMediaItemContainer_setSortCriteria(m_pItem, pStrSortID);
                    Marshal.FreeHGlobal(pStrSortID);
                }
            }
            return status;
        }

        /// <summary>
        /// Equality is by native pointer identity. Two wrappers that both hold a zero pointer are
        /// never equal to each other, even though two null references are equal.
        /// </summary>
        public static bool operator ==(PVMediaItemContainerM a, PVMediaItemContainerM b)
        {
            // The casts to object stop these null checks from calling this operator again and
            // recursing.
            if ((object)a == null)
            {
                if ((object)b == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if ((object)b == null)
            {
                return false;
            }

            IntPtr pAItem = a.m_pItem;
            if (pAItem == IntPtr.Zero)
            {
                return false;
            }

            IntPtr pBItem = b.m_pItem;
            if ((pBItem == IntPtr.Zero) || (pAItem != pBItem))
            {
                return false;
            }

            return true;
        }

        public static bool operator !=(PVMediaItemContainerM a, PVMediaItemContainerM b)
        {
            return !(a == b);
        }

        protected PVMediaItemContainerM()
        {
            m_server = null;

            bool constructorCompleted = false;
            try
            {
                // m_server is still null at this point, so every list starts without a server. The
                // -1 is passed to the list constructor.
                m_allChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);
                m_containerChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);
                m_nonContainerChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);

                constructorCompleted = true;
            }
            finally
            {
                // The flag is only set after all three lists are created, so the base class is
                // disposed only when one of those constructions throws.
                if (constructorCompleted == false)
                {
                    base.Dispose(true); // we had to kill this thing, it has an event handler it needs destroyed
                }
            }
        }

        /// <summary>
        /// Wraps a native container with a reference of its own; children the native side already
        /// holds go into the lists at once. Use GetContainer rather than calling this directly.
        /// </summary>
        protected unsafe PVMediaItemContainerM(IntPtr pContainer) : base((PVMediaItem*)pContainer)
        {
            m_allChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);
            m_containerChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);
            m_nonContainerChildrenList = new PVLazyLoadedMediaItemListM(m_server, -1);
            InitializeListsWithExistingData();
        }

        /// <summary>
        /// Handles events from the server - when we get an event that say the results 
        ///  are in for something, we can grab them and store it in our results.
        ///  We check the return type to add it to the correct list (whether it's a container,
        ///  non container, or both)
        /// </summary>
        /// <param name="server"></param>
        /// <param name="serverEvent"></param>
        protected virtual void OnServerEvent(PVMediaServerM server, PVMediaServerEventM serverEvent)
        {
            if (serverEvent.EventType == MEDIA_SERVER_M_EVENT.CONTAINER_RESULT_AVAILABLE)
            {
                PVContainerServerResultM container = serverEvent.GetContainerResultForEvent();

                // Every container subscribed to the server receives every event. The == comparison
                // by native pointer keeps only results meant for this container.
                if ((container != null) && (container.Container == this))
                {
                    switch (container.ChildType)
                    {
                        case MEDIA_SERVER_CHILD_TYPE.ALL:
							{
							
								// The results are collected into a temporary list and then merged
								// at container.StartIndex. A batch can fill a range in the middle
								// of the list.
								PVMediaItemListM tempList = new PVMediaItemListM();
								for(int k = 0; k < container.NumItems; k ++)
								{
									// Passing false reads the children the native side already
									// holds, so handling an event never starts another load.
									tempList.Add(GetChild(container.StartIndex + k, false));
								}
								m_allChildrenList.ServerRequestID = container.RequestID;		
									
								//STORE THE WHOLE SIZE HERE
								m_allChildrenList.TotalSize = PVMediaItemM.PVMediaItem_getNumChildren(m_pItem, (sbyte) 1);
                            
                            
								m_allChildrenList.AddResultsToList(tempList, (uint)container.StartIndex);
                                                        
								// kill event if have all the events                     
								if (m_allChildrenList.TotalSize == m_allChildrenList.LoadedCount)
								{
									UnsubscribeToServerEvents();
								}
								break;								
							}
                        case MEDIA_SERVER_CHILD_TYPE.CONTAINER:
							{
								PVMediaItemListM tempList = new PVMediaItemListM();
								for(int k = 0; k < container.NumItems; k ++)
								{
									// GetContainerChild goes through GetContainer, so each
									// container in the batch reuses an existing wrapper when its
									// URI matches.
									tempList.Add(GetContainerChild(container.StartIndex + k, false));
								}
								m_containerChildrenList.ServerRequestID = container.RequestID;
								
								//STORE THE WHOLE SIZE HERE
								m_containerChildrenList.TotalSize = PVMediaItemM.PVMediaItem_getNumContainerChildren(m_pItem, (sbyte) 1);
                            
                            
								m_containerChildrenList.AddResultsToList(tempList, (uint)container.StartIndex);
                                                        
								// kill event if have all the events                     
								if (m_containerChildrenList.TotalSize == m_containerChildrenList.LoadedCount)
								{
									UnsubscribeToServerEvents();
								}

								break;
							}
                        case MEDIA_SERVER_CHILD_TYPE.NON_CONTAINER:
							{
								PVMediaItemListM tempList = new PVMediaItemListM();
								for(int k = 0; k < container.NumItems; k ++)
								{
									// The indexes here count only non-container children, not all
									// children.
									tempList.Add(GetNonContainerChild(container.StartIndex + k, false));
								}
								m_nonContainerChildrenList.ServerRequestID = container.RequestID;		
								
								//STORE THE WHOLE SIZE HERE
								m_nonContainerChildrenList.TotalSize = PVMediaItemM.PVMediaItem_getNumNonContainerChildren(m_pItem, (sbyte) 1);
                            
                            
								m_nonContainerChildrenList.AddResultsToList(tempList, (uint)container.StartIndex);
                                                        
								// kill event if have all the events                     
								if (m_nonContainerChildrenList.TotalSize == m_nonContainerChildrenList.LoadedCount)
								{
									UnsubscribeToServerEvents();
								}

								break;
							}
                    }
                }
            }
        }

        /// <summary>
        /// gets the child of this container defined by /param index.
        /// The index is relative to numChildren.
        /// Gets and creates a PVMediaItemM 
        /// </summary>
        /// <param name="index">index among all the children of this container</param>
        /// <param name="triggerReload">force a reload of children if the control point doesn't already have them</param>
        /// <returns>a child PVMediaItemM by index, must call PVMediaItemM.Dispose to release - unless you are adding it to a sub-class of PVCPCollection base class</returns>
        virtual protected PVMediaItemM GetChild(int index, bool triggerReload)
        {
            IntPtr pCItem;
            IntPtr pItem;
            PVMediaItemM returnChild = null;
            pItem = this.m_pItem;
            if (pItem != IntPtr.Zero)
            {
                // The sbyte flag is 1 to let the native side start a load and 0 to return only
                // what is already cached.
                pCItem = PVMediaItemM.PVMediaItem_getChild(pItem, index, (sbyte)(triggerReload ? 1 : 0));
                if (pCItem != IntPtr.Zero)
                {
                    // CreateItem builds the managed item from the native pointer. The temporary
                    // native pointer is then released and is never stored.
                    returnChild = PVMediaItemM.CreateItem(pCItem);
                    AdoptChild(returnChild);
                    PVMediaItemM.PVMediaItem_Dispose(pCItem);
                }
            }
            return returnChild;
        }

        /// <summary>
        /// A child container follows the events of this container's server.
        /// </summary>
        private void AdoptChild(PVMediaItemM child)
        {
            PVMediaItemContainerM container = child as PVMediaItemContainerM;
            if (((object)container != null) && (m_server != null) && (container.m_server != m_server))
            {
                container.ParentServer = m_server;
            }
        }

        /// <summary>
        /// gets the containerChild of this container defined by /param index.
        /// The index is relative to numContainerChildren not numChildren.
        /// Gets and creates a PVMediaItemContainerM.
        /// </summary>
        /// <param name="index">container-only index, not relative to the whole server tree, or all the children</param>
        /// <param name="triggerReload">force a reload of children if the control point doesn't already have them</param>
        /// <returns>a container PVMediaItemContainerM by index, must call Dispose to release - unless you are adding it to a sub-class of PVCPCollection base class</returns>
        virtual protected PVMediaItemContainerM GetContainerChild(int index, bool triggerReload)
        {
            IntPtr pCItem;
            IntPtr pItem;
            PVMediaItemContainerM returnContainer = null;
            pItem = this.m_pItem;
            if (pItem != IntPtr.Zero)
            {
                pCItem = PVMediaItemM.PVMediaItem_getContainerChild(pItem, index, (sbyte)(triggerReload ? 1 : 0));
                if (pCItem != IntPtr.Zero)
                {
                    // The returned wrapper may be shared with other callers, because GetContainer
                    // hands out the registered wrapper for a matching URI.
                    returnContainer = GetContainer(pCItem);
                    AdoptChild(returnContainer);
                    PVMediaItemM.PVMediaItem_Dispose(pCItem);
                }
            }
            return returnContainer;
        }

        /// <summary>
        /// gets the non-containerChild of this container defined by /param index.
        /// The index is relative to numNonContainerChildren not numChildren.
        /// Gets and creates a PVMediaItemM 
        /// </summary>
        /// <param name="index">non-container-only index, not relative to the whole server tree, or all the children</param>
        /// <param name="triggerReload">force a reload of children if the control point doesn't already have them</param>
        /// <returns>a non-container PVMediaItemM by index, must call PVMediaItemM.Dispose to release - unless you are adding it to a sub-class of PVCPCollection base class</returns>
        virtual protected PVMediaItemM GetNonContainerChild(int index, bool triggerReload)
        {
            IntPtr pCItem;
            IntPtr pItem;
            PVMediaItemM returnChild = null;
            pItem = this.m_pItem;
            if (pItem != IntPtr.Zero)
            {
                pCItem = PVMediaItemM.PVMediaItemContainer_getNonContainerChild(pItem, index, (sbyte)(triggerReload ? 1 : 0));
                if (pCItem != IntPtr.Zero)
                {
                    returnChild = PVMediaItemM.CreateItem(pCItem);
                    PVMediaItemM.PVMediaItem_Dispose(pCItem);
                }
            }
            return returnChild;
        }

        /// <summary>
        /// only creates a subscription to server event if we aren't already
        /// subscribed. 
        /// </summary>
        private void SubscribeToServerEvents()
        {
            // The handler is attached only on the transition from 0 to 1. The count still goes up
            // when m_server is null, in which case nothing is attached.
            if ((m_eventHandlerCount == 0) && (m_server != null))
            {
                m_server.MediaServerEvent += new MediaServerEventHandler(OnServerEvent);
            }
            m_eventHandlerCount++;

            return;
        }

        private void UnsubscribeToServerEvents()
        {
            m_eventHandlerCount--;
            // The test uses <= 0 rather than == 0, so an unsubscribe without a matching subscribe
            // still detaches the handler. It also leaves the count negative.
            if ((m_eventHandlerCount <= 0) && (m_server != null))
            {
                // Removing a new delegate for the same method and target detaches the one added in
                // SubscribeToServerEvents.
                m_server.MediaServerEvent -= new MediaServerEventHandler(OnServerEvent);
            }

            return;
        }

        /// <summary>
        /// there might be items already available in this MediaItemContainer when this object
        ///  is initialized. We need to grab all of the pointers to existing items and store them in 
        ///  the MediaItemLists - since their data is available. We don't need to request data,
        ///  so that's why we don't call ContainerChildren or AllChildren or NonContainerChildren
        /// </summary>
        private void InitializeListsWithExistingData()
        {
            // get the existing information (if there is any)
            if (m_pItem != IntPtr.Zero)
            {
                IntPtr pContainer = m_pItem;

                // Passing 0 reads only the cached count. A count of -1 or 0 skips the list filling
                // for this kind of child.
                int numChildren = PVMediaItemM.PVMediaItem_getNumChildren(pContainer, (sbyte)0);
                if (numChildren > 0)
                {
                    m_allChildrenList.TotalSize = numChildren;

                    PVMediaItemListM tempList = null;
                    // Runs of consecutive cached children are merged as separate blocks. For
                    // example, if indexes 0, 1 and 4 are cached, the list gets [0..1] at 0 and [4]
                    // at 4.
                    int startIndex = -1;
                    PVMediaItemM tempChild;
                    for (int k = 0; k < numChildren; k++)
                    {
                        tempChild = GetChild(k, false);
                        if (tempChild != null)
                        {
                            if (tempList == null)
                            {
                                tempList = new PVMediaItemListM();
                                startIndex = k;
                            }
                            tempList.Add(tempChild);
                        }
                        else if (tempList != null)		// have an endl.
                        {
                            m_allChildrenList.AddResultsToList(tempList, (uint)startIndex);
                            tempList = null;
                            startIndex = -1;
                        }
                    }
                    // A run that reaches the last index has no gap to end it, so it is merged here
                    // after the loop.
                    if (tempList != null)		// have an endl.
                    {
                        m_allChildrenList.AddResultsToList(tempList, (uint)startIndex);
                    }
                }

                int numContainers = PVMediaItemM.PVMediaItem_getNumContainerChildren(pContainer, (sbyte)0);
                if (numContainers > 0)
                {
                    // set the total size now
                    m_containerChildrenList.TotalSize = numContainers;

                    PVMediaItemListM tempList = null;
                    int startIndex = -1;
                    PVMediaItemContainerM tempContainer;
                    for (int k = 0; k < numContainers; k++)
                    {
                        tempContainer = GetContainerChild(k, false);
                        if ((object)tempContainer != null)
                        {
                            if (tempList == null)
                            {
                                tempList = new PVMediaItemListM();
                                startIndex = k;
                            }
                            tempList.Add(tempContainer);
                        }
                        else if (tempList != null)		// have an endl.
                        {
                            m_containerChildrenList.AddResultsToList(tempList, (uint)startIndex);
                            tempList = null;
                            startIndex = -1;
                        }
                    }
                    if (tempList != null)		// have an endl.
                    {
                        m_containerChildrenList.AddResultsToList(tempList, (uint)startIndex);
                    }
                }

                int numNonContainers = PVMediaItemM.PVMediaItem_getNumNonContainerChildren(pContainer, (sbyte)0);
                if (numNonContainers > 0)
                {
                    m_nonContainerChildrenList.TotalSize = numNonContainers;

                    PVMediaItemListM tempList = null;
                    int startIndex = -1;
                    PVMediaItemM tempChild;
                    for (int k = 0; k < numNonContainers; k++)
                    {
                        tempChild = GetNonContainerChild(k, false);
                        if (tempChild != null)
                        {
                            if (tempList == null)
                            {
                                tempList = new PVMediaItemListM();
                                startIndex = k;
                            }
                            tempList.Add(tempChild);
                        }
                        else if (tempList != null)
                        {
                            m_nonContainerChildrenList.AddResultsToList(tempList, (uint)startIndex);
                            tempList = null;
                            startIndex = -1;
                        }
                    }
                    if (tempList != null)		// have an endl.
                    {
                        m_nonContainerChildrenList.AddResultsToList(tempList, (uint)startIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the event hooks and the entry in the list of all containers, then
        /// lets the base class release the item.
        /// </summary>
        /// <param name="disposing">whether user is calling dispose or not. True 
        ///  means user is calling dispose. False means this is the finalize function being called by the GC</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both paths run the same cleanup and then always reach the base Dispose through the
            // finally block, even when the cleanup throws.
            if (disposing == true)
            {
                // dispose code here (in case user called dispose)
                try
                {
                    FinalCleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    CallDisposeCode();      // gets rid of hooks and deinitializes it into normal termination state.
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }

    /// <summary>
    /// this class contains all of the information about a given request of a container
    /// from a server. This is recieved and passed to the container by the Event Handler
    /// for the Event CONTAINER_RESULT_AVAILABLE. The container recieves a reference/copy
    /// of this item, and checks the container to make sure that the result that is being passed back
    /// is up to date with it's current state or request - in case stale requests are made 
    /// </summary>
    public partial class PVContainerServerResultM : IDisposable
    {
        /// <summary>
        /// pointer to the native PVContainerServerResult.
        /// this contains all the information about the result of a container's request for
        /// children results from the server
        /// </summary>
        private IntPtr m_pResult;		// this is a dup not a copy 

        private PVContainerServerResultM()
        {
            m_pResult = IntPtr.Zero;
        }

        /// <summary>
        /// Creates an object for a specific PVContainerServerResult object
        /// </summary>
        /// <param name="pResult">the PVContainerServerResult object to create this object from</param>
        public PVContainerServerResultM(IntPtr pResult)
        {
            // The wrapper takes its own dup of the native result and releases it in Dispose, so
            // the caller keeps ownership of pResult.
            m_pResult = pResult;
            if (pResult != IntPtr.Zero)
            {
                PVContainerServerResultM.PVContainerServerResult_dup(pResult);
            }
        }

        /// <summary>
        /// get rid of the PVContainerServerResult object if we have one
        /// </summary>
        private void CallDisposeCode()
        {
            if (m_pResult != IntPtr.Zero)
            {
                PVContainerServerResultM.PVContainerServerResult_Dispose(m_pResult);
                m_pResult = IntPtr.Zero;
            }
        }

        /// <summary>
        /// finalization function
        /// </summary>
        private void FinalCleanUp()
        {
            if (m_pResult != IntPtr.Zero)
            {
                PVContainerServerResultM.PVContainerServerResult_Dispose(m_pResult);
                m_pResult = IntPtr.Zero;
            }
        }

        public PVMediaItemContainerM Container
        {
            get
            {
                PVMediaItemContainerM returnContainer = null;

                // A wrapper with a zero result pointer returns null from Container and -1 from
                // RequestID, StartIndex and NumItems.
                if (m_pResult != IntPtr.Zero)
                {
					IntPtr pContainer = PVContainerServerResult_getContainer(m_pResult);
                    if (pContainer != IntPtr.Zero)
                    {
                        // The result resolves to the shared registered wrapper, so the == test in
                        // OnServerEvent can compare it with the container receiving the event.
                        returnContainer = PVMediaItemContainerM.GetContainer(pContainer);
                        PVMediaItemM.PVMediaItem_Dispose(pContainer);
                    }
                }
                return returnContainer;
            }
        }

        public int RequestID
        {
            get
            {
                int requestID;
                if (m_pResult == IntPtr.Zero)
                {
                    requestID = -1;
                }
                else
                {
					requestID = PVContainerServerResult_getRequestId(m_pResult);
                }
                return requestID;
            }
        }

        public int StartIndex
        {
            get
            {
                int startIndex;
                if (m_pResult == IntPtr.Zero)
                {
                    startIndex = -1;
                }
                else
                {
					startIndex = PVContainerServerResult_getStartIndex(m_pResult);
                }
                return startIndex;
            }
        }

        public int NumItems
        {
            get
            {
                int numItems;
                if (m_pResult == IntPtr.Zero)
                {
                    // With NumItems at -1, the loops in OnServerEvent add nothing.
                    numItems = -1;
                }
                else
                {
					numItems = PVContainerServerResult_getNumItems(m_pResult);
                }
                return numItems;
            }
        }

        public MEDIA_SERVER_CHILD_TYPE ChildType
        {
            get
            {
                MEDIA_SERVER_CHILD_TYPE childType;
                if (m_pResult == IntPtr.Zero)
                {
                    // A zero result reports ALL as its default child type.
                    childType = MEDIA_SERVER_CHILD_TYPE.ALL;
                }
                else
                {
					childType = (MEDIA_SERVER_CHILD_TYPE)PVContainerServerResult_getChildType(m_pResult);
                }
                return childType;
            }
        }

        /// <summary>
        /// clean up function
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // folllowing object design policy: call dispose in the disposing case
                if (m_pResult != IntPtr.Zero)
                {
                    // The pointer is set to zero after the native dispose, so a second Dispose
                    // call does nothing.
                    PVContainerServerResultM.PVContainerServerResult_Dispose(m_pResult);
                    m_pResult = IntPtr.Zero;
                }
            }
            else
            {
                // finalize case 
                CallDisposeCode();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer call is suppressed only after the native result has been released.
            GC.SuppressFinalize(this);
        }
    }
}
