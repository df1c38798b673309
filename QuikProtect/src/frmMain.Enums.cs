/*
 * Declares the main form's private enums for app status, scheduled days and the view being shown.
 */
using System;
using System.Windows.Forms;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace QuikProtect
{
    public partial class frmMain : Form
    {
        private enum AppStatus
        {
            ENABLED,
            DISABLED,
            PAUSED,
            COPYING
        }

        /// <summary>
        /// Each day is its own bit, so days can be combined, for example Mon | Wed = 2 + 8 = 10.
        /// </summary>
        [Flags]
        private enum DaysOfWeek
        {
            Sun = 1,
            Mon = 2,
            Tue = 4,
            Wed = 8,
            Thu = 16,
            Fri = 32,
            Sat = 64
        }

        /// <summary>
        /// BLANK comes after the named views, so it has the highest value.
        /// </summary>
        private enum MyViews
        {
            HOME,
            WHAT,
            WHERE,
            WHEN,
            OPTIONS,
            SUMMARY,
            BLANK
        }
    }
}
