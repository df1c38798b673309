/*
 * Keeps the program's messages as compile-time constants in one static class; the last three carry
 * numbered places, and the others are shown as they stand.
 */
namespace MiriNex.Locale
{
    /// <summary>
    /// The texts the program shows. The numbered places are filled with string.Format.
    /// </summary>
    public static class UIStrings
    {
        /// <summary>
        /// Also used as the SettingsDialog window title, so changing it renames that dialog too.
        /// </summary>
        public const string ProgramTitle = "MiriNex";
        /// <summary>
        /// Being const, each value is built into the code that reads it; another assembly sees a
        /// changed text only after it is rebuilt.
        /// </summary>
        public const string SearchingForServers = "Searching for media servers...";
        public const string CopyInProgress = "Copying. Click Cancel to stop.";
        public const string CopyHasContainers = "Collecting the items in the selected folders...";
        public const string ItemUploadFailed = "An item could not be copied. The copy has stopped.";
        public const string NoPlayableURL = "This item has no web address that can be played.";
        public const string SourceAndDestSame = "The source and the destination are the same server. Choose another destination.";
        public const string CannotCopyTopContainer = "The top folders of a server cannot be copied. Open a folder and select items in it.";
        public const string NoItemsToCopy = "There are no items to copy. They are online items or have been copied already.";
        // {0}: total size in MB
        public const string MaxCopySizeReached = "The selected items come to {0} MB, more than the maximum copy size. Copy them anyway?";
        // {0}: number of items copied
        public const string CopySuccessful = "{0} item(s) copied.";
        // {0}: items copied, {1}: items selected
        public const string PartialCopy = "{0} of {1} item(s) copied.";
    }
}
