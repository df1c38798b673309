/*
 * Bit flags, combined with OR, choosing which fields a media server request returns; ALL sets
 * every bit except the sign bit.
 */
using System;
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    [Flags]
    public enum MEDIA_SERVER_FIELD_TYPE : int
    {
        DEFAULT = 0x00000000,
        ARTIST = 0x00000004,
        GENRE = 0x00000002,
        ALBUM = 0x00000008,
        AUTHOR = 0x00000010,
        DESCRIPTION = 0x00000020,
        KEYWORDS = 0x00000040,
        /// <summary>
        /// FOLDER shares ALBUM's bit and CREATOR shares AUTHOR's, so a mask cannot tell either pair
        /// apart.
        /// </summary>
        FOLDER = 0x00000008,
        CREATOR = 0x00000010,
        DATE = 0x00000080,
        TRACK_NUMBER = 0x00000100,
        RATING = 0x00000200,
        DURATION = 0x00000400,
        LAST_PLAYED_TIME = 0x00000800,
        PLAY_COUNT = 0x00001000,
        FILE_SIZE = 0x00002000,
        RESOLUTION = 0x00004000,
        ALBUM_ART_URI = 0x00008000,
        ALBUM_ART_BYTES = 0x00010000,
        PROTOCOL_INFO = 0x00020000,
        TITLE = 0x00000001,
        ALL = 0x7FFFFFFF, 
    };
}
