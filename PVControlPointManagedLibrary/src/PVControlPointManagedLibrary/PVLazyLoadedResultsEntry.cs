/*
 * Pairs a start index with a media item list as one record, stored as given without checks.
 */
namespace PVControlPointManagedLibrary
{
	internal class PVLazyLoadedResultsEntry
	{
		public uint m_startIndex;
		public PVMediaItemListM m_itemList;

		public PVLazyLoadedResultsEntry(uint startIndex, PVMediaItemListM itemList)
		{
			m_startIndex = startIndex;
			m_itemList = itemList;
		}
	}
}
