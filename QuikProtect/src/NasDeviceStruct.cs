using System;

namespace QuikProtect
{
    /// <summary>
    /// One NAS device found by NetDiscovery or LifelineDiscovery. Copies share the NasShares
    /// array, so shares filled in later show through every copy.
    /// </summary>
    public struct NasDeviceStruct
    {
        public char[] DeviceName;       // NUL padded from NetDiscovery
        public uint DeviceIPAddress;    // as IPAddress.Address gives it
        public string ModelType;
        public NAS_Shares[] NasShares;  // 16 slots; a null ShareName ends the used ones
        public uint NicNumber;          // local address (as IPAddress.Address) the device answered on
    }

    /// <summary>
    /// A share of a NAS device. Users.NumUsers 0 is an open share, any other count a secured one.
    /// </summary>
    public struct NAS_Shares
    {
        public char[] ShareName;
        public ShareUsers Users;

        public struct ShareUsers
        {
            public uint NumUsers;
        }

        /// <summary>
        /// Reads a "name:users" entry, split at its last ':'; false when it holds no name.
        /// </summary>
        internal static bool TryParse(string entry, out NAS_Shares share)
        {
            share = new NAS_Shares();
            int colon = entry.LastIndexOf(':');
            if (colon <= 0)
                return false;
            share.ShareName = entry.Substring(0, colon).ToCharArray();
            share.Users.NumUsers = Convert.ToUInt32(entry.Substring(colon + 1));
            return true;
        }
    }

    /// <summary>
    /// A NAS device of a discovery class; BackUpLocationTree keeps an unused field of this type.
    /// </summary>
    public class NasDeviceClass
    {
    }
}
