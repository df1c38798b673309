/*
 * Names the kinds of media server event as int codes counting up from zero, so
 * ITEM_UPLOAD_PROGRESS is 7 and UNKNOWN is 11.
 */
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public enum MEDIA_SERVER_M_EVENT : int
    {
        MEDIA_RESULT_AVAILABLE = 0,
        MEDIA_RESULT_ALL_AVAILABLE,
        MEDIA_REQUEST_FAILED,
        MEDIA_PLAYLISTS_AVAILABLE,
        METADATA_RESULT_AVAILABLE,
        METADATA_REQUEST_FAILED,
        CONTAINER_RESULT_AVAILABLE,
        ITEM_UPLOAD_PROGRESS,
        ITEM_UPLOAD_COMPLETE,
        ITEM_UPLOAD_FAILED,
        REQUEST_PROGRESS,
        UNKNOWN
    }
}
