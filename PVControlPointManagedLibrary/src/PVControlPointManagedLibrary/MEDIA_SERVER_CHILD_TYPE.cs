/*
 * Picks which children a browse returns, as int codes from zero.
 */
using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    public enum MEDIA_SERVER_CHILD_TYPE : int
    {
        ALL = 0,
        CONTAINER,
        NON_CONTAINER
    }
}
