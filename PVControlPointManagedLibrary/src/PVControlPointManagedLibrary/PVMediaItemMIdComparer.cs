using System;
using System.Collections.Generic;

namespace PVControlPointManagedLibrary
{
    /// <summary>
    /// Orders weak references by the ID of their targets; a dead target sorts before a live one,
    /// and two dead targets compare as equal.
    /// </summary>
    public class PVMediaItemMIdComparer : IComparer<WeakReference>
    {
        public virtual int Compare(WeakReference itemA, WeakReference itemB)
        {
            PVMediaItemM a = (PVMediaItemM)itemA.Target;
            PVMediaItemM b = (PVMediaItemM)itemB.Target;

            if (a != null)
            {
                if (b != null)
                {
                    return a.ID.CompareTo(b.ID);
                }

                return 1;
            }

            return b == null ? 0 : -1;
        }
    }
}
