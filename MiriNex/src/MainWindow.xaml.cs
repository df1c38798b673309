/*
 * Lets the user pick a source and a destination media server, browse the source's containers, and
 * copy the selected items to the destination. Control point events fill the two server lists and
 * restore the remembered selections. Browse results from the source arrive as server events and
 * fill the lazily loaded item list. A copy first builds an upload list, either straight from the
 * selection or by walking selected folders on a thread-pool thread, then checks it with CheckCopy.
 * Items are then uploaded one at a time: each completion event from the destination server starts
 * the next upload. Callbacks and thread-pool work reach the controls only through
 * Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using MediaManager;
using System.Windows.Forms;
using PVControlPointManagedLibrary;
using MessageBox = System.Windows.MessageBox;
using ListBox = System.Windows.Controls.ListBox;

namespace MiriNex
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A dependency property, so every change of value runs OnCopyInProgressChanged, which
        /// switches the window between its browsing and copying layouts. The default is false.
        /// </summary>
        public static readonly DependencyProperty CopyInProgressProperty =
            DependencyProperty.Register("CopyInProgress", typeof(bool), typeof(MainWindow),
            new PropertyMetadata(false, OnCopyInProgressChanged));

        /// <summary>
        /// Only this class can set the value, in copyButton_Click, LoadNextContainer and
        /// UploadFinished.
        /// </summary>
        public bool CopyInProgress
        {
            get
            {
                return (bool)GetValue(CopyInProgressProperty);
            }
            private set
            {
                SetValue(CopyInProgressProperty, value);
            }
        }

        /// <summary>
        /// Static change callback required by the registration. It forwards to the instance method
        /// and ignores any sender that is not a MainWindow.
        /// </summary>
        private static void OnCopyInProgressChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            MainWindow mainWindow = sender as MainWindow;
            if (mainWindow != null)
            {
                mainWindow.OnCopyInProgressChanged(e);
            }
        }

        /// <summary>
        /// Disables the breadcrumb bar and both server areas while copying and swaps the copy and
        /// cancel buttons. When the copy ends, the info box is hidden and the progress bar goes
        /// back to 0, so the next copy starts from an empty bar.
        /// </summary>
        private void OnCopyInProgressChanged(DependencyPropertyChangedEventArgs e)
        {
            breadcrumbBar.IsEnabled = sourceGrid.IsEnabled = 
                destinationGrid.IsEnabled = !CopyInProgress;
            
            if (CopyInProgress)
            {
                // set UI for uploading
                copyButton.Visibility = Visibility.Hidden;
                cancelButton.Visibility = Visibility.Visible;
                infoBox.Message = Locale.UIStrings.CopyInProgress;
                infoBox.Visibility = Visibility.Visible;
            }
            else
            {
                // set UI for not uploading
                copyButton.Visibility = Visibility.Visible;
                cancelButton.Visibility = Visibility.Hidden;
                infoBox.Visibility = Visibility.Hidden;
                copyProgress.Value = 0;
            }
        }

        /// <summary>
        /// Shows the searching message, restores the remembered server IDs, the size limit and the
        /// window geometry from settings, and subscribes to control point events. Servers found
        /// later arrive through OnControlPointEvent.
        /// </summary>
        public MainWindow()
        {
            // Logging is started here and stopped in the finalizer.
            PVControlPointM.StartLogging("C:\\Temp\\MiriNex.log", 0xff,1);

            InitializeComponent();

            // This message is hidden by searchServerTimer_Tick, which runs when the timer fires or
            // early, once two servers are found.
            infoBox.Message = Locale.UIStrings.SearchingForServers;
            infoBox.Visibility = Visibility.Visible;

            // the searching message is shown for a limited time only
            m_searchServerTimer = new System.Windows.Forms.Timer();
            // 10000 ms, so the searching message stays up for at most 10 seconds.
            m_searchServerTimer.Interval = SERVER_SEARCH_TIMER_PERIOD_MS;
            m_searchServerTimer.Tick += searchServerTimer_Tick;
            m_searchServerTimer.Start();

            // When these IDs are not null, SERVER_ADDED selects the server with the matching
            // UniqueId as soon as it appears.
            m_lastSelectedSourceServerId = Properties.Settings.Default.LastSelectedSourceServerId;
            m_lastSelectedDestServerId = Properties.Settings.Default.LastSelectedDestinationServerId;

            // Kept in the settings' own units; MaxCopySize scales it for the comparison.
            this.m_maxCopySize = Properties.Settings.Default.MaxCopySize;

            // get the singleton
            m_cpm = PVControlPointM.GetInstance();

            // register for events from the control point manager
            m_cpm.ControlPointEvent += new ControlPointEventHandler(OnControlPointEvent);

            // attach server lists
            sourceCombobox.ItemsSource = m_filteredSourceServerList;
            destCombobox.ItemsSource = m_filteredDestServerList;

            // attach item list
            mediaListbox.ItemsSource = m_itemList;

            // These values are written in OnClosing from the window's actual size and position.
            Left = Properties.Settings.Default.WindowLeft;
            Top = Properties.Settings.Default.WindowTop;
            Width = Properties.Settings.Default.WindowWidth;
            Height = Properties.Settings.Default.WindowHeight;
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the window, not when the window closes.
        /// </summary>
        ~MainWindow()
        {
            PVControlPointM.StopLogging();
        }

        /// <summary>
        /// Runs once from the timer and may also be called directly from OnControlPointEvent. The
        /// first call stops and disposes the timer, and later calls find it null and skip that
        /// part. The info box is left visible while a copy runs, so the copy message is not hidden.
        /// </summary>
        private void searchServerTimer_Tick(object sender, EventArgs e)
        {
            if (m_searchServerTimer != null)
            {
                m_searchServerTimer.Stop();
                m_searchServerTimer.Dispose();
                m_searchServerTimer = null;
            }
            if (infoBox.Visibility == Visibility.Visible && !CopyInProgress)
            {
                infoBox.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Scales the settings value by 1,000,000 so it can be compared with the summed FileSize of
        /// the queued items. For example, a setting of 500 gives 500,000,000.
        /// </summary>
        public double MaxCopySize
        {
            get
            {
                return m_maxCopySize * 1000000;
            }
        }

        /// <summary>
        /// Saves window geometry, both selected server IDs (null when nothing is selected) and the
        /// size limit, then cancels any open browse. It then unbinds the combo boxes and detaches
        /// from the control point, so later events no longer reach this window.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            Properties.Settings.Default.WindowLeft = this.Left;
            Properties.Settings.Default.WindowTop = this.Top;
            Properties.Settings.Default.WindowWidth = this.ActualWidth;
            Properties.Settings.Default.WindowHeight = this.ActualHeight;
            Properties.Settings.Default.LastSelectedSourceServerId =
                (this.sourceCombobox.SelectedItem == null) ? null :
                ((PVMediaServerM)(this.sourceCombobox.SelectedItem)).UniqueId;
            Properties.Settings.Default.LastSelectedDestinationServerId =
                (this.destCombobox.SelectedItem == null) ? null :
                ((PVMediaServerM)(this.destCombobox.SelectedItem)).UniqueId;
            Properties.Settings.Default.MaxCopySize = this.m_maxCopySize;
            Properties.Settings.Default.Save();

            this.CancelOutstandingServerRequests();

            this.sourceCombobox.ItemsSource = null;
            this.destCombobox.ItemsSource = null;
            m_cpm.ControlPointEvent -= OnControlPointEvent;
            m_cpm = null;

            base.OnClosing(e);
        }

        /// <summary>
        /// Cleanup runs only after base.OnClosed, when OnClosing has already unsubscribed from the
        /// control point.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            PVControlPointM.Cleanup();
        }

        /// <summary>
        /// The same instance that the constructor binds to mediaListbox.
        /// </summary>
        public PVLazyLoadedMediaItemListM ItemList { get { return m_itemList; } }
       
        /// <summary>
        /// Receives control point events. Every change to the bound server lists or combo box
        /// selections is made through Dispatcher.Invoke.
        /// </summary>
        private void OnControlPointEvent(PVControlPointEventM cpEvent)
        {
            switch (cpEvent.EventType)
            {
                case CONTROL_POINT_M_EVENT.SERVER_ADDED:
                    // For SERVER_ADDED, the server is subscribed, filtered into the source and
                    // destination lists, and the remembered or default selections are applied.
                    PVMediaServerM newServer = cpEvent.GetServerForEvent();
                   
                    if (newServer != null)
                    {
                        // Subscribed before the beam check, so beam servers also send their events
                        // to OnServerEvent even though they are not listed.
                        newServer.MediaServerEvent +=
                            new MediaServerEventHandler(this.OnServerEvent);
                        // a beam server cannot provide media lists and doesn't make sense
                        if (!newServer.IsBeamServer)
                        {
                            // only servers handling playlists can be copy destinations
                            if (newServer.HandlesPlaylists)
                            {
                                // The destination list gets the server before the source list
                                // does.
                                Dispatcher.Invoke(new MethodInvoker(() =>
                                {
                                    m_filteredDestServerList.Add(newServer);
                                }));
                            }

                            // request progress update events from the server
                            newServer.SendProgressUpdateEvents = true;

                            Dispatcher.Invoke(new MethodInvoker(() =>
                            {
                                m_filteredSourceServerList.Add(newServer);
                            }));
                        }
                    }

                    // if we recorded the last selected server, let's check if 
                    // the new server should be added and it was before
                    if (m_lastSelectedSourceServerId != null)
                    {
                        // Repeated on every SERVER_ADDED, so a remembered server that is found
                        // after others is still selected when it appears. Only the first UniqueId
                        // match is used.
                        for (int iServer = 0; iServer < this.sourceCombobox.Items.Count; iServer++)
                        {
                            if (((PVMediaServerM)sourceCombobox.Items[iServer])
                                .UniqueId
                                == m_lastSelectedSourceServerId)
                            {
                                Dispatcher.Invoke(new MethodInvoker(() =>
                                {
                                    this.sourceCombobox.SelectedIndex = iServer;
                                }));

                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no remembered source, the first entry is selected, but only if
                        // nothing is selected yet.
                        Dispatcher.Invoke(new MethodInvoker(() =>
                        {
                            if (this.sourceCombobox.SelectedIndex == -1 
                                && this.sourceCombobox.Items.Count > 0)
                            {
                                // if there was no last selected source server user it for this invocation only
                                // don't lose the real previously selected
                                string lastSelected = m_lastSelectedSourceServerId;
                                this.sourceCombobox.SelectedIndex = 0;
                                m_lastSelectedSourceServerId = lastSelected;
                            }
                        }));
                    }

                    // if we recorded the last selected server, let's check if 
                    // the new server should be added and it was before
                    if (m_lastSelectedDestServerId != null)
                    {
                        for (int iServer = 0; iServer < this.destCombobox.Items.Count; iServer++)
                        {
                            if (((PVMediaServerM)destCombobox.Items[iServer])
                                .UniqueId
                                == m_lastSelectedDestServerId)
                            {
                                Dispatcher.Invoke(new MethodInvoker(() =>
                                {
                                    this.destCombobox.SelectedIndex = iServer;
                                }));

                                break;
                            }
                        }
                    }
                    else
                    {
                        Dispatcher.Invoke(new MethodInvoker(() =>
                        {
                            if (this.destCombobox.SelectedIndex == -1 && this.destCombobox.Items.Count > 0)
                            {
                                // if there was no last selected dest server, at least set it to something if available
                                string lastSelected = m_lastSelectedDestServerId;
                                this.destCombobox.SelectedIndex = 1;
                                m_lastSelectedDestServerId = lastSelected;
                            }
                        }));
                    }

                    // The search message can end early only when neither selection is remembered
                    // and at least two source servers are listed. The timer may already be null
                    // here; the tick handler does not use its sender.
                    if (m_lastSelectedSourceServerId == null 
                        && m_lastSelectedDestServerId == null
                        && this.sourceCombobox.Items.Count >= 2)
                    {
                        Dispatcher.Invoke(new MethodInvoker(() =>
                        {
                            // as soon as two servers are available the search can end
                            searchServerTimer_Tick(m_searchServerTimer, null);    
                        }));
                    }
                    break;
                case CONTROL_POINT_M_EVENT.SERVER_REMOVED:
                    // For SERVER_REMOVED, the server stops sending progress, is unsubscribed and
                    // is taken out of both lists. Unsubscribing with a new delegate works because
                    // delegates compare equal by target and method.
                    PVMediaServerM disappearedServer = cpEvent.GetServerForEvent();

                    if (disappearedServer != null)
                    {
                        disappearedServer.SendProgressUpdateEvents = false;
                        disappearedServer.MediaServerEvent -= 
                            new MediaServerEventHandler(this.OnServerEvent);   

                        // Remove on a collection that does not hold the server returns false and
                        // changes nothing, so a server that was in only one list is handled too.
                        Dispatcher.Invoke(new MethodInvoker(() =>
                        {
                            m_filteredSourceServerList.Remove(disappearedServer);
                            m_filteredDestServerList.Remove(disappearedServer);
                        }));
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles browse results from the source server and the upload lifecycle on the
        /// destination server.
        /// </summary>
        private void OnServerEvent(PVMediaServerM server, PVMediaServerEventM serverEvent)
        {
            switch (serverEvent.EventType)
            {
                case MEDIA_SERVER_M_EVENT.MEDIA_RESULT_AVAILABLE:
                    {
                        if (server == null)
                            break;
                        PVMediaServerResultM mediaResult = serverEvent.GetMediaResultForEvent();
                        if (mediaResult == null)
                            break;

                        // determine the size of the result
                        int resultSize = server.GetFullResultSize(mediaResult.RequestID);

                        // retrieve the results
                        PVMediaItemListM results = server.GetItemsForRequest(
                            mediaResult.RequestID,
                            mediaResult.StartIndex,
                            mediaResult.NumItems);

                        // only show results of the last request made
                        if (results == null || mediaResult.RequestID != m_lastRequestID)
                            break;

                        // determine if the results represent a resource we cannot provide metadata for
                        bool bDoesResultHaveOnlineItems = results.Count > 0 ?
                            ((PVMediaItemM)results[0]).IsOnlineItem : false;
                        if (bDoesResultHaveOnlineItems)
                        {
                            m_itemList.TotalSize = 0;

                        }
                        else
                        {
                            // process the results
                            m_itemList.TotalSize = resultSize;

                            // add the results
                            m_itemList.AddResultsToList(results, (uint)mediaResult.StartIndex);
                        }

                        break;
                    }
                // When the server reports all results of a request available, that request ID is
                // cancelled on the server.
                case MEDIA_SERVER_M_EVENT.MEDIA_RESULT_ALL_AVAILABLE:
                    {
                        if (server == null)
                            break;
                        PVMediaServerResultM mediaResult = serverEvent.GetMediaResultForEvent();
                        if (mediaResult == null)
                            break;

                        server.CancelMediaRequest(mediaResult.RequestID);
                    }
                    break;
                case MEDIA_SERVER_M_EVENT.ITEM_UPLOAD_COMPLETE:
                case MEDIA_SERVER_M_EVENT.MEDIA_REQUEST_FAILED:
                case MEDIA_SERVER_M_EVENT.ITEM_UPLOAD_FAILED:
                    // On the destination server, a failed upload ends the whole copy. A finished
                    // upload or a failed media request ends only the current item: the item is
                    // recorded for duplicate detection, counted, and the next item is started from
                    // this handler. Events for any other request, such as an upload the user
                    // cancelled, are dropped.
                    if (server == m_destServer)
                    {
                        PVMediaServerResultM uploadResult = serverEvent.GetMediaResultForEvent();
                        if (uploadResult == null || uploadResult.RequestID != m_currentUploadRequestID)
                            break;
                        // Cleared first, so ITEM_UPLOAD_PROGRESS events are ignored until
                        // UploadNextItem sets the next request ID.
                        m_currentUploadRequestID = -1;
                        if (serverEvent.EventType == MEDIA_SERVER_M_EVENT.ITEM_UPLOAD_FAILED)
                        {
                            Dispatcher.Invoke(new MethodInvoker(() =>
                            {
                                MessageBox.Show(this, Locale.UIStrings.ItemUploadFailed);
                                this.UploadFinished();
                            }));
                        }
                        else
                        {
                            // The record holds the current source and destination, so IsDuplicate
                            // skips this item in later copies between the same two servers.
                            m_previouslyUploadedList.Add(new UploadInfo(m_currentUploadItem, m_sourceServer, m_destServer));
                            m_numItemsUploaded++;
                            Dispatcher.Invoke(new MethodInvoker(() =>
                            {
                                copyProgress.Value = m_numItemsUploaded * 100;
                            }));
                            m_lastUploadedMediaType = m_currentUploadItem.Type;
                            // Called on the thread that delivered this event, so the next upload
                            // request is issued from inside this handler.
                            UploadNextItem();
                        }
                    }
                    break;
                case MEDIA_SERVER_M_EVENT.ITEM_UPLOAD_PROGRESS:
                    // Progress is shown while an upload request ID is set. Completion, failure and
                    // cancel all set it to -1, so a late progress event does not move the bar.
                    if (server == m_destServer)
                    {
                        if (m_currentUploadRequestID != -1)
                        {
                            Dispatcher.Invoke(new MethodInvoker(() =>
                            {
                                copyProgress.Value = m_numItemsUploaded * 100 + serverEvent.PercentComplete;
                            }));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Cancels the running browse and empties the list, then detaches it from the server (ID
        /// -1) while the new browse is issued, and reattaches it with the new request ID. Results
        /// for older IDs then fail the check in OnServerEvent. Requests 50-item pages with a
        /// prefetch of 2. Does nothing without a source server.
        /// </summary>
        private void LoadItemsForContainer(PVMediaItemM item)
        {
            if (m_sourceServer != null)
            {
                CancelOutstandingServerRequests(); 
                m_itemList.Clear();
                m_itemList.Server = null;
                m_itemList.ServerRequestID = -1;
                m_lastRequestID = BrowseServer(m_sourceServer,
                    item.UniqueID, 0, 0,
                    CONTAINER_PAGE_SIZE, DEFAULT_PAGE_PRE_BUFFER_SIZE,
                    (uint)MEDIA_SERVER_FIELD_TYPE.ALL);
                m_itemList.Server = m_sourceServer;
                m_itemList.ServerRequestID = m_lastRequestID;
                // Remembered so that BreadcrumbBar_ContainerChange does not reload a container
                // that is already shown.
                m_currentContainer = item;
            }
        }

        private void mediaListbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// A container opens and is added to the breadcrumb bar. Any other item opens its ItemURI
        /// with the shell, but only when it is an absolute http or https URI. A null, empty or
        /// relative value, or any other scheme such as ftp, shows the no-playable-URL message.
        /// </summary>
        private void mediaListbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PVMediaItemM item = (sender as ListBox).SelectedItem as PVMediaItemM;
            if (item != null)
            {
                if (item.IsContainer)
                {
                    LoadItemsForContainer(item);
                    breadcrumbBar.AppendItem(item);
                }
                else
                {
                    string strItemURI = item.ItemURI;
                    Uri itemUri;
                    if ((strItemURI != null) && (strItemURI != "")
                        && Uri.TryCreate(strItemURI, UriKind.Absolute, out itemUri)
                        && (itemUri.Scheme == Uri.UriSchemeHttp || itemUri.Scheme == Uri.UriSchemeHttps))
                    {
                        System.Diagnostics.Process.Start(itemUri.AbsoluteUri);
                    }
                    else
                    {
                        MessageBox.Show(this, Locale.UIStrings.NoPlayableURL);
                    }
                }
            }
        }

        /// <summary>
        /// Also called with null arguments from BreadcrumbBar_ContainerChange to go back to the
        /// root, so it reads only the combo box. It browses container "0" in 100-item pages. When
        /// the selection becomes null, as after a server removal, the list stays empty and
        /// detached.
        /// </summary>
        private void sourceCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // once the user has selected someone by clicking on combo box,
            // we assume he's not interested in any last selected ones anymore
            m_lastSelectedSourceServerId = null;

            // As in LoadItemsForContainer, the list is emptied and detached before the new browse.
            CancelOutstandingServerRequests();
            m_itemList.Clear();
            m_itemList.Server = null;
            m_itemList.ServerRequestID = -1;
            m_sourceServer = (PVMediaServerM)sourceCombobox.SelectedItem;
            breadcrumbBar.CurrentServer = m_sourceServer;
            if (m_sourceServer != null)
            {
                m_lastRequestID = BrowseServer(m_sourceServer, "0", 0, 0,
                    DEFAULT_PAGE_SIZE, DEFAULT_PAGE_PRE_BUFFER_SIZE,
                    (uint)MEDIA_SERVER_FIELD_TYPE.ALL);
                m_itemList.Server = m_sourceServer;
                m_itemList.ServerRequestID = m_lastRequestID;
            }
        }

        private void destCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // once the user has selected someone by clicking on combo box,
            // we assume he's not interested in any last selected ones anymore
            m_lastSelectedDestServerId = null;

            // Null when the selection is cleared, which blocks copyButton_Click.
            m_destServer = (PVMediaServerM)destCombobox.SelectedItem;
        }

        /// <summary>
        /// A copy needs two different servers, a position below the server root (HasContainers) and
        /// at least one selected item. Selections holding a folder are walked on a thread-pool
        /// thread. Other selections are queued here and uploaded on a thread-pool thread.
        /// </summary>
        private void copyButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_sourceServer != null && m_destServer != null)
            {
                if (m_sourceServer == m_destServer)
                {
                    MessageBox.Show(this, Locale.UIStrings.SourceAndDestSame);
                }
                else if (!breadcrumbBar.HasContainers)
                {
                    MessageBox.Show(this, Locale.UIStrings.CannotCopyTopContainer);
                }
                else if (mediaListbox.SelectedItems.Count > 0)
                {
                    // Reset for each copy, the counters too, so a cancel before the first upload
                    // reports none copied. m_previouslyUploadedList is kept, so later copies skip
                    // items already sent.
                    m_uploadTotalSize = 0;
                    m_numItemsToUpload = m_numItemsUploaded = 0;
                    m_uploadList = null;
                    m_containersToLoad = null;

                    bool hasContainers = false;
                    // Only a PVMediaItemContainerM counts as a folder here. An item with
                    // IsContainer set but of another type does not start the walk.
                    foreach (PVMediaItemM item in mediaListbox.SelectedItems)
                    {
                        if (item.IsContainer)
                        {
                            PVMediaItemContainerM container = item as PVMediaItemContainerM;
                            if (container != null)
                            {
                                hasContainers = true;
                                break;
                            }
                        }
                    }

                    if (hasContainers)
                    {
                        // CopyInProgress stays false during the walk. LoadNextContainer sets it
                        // when the walk ends.
                        SwitchControlsToLoadingContainersInProgress();

                        // load the selected items and all children
                        // newly added items will be sent to media server to copy
                        ThreadPool.QueueUserWorkItem(new WaitCallback(LoadContainersStatic), this);
                    }
                    else
                    {
                        foreach (PVMediaItemM item in mediaListbox.SelectedItems)
                        {
                            if (!AddItemToUploadList(item))
                            {
                                break;
                            }
                        }
                        
                        // CheckCopy shows message boxes, so it runs here on the UI thread.
                        // CopyInProgress is set before the work item is queued, so the UI is
                        // locked before the first upload request.
                        if (CheckCopy())
                        {
                            CopyInProgress = true;
                            ThreadPool.QueueUserWorkItem(
                                new WaitCallback(UploadItemsStatic), this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// During an upload, the request is cancelled and its ID is cleared, so the late completion
        /// or failure event for it fails the ID check and is dropped. During a folder walk, the
        /// flag is set and read by the next LoadNextContainer call. In both cases UploadFinished
        /// reports the counts reached so far.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_currentUploadRequestID != -1)
            {
                if (m_destServer != null)
                {
                    m_destServer.CancelMetadataRequest(m_currentUploadRequestID);
                }
                m_currentUploadRequestID = -1;
            }
            else if (m_containersToLoad != null && m_containersToLoad.Count > 0)
            {
                m_cancelContainerLoad = true;
            }

            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                UploadFinished();
            }));
        }

        /// <summary>
        /// Returns false with a message when nothing is queued, for example when every selected
        /// item was online or a duplicate. At or above the limit it asks Yes or No. For example,
        /// with a limit of 500,000,000 and 620,000,000 queued, the message shows 620 and No cancels
        /// the copy. Returns true otherwise.
        /// </summary>
        private bool CheckCopy()
        {
            // this can happen if the user didn't select anything 
            if (m_uploadList != null && m_uploadList.Count > 0)
            {
                if (m_uploadTotalSize >= MaxCopySize
                    && MessageBox.Show(
                                this,
                                string.Format(Locale.UIStrings.MaxCopySizeReached, (int)(m_uploadTotalSize / 1000000)),
                              Locale.UIStrings.ProgramTitle,
                              MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, string.Format(Locale.UIStrings.NoItemsToCopy), Locale.UIStrings.ProgramTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread, either from UploadItemsStatic or at the end of the folder
        /// walk. The counters are set from the full list before UploadNextItem starts taking items
        /// from it.
        /// </summary>
        private void UploadItems()
        {
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                m_destServer.SendProgressUpdateEvents = true;
                // Progress runs from 0 to count * 100. Each finished item adds 100, and
                // ITEM_UPLOAD_PROGRESS adds the current item's percentage. With 3 items the
                // maximum is 300, and the second item at 40% shows 140.
                copyProgress.Maximum = m_uploadList.Count * 100;
                copyProgress.Value = 0;
                m_numItemsToUpload = m_uploadList.Count;
                m_numItemsUploaded = 0;
            }));
            UploadNextItem();
        }

        /// <summary>
        /// Takes the head of the list, shows it in the progress thumbnail, starts its upload and
        /// removes it from the list. The list is thus used front to back. With no destination, or
        /// with a null or empty list, the copy is finished instead.
        /// </summary>
        private void UploadNextItem()
        {
            if (m_destServer != null && m_uploadList != null && m_uploadList.Count > 0)
            {
                m_currentUploadItem = m_uploadList[0];
                Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    itemProgressThumbnail.DataContext = m_currentUploadItem;
                }));
                m_currentUploadRequestID = m_destServer.UploadItem(m_currentUploadItem);
                m_uploadList.RemoveAt(0);
            }
            else
            {
                Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    UploadFinished();
                }));
            }
        }

        /// <summary>
        /// Must run on the UI thread because it sets the dependency property and touches controls;
        /// every caller marshals through Dispatcher.Invoke or is a UI handler. Equal counts, such
        /// as 3 of 3, show the success message, and anything else, such as 2 of 3, shows the
        /// partial message. The last media type is passed only for a local destination.
        /// </summary>
        private void UploadFinished()
        {
            this.CopyInProgress = false;
            this.m_currentUploadRequestID = -1;
            // A cancel during the folder walk never set CopyInProgress, so its controls are reset here.
            ClearControlsFromLoadingContainersInProgress();

            if (m_numItemsUploaded == m_numItemsToUpload)
            {
                MessageWindow.Show(
                            this,
                            Locale.UIStrings.ProgramTitle,
                            string.Format(Locale.UIStrings.CopySuccessful, m_numItemsUploaded),
                            m_destServer != null && m_destServer.IsLocal ?
                            m_lastUploadedMediaType : MEDIA_ITEM_M_TYPE.UNKNOWN);
            }
            else
            {
                MessageWindow.Show(
                            this,
                            Locale.UIStrings.ProgramTitle,
                            string.Format(Locale.UIStrings.PartialCopy, m_numItemsUploaded, m_numItemsToUpload),
                            m_destServer != null && m_destServer.IsLocal ?
                            m_lastUploadedMediaType : MEDIA_ITEM_M_TYPE.UNKNOWN);
            }
        }

        /// <summary>
        /// Thread-pool entry point; the state object is the window itself.
        /// </summary>
        private static void UploadItemsStatic(Object state)
        {
            ((MainWindow)state).UploadItems();
        }

        /// <summary>
        /// Runs on a thread-pool thread. The selection belongs to the UI, so it is read inside
        /// Dispatcher.Invoke. Each folder is queued and subscribed for child changes, and each
        /// other item goes through AddItemToUploadList. The queue is reset to null first, so the
        /// cancel button does not treat a walk as running until it is built.
        /// </summary>
        private void LoadContainers()
        {
            m_containersToLoad = null;
            m_cancelContainerLoad = false;
            this.Dispatcher.Invoke(new MethodInvoker(() =>
            {
                m_containersToLoad = new List<PVMediaItemContainerM>();
                foreach (PVMediaItemM item in mediaListbox.SelectedItems)
                {
                    if (item.IsContainer)
                    {
                        PVMediaItemContainerM container = item as PVMediaItemContainerM;
                        if (container != null)
                        {
                            m_containersToLoad.Add(container);
                            container.AllChildren.CollectionChanged += 
                                new NotifyCollectionChangedEventHandler(container_CollectionChanged);
                        }
                    }
                    else
                    {
                        if (!AddItemToUploadList(item))
                        {
                            break;
                        }
                    }
                }
            }));

            // The folders are walked even when the plain items already reach the limit, since
            // CheckCopy at the walk's end asks about the size of the whole selection.
            LoadNextContainer();
        }

        /// <summary>
        /// Skips online items and duplicates. The list is created on first use, and each item adds
        /// its FileSize to the copy total. Returns true on every path.
        /// </summary>
        private bool AddItemToUploadList(PVMediaItemM item)
        {
            if (!item.IsOnlineItem && !IsDuplicate(item) )
            {
                if (m_uploadList == null)
                {
                    // allocate list with expected capacity (don't have to reallocate all the time...)
                    m_uploadList = new List<PVMediaItemM>(m_numItemsToUpload);
                }
                m_uploadList.Add(item);
                m_uploadTotalSize += item.FileSize;
            }
            return true;
        }

        /// <summary>
        /// Music is matched by Artist, Album and Name. Other types are matched by Name and Folder,
        /// and a music item never matches a non-music one. Earlier uploads count only for the same
        /// source and destination pair. Items already queued in this copy count regardless of
        /// servers. For example, two photos with the same Name in different Folders are both kept.
        /// </summary>
        private bool IsDuplicate(PVMediaItemM item)
        {
            bool bIsDuplicate = false;
            if (item.Type == MEDIA_ITEM_M_TYPE.MUSIC)
            {
                foreach (UploadInfo info in m_previouslyUploadedList)
                {
                    if (info.m_sourceServer == m_sourceServer
                        && info.m_destServer == m_destServer
                        && info.m_item.Type == MEDIA_ITEM_M_TYPE.MUSIC 
                        && info.m_item.Artist == item.Artist
                        && info.m_item.Album == item.Album
                        && info.m_item.Name == item.Name)
                    {
                        bIsDuplicate = true;
                        break;
                    }
                }
                if (m_uploadList != null)
                {
                    foreach (PVMediaItemM queuedItem in m_uploadList)
                    {
                        if (queuedItem.Type == MEDIA_ITEM_M_TYPE.MUSIC
                        && queuedItem.Artist == item.Artist
                        && queuedItem.Album == item.Album
                        && queuedItem.Name == item.Name)
                        {
                            bIsDuplicate = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (UploadInfo info in m_previouslyUploadedList)
                {
                    if (info.m_sourceServer == m_sourceServer
                        && info.m_destServer == m_destServer
                        && info.m_item.Type != MEDIA_ITEM_M_TYPE.MUSIC
                        && info.m_item.Name == item.Name
                        && info.m_item.Folder == item.Folder)
                    {
                        bIsDuplicate = true;
                        break;
                    }
                }

                if (m_uploadList != null)
                {
                    foreach (PVMediaItemM queuedItem in m_uploadList)
                    {
                        if (queuedItem.Type != MEDIA_ITEM_M_TYPE.MUSIC
                        && queuedItem.Name == item.Name
                        && queuedItem.Folder == item.Folder)
                        {
                            bIsDuplicate = true;
                            break;
                        }
                    }
                }
            }

            return bIsDuplicate;
        }

        /// <summary>
        /// Walks the folders breadth-first, one folder at a time. The guard flag makes a call that
        /// arrives while another is running return at once, and every exit path clears it. If the
        /// head folder's child count is -1, or a child is not loaded yet, the call returns and the
        /// folder's CollectionChanged event retries later.
        /// </summary>
        private void LoadNextContainer()
        {
            if (m_inLoadNextContainer)
            {
                return;
            }
            m_inLoadNextContainer = true;

            if (m_cancelContainerLoad)
            {
                CancelContainerLoad();
                m_inLoadNextContainer = false;
                return;
            }

            bool exitLoop = false;
            if (m_containersToLoad.Count > 0)
            {
                PVMediaItemContainerM nextContainer = m_containersToLoad[0];
                if (nextContainer.NumChildren != -1)
                {
                    for (int i = 0; i < nextContainer.NumChildren; i++)
                    {
                        if (!nextContainer.AllChildren.ItemLoaded(i))
                        {
                            PVMediaItemM child = (PVMediaItemM)nextContainer.AllChildren[i];
                            m_inLoadNextContainer = false;
                            return;
                        }
                    }

                    // All children are loaded now, so the folder is unsubscribed and dequeued. Its
                    // subfolders go to the back of the queue and its items go into the upload
                    // list. For example, a folder with one subfolder and two songs queues both
                    // songs, and the subfolder is handled on a later pass.
                    nextContainer.AllChildren.CollectionChanged -= 
                        new NotifyCollectionChangedEventHandler(container_CollectionChanged);
                    m_containersToLoad.RemoveAt(0);

                    foreach (PVMediaItemM item in nextContainer.AllChildren)
                    {
                        if (item is PVMediaItemContainerM)
                        {
                            PVMediaItemContainerM container = item as PVMediaItemContainerM;
                            if (container != null)
                            {
                                container.AllChildren.CollectionChanged += 
                                    new NotifyCollectionChangedEventHandler(container_CollectionChanged);
                                m_containersToLoad.Add(container);
                            }
                        }
                        else
                        {
                            if (!AddItemToUploadList(item))
                            {
                                CancelContainerLoad();
                                exitLoop = true;
                                break;
                            }
                        }
                    }

                    if (!exitLoop)
                    {
                        // The flag is cleared before the recursive call, so that call is not
                        // stopped by the guard.
                        m_inLoadNextContainer = false;
                        LoadNextContainer();
                        return;
                    }
                }
            }
            else
            {
                exitLoop = true;
            }   

            // An empty queue ends the walk. CheckCopy runs on the UI thread, CopyInProgress is set
            // from its answer, and the uploads start on this thread.
            if (exitLoop)
            {
                bool startCopy = true;
                bool copyAlreadyInProgress = false;
                this.Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    startCopy = CheckCopy();
                    copyAlreadyInProgress = CopyInProgress;
                }));

                this.Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    this.CopyInProgress = startCopy;
                }));
                
                if (startCopy)
                {
                    UploadItems();
                }

                // if we didn't start copy restore UI to normal otherwise app UI
                // ends up in an invalid state
                if (startCopy == copyAlreadyInProgress)
                {
                    Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        ClearControlsFromLoadingContainersInProgress();
                    }));
                }
            }
            m_inLoadNextContainer = false;
        }

        /// <summary>
        /// Unsubscribes every queued folder and empties the queue. Items already in the upload list
        /// stay there.
        /// </summary>
        private void CancelContainerLoad()
        {
            foreach (PVMediaItemContainerM container in m_containersToLoad)
            {
                container.AllChildren.CollectionChanged -=
                    new NotifyCollectionChangedEventHandler(container_CollectionChanged);
            }

            this.m_containersToLoad.Clear();
        }

        private static void LoadContainersStatic(Object state)
        {
            ((MainWindow)state).LoadContainers();
        }

        /// <summary>
        /// Only changes to the head folder's children move the walk on. Other folders are rechecked
        /// in full by LoadNextContainer when they reach the head.
        /// </summary>
        void container_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender == m_containersToLoad[0].AllChildren)
            {
                LoadNextContainer();
            }
        }

        /// <summary>
        /// A null container means the root was chosen, so the source handler reloads the root. Any
        /// other container is loaded only if it differs from the one last loaded.
        /// </summary>
        private void BreadcrumbBar_ContainerChange(object sender, RoutedEventArgs e)
        {
            // null current container (clicked on root) means browse the server root
            if (breadcrumbBar.CurrentContainer == null)
            {
                sourceCombobox_SelectionChanged(null, null);
                return;
            }

            if (breadcrumbBar.CurrentContainer != m_currentContainer)
            {
                LoadItemsForContainer(breadcrumbBar.CurrentContainer);
            }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Backspace moves one level up in the breadcrumb bar.
            if (e.Key == Key.Back)
            {
                breadcrumbBar.PopItem();
            }
        }

        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            // The help page is looked up under the application's base directory and opened with
            // the shell.
            string helpUrl = currentDir + @"\Help\en-US\index.html";
            System.Diagnostics.Process.Start(helpUrl);
        }
        
        /// <summary>
        /// The dialog gets a copy of the current limit. Its value is applied only when ShowDialog
        /// returns true, and it is saved to settings only in OnClosing.
        /// </summary>
        private void settingsButton_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SettingsDialog();
            dlg.MaxCopySize = this.m_maxCopySize;
            dlg.Owner = this;
            var bRes = dlg.ShowDialog();
            if (bRes != null && bRes == true)
            {
                this.m_maxCopySize = dlg.MaxCopySize;
            }
        }

        private void topLogo_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.mediavendor.example");
        }

        /// <summary>
        /// A null item or an empty ThumbnailURI shows the default image instead of the item
        /// thumbnail.
        /// </summary>
        private void itemProgressThumbnail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PVMediaItemM item = (sender as Image).DataContext as PVMediaItemM;
            if (item == null || "" == item.ThumbnailURI)
            {
                this.itemProgressThumbnail.Visibility = Visibility.Hidden;
                this.defaultProgressThumbnail.Visibility = Visibility.Visible;
            }
            else
            {
                this.itemProgressThumbnail.Visibility = Visibility.Visible;
                this.defaultProgressThumbnail.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Cancels the last browse on the current source. The ID becomes -1 even without a source,
        /// so no late result can match it in OnServerEvent.
        /// </summary>
        private void CancelOutstandingServerRequests()
        {
            if (m_sourceServer != null)
            {
                // cancel previous request
                if (m_lastRequestID != -1)
                {
                    m_sourceServer.CancelMediaRequest(m_lastRequestID);
                }
            }
            m_lastRequestID = -1;
        }

        /// <summary>
        /// Always requests every child type. A null sort string is passed as an empty string.
        /// </summary>
        private int BrowseServer(PVMediaServerM server, string strParentID, int startIndex = 0, 
            int numItemsRequested = 0, int pageSize = DEFAULT_PAGE_SIZE, 
            int preFetchSize = DEFAULT_PAGE_PRE_BUFFER_SIZE, 
            uint requestedData = (uint)MEDIA_SERVER_FIELD_TYPE.ALL, 
            string strSortCriteria = null)
        { 
            return server.Browse(strParentID, startIndex, numItemsRequested, 
                pageSize, preFetchSize, 
                MEDIA_SERVER_CHILD_TYPE.ALL, 
                requestedData, strSortCriteria == null ? "" : strSortCriteria ); 
        }

        /// <summary>
        /// Gives the same layout as a running copy, but with the folder-loading message and without
        /// changing CopyInProgress.
        /// </summary>
        private void SwitchControlsToLoadingContainersInProgress()
        {
            this.breadcrumbBar.IsEnabled
                = destinationGrid.IsEnabled
                = sourceGrid.IsEnabled
                = false;
            this.copyButton.Visibility = Visibility.Hidden;
            this.cancelButton.Visibility = Visibility.Visible;
            this.infoBox.Message = Locale.UIStrings.CopyHasContainers;
            this.infoBox.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Derives the layout from the current CopyInProgress value and always hides the info box.
        /// </summary>
        private void ClearControlsFromLoadingContainersInProgress()
        {
            this.breadcrumbBar.IsEnabled
                = destinationGrid.IsEnabled
                = sourceGrid.IsEnabled
                = !CopyInProgress;
            this.copyButton.Visibility = CopyInProgress ? Visibility.Hidden : Visibility.Visible;
            this.cancelButton.Visibility = CopyInProgress ? Visibility.Visible : Visibility.Hidden;
            this.infoBox.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// One uploaded item with the source and destination it was copied between, used by
        /// IsDuplicate.
        /// </summary>
        struct UploadInfo
        {
            public PVMediaServerM m_sourceServer;
            public PVMediaServerM m_destServer;
            public PVMediaItemM m_item;
            public UploadInfo(PVMediaItemM item, PVMediaServerM sourceServer, PVMediaServerM destServer)
            {
                m_item = item;
                m_sourceServer = sourceServer;
                m_destServer = destServer;
            }
        }

        /// <summary>
        /// Page sizes for a root browse (100) and a container browse (50), and the prefetch count
        /// passed to Browse.
        /// </summary>
        private const int DEFAULT_PAGE_SIZE = 100;
        private const int CONTAINER_PAGE_SIZE = 50;
        private const int DEFAULT_PAGE_PRE_BUFFER_SIZE = 2;

        /// <summary>
        /// Bound to the combo boxes. The source list holds non-beam servers; the destination list
        /// holds only those that also handle playlists.
        /// </summary>
        private ObservableCollection<PVMediaServerM> m_filteredSourceServerList =
            new ObservableCollection<PVMediaServerM>();
        private ObservableCollection<PVMediaServerM> m_filteredDestServerList =
            new ObservableCollection<PVMediaServerM>();

        private PVControlPointM m_cpm;
        private PVMediaServerM m_sourceServer;
        private PVMediaServerM m_destServer;

        private string m_lastSelectedSourceServerId;
        private string m_lastSelectedDestServerId;

        /// <summary>
        /// One list is reused for every browse; its Server and ServerRequestID are reassigned each
        /// time.
        /// </summary>
        private PVLazyLoadedMediaItemListM m_itemList = 
            new PVLazyLoadedMediaItemListM(null, -1);
        /// <summary>
        /// Items still to upload in the current copy. It is null until the first item is queued,
        /// and its head is removed as each upload starts.
        /// </summary>
        private List<PVMediaItemM> m_uploadList;
        /// <summary>
        /// Breadth-first queue of folders; the head is the folder whose children are awaited.
        /// </summary>
        private List<PVMediaItemContainerM> m_containersToLoad;

        private int m_numItemsToUpload;
        private int m_numItemsUploaded;

        /// <summary>
        /// Re-entry guard for LoadNextContainer and the cancel request for the folder walk.
        /// </summary>
        private bool m_inLoadNextContainer;
        private bool m_cancelContainerLoad;

        /// <summary>
        /// -1 means no open browse or no current upload.
        /// </summary>
        private int m_lastRequestID = -1;
        private int m_currentUploadRequestID = -1;
        /// <summary>
        /// 10000 ms, the longest time the searching message is shown.
        /// </summary>
        private static int SERVER_SEARCH_TIMER_PERIOD_MS = 10000;
        /// <summary>
        /// Sum of FileSize over the queued items, compared with MaxCopySize in CheckCopy.
        /// </summary>
        private double m_uploadTotalSize;
        private double m_maxCopySize;
        
        private System.Windows.Forms.Timer m_searchServerTimer;

        // previously uploaded bookkeeping
        private MEDIA_ITEM_M_TYPE m_lastUploadedMediaType = MEDIA_ITEM_M_TYPE.UNKNOWN;
        /// <summary>
        /// Kept for the life of the window, across copies, so later copies skip items already sent
        /// between the same servers.
        /// </summary>
        private List<UploadInfo> m_previouslyUploadedList = new List<UploadInfo>();
        private PVMediaItemM m_currentUploadItem;
        /// <summary>
        /// The container last browsed by LoadItemsForContainer.
        /// </summary>
        private PVMediaItemM m_currentContainer;
    }
}
