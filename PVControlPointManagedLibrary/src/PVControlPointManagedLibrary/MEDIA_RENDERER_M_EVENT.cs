/*
 * Names the kinds of media renderer event as int codes counting up from zero, so UNKNOWN is 11.
 */
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public enum MEDIA_RENDERER_M_EVENT : int
    {
        PLAYING = 0,
        PAUSED,
        STOPPED,
        QUEUE_CHANGED,
        QUEUE_UPDATES_COMPLETE,
        QUEUE_PLAYING,
        QUEUE_STOPPED,
        QUEUE_LOAD_STARTING,
        QUEUE_LOAD_COMPLETE,
        PLAYBACK_PROGRESS_UPDATE,
        QUEUE_PROGRESS_UPDATE,
        UNKNOWN
    }
}
