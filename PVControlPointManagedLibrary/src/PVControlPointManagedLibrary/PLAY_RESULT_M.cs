/*
 * Outcomes of a play request as int codes, where zero means success.
 */
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public enum PLAY_RESULT_M : int
    {
        SUCCESS = 0,
        FAILED_GENERAL,
        INCOMPATIBLE_MEDIA,
        YOU_TUBE_CONVERSION_ERROR,
        BAD_ITEM_INDEX
    }
}
