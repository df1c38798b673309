/*
 * Adapts native item and result calls to IntPtr handles: each internal wrapper passes its
 * arguments to the Module1 function of the same name and returns its value unchanged, so container
 * code can use handles instead of typed pointers. PVMediaItemContainerM gets the inherited item
 * pointer back as an IntPtr through a hiding property.
 */
using System;

namespace PVControlPointManagedLibrary
{
    /// <summary>
    /// The native item calls that the container code makes through IntPtr handles.
    /// </summary>
    public unsafe partial class PVMediaItemM
    {
        /// <summary>
        /// Casts the handle to a typed PVMediaItem pointer and hands it to the pointer overload of
        /// CreateItem.
        /// </summary>
        public static PVMediaItemM CreateItem(IntPtr pItem) { return CreateItem((PVMediaItem*)pItem); }
        internal static IntPtr PVMediaItem_getURI(IntPtr pItem) { return Module1.PVMediaItem_getURI(pItem); }
        internal static int PVMediaItem_getType(IntPtr pItem) { return Module1.PVMediaItem_getType(pItem); }
        internal static IntPtr PVMediaItem_getName(IntPtr pItem) { return Module1.PVMediaItem_getName(pItem); }
        /// <summary>
        /// The sbyte load flag is passed through as is, like the flag of the other child calls
        /// here.
        /// </summary>
        internal static int PVMediaItem_getNumChildren(IntPtr pItem, sbyte load) { return Module1.PVMediaItem_getNumChildren(pItem, load); }
        internal static int PVMediaItem_getNumContainerChildren(IntPtr pItem, sbyte load) { return Module1.PVMediaItem_getNumContainerChildren(pItem, load); }
        internal static int PVMediaItem_getNumNonContainerChildren(IntPtr pItem, sbyte load) { return Module1.PVMediaItem_getNumNonContainerChildren(pItem, load); }
        internal static IntPtr PVMediaItem_getChild(IntPtr pItem, int index, sbyte load) { return Module1.PVMediaItem_getChild(pItem, index, load); }
        internal static IntPtr PVMediaItem_getContainerChild(IntPtr pItem, int index, sbyte load) { return Module1.PVMediaItem_getContainerChild(pItem, index, load); }
        internal static IntPtr PVMediaItemContainer_getNonContainerChild(IntPtr pItem, int index, sbyte load) { return Module1.PVMediaItemContainer_getNonContainerChild(pItem, index, load); }
        internal static bool PVMediaItemContainer_setSortCriteria(IntPtr pItem, IntPtr pSortCriteria) { return Module1.PVMediaItemContainer_setSortCriteria(pItem, pSortCriteria); }
        internal static void PVMediaItem_Dispose(IntPtr pItem) { Module1.PVMediaItem_Dispose(pItem); }
    }

    public partial class PVMediaItemContainerM
    {
        /// <summary>
        /// The container code reads the native item as an IntPtr handle.
        /// </summary>
        private unsafe new IntPtr m_pItem
        {
            // The new modifier hides the base m_pItem within this class, so m_pItem gives the
            // handle form here, while base.m_pItem still reaches the pointer.
            get { return (IntPtr)base.m_pItem; }
        }
    }

    public partial class PVContainerServerResultM
    {
        internal static void PVContainerServerResult_dup(IntPtr pResult) { Module1.PVContainerServerResult_dup(pResult); }
        internal static void PVContainerServerResult_Dispose(IntPtr pResult) { Module1.PVContainerServerResult_Dispose(pResult); }
    }
}
