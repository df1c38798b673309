using PVControlPointInterop;

namespace PVControlPointManagedLibrary
{
    /// <summary>
    /// Repeat modes as int codes counting up from zero.
    /// </summary>
    public enum REPEAT_MODE_M : int
    {
        NONE = 0,
        SINGLE,
        QUEUE
    }
}
