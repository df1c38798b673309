/*
 * Keeps the user's last chosen source and destination servers, the copy size limit and the window
 * position and size as user-scoped settings, read and written through ApplicationSettingsBase's
 * indexer. One synchronized instance, created when the class is first used, is shared through
 * Default. Each property reads and writes the entry under its own name, so the string in the
 * indexer must match the property name.
 */
using System.Configuration;

namespace MiriNex.Properties
{
    /// <summary>
    /// The user's settings, kept between runs. MaxCopySize is in megabytes, the window values in
    /// device independent pixels.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // A server ID saved as null is read back as an empty string, which means no server as well.
        [UserScopedSetting]
        public string LastSelectedSourceServerId
        {
            get
            {
                string id = (string)this["LastSelectedSourceServerId"];
                return (id == "") ? null : id;
            }
            set { this["LastSelectedSourceServerId"] = value; }
        }

        [UserScopedSetting]
        public string LastSelectedDestinationServerId
        {
            get
            {
                string id = (string)this["LastSelectedDestinationServerId"];
                return (id == "") ? null : id;
            }
            set { this["LastSelectedDestinationServerId"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("500")]
        public double MaxCopySize
        {
            // The default "500" is converted to the property's double type, so with nothing saved
            // the cast unboxes 500.0.
            get { return (double)this["MaxCopySize"]; }
            set { this["MaxCopySize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double WindowLeft
        {
            // With nothing saved, the window starts at 100,100 and is 800 by 600.
            get { return (double)this["WindowLeft"]; }
            set { this["WindowLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double WindowTop
        {
            get { return (double)this["WindowTop"]; }
            set { this["WindowTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("800")]
        public double WindowWidth
        {
            get { return (double)this["WindowWidth"]; }
            set { this["WindowWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("600")]
        public double WindowHeight
        {
            get { return (double)this["WindowHeight"]; }
            set { this["WindowHeight"] = value; }
        }
    }
}
