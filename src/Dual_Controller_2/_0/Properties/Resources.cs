/*
 * Gives typed static access to localized strings. A ResourceManager, created on first use, reads
 * the resource set "Dual_Controller_2._0.Properties.Resources" embedded in this assembly. Each
 * property asks it for the string whose key matches the property's name, in Culture. Properties
 * are evaluated on every read, so setting Culture changes all later lookups, and nothing is cached
 * except the manager itself.
 */
using System.Globalization;
using System.Resources;

namespace Dual_Controller_2._0.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx, looked up in the current UI culture.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, and is reused after that.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // If no resource set by this name is embedded, later GetString calls throw
                    // MissingManifestResourceException rather than returning null.
                    resourceMan = new ResourceManager("Dual_Controller_2._0.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Left null, lookups use the thread's current UI culture. A key missing in that culture
        /// falls back to the neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property returns null for a key missing from every culture, and the callers receive
        /// that null as it is.
        /// </summary>
        public static string AppHeadingPCMobileMode => ResourceManager.GetString("AppHeadingPCMobileMode", Culture);

        public static string AppHeadingPCPCMode => ResourceManager.GetString("AppHeadingPCPCMode", Culture);

        public static string ConnectionPageFTComplete => ResourceManager.GetString("ConnectionPageFTComplete", Culture);

        public static string ConnectionPageMainPCFTDownloadLocation => ResourceManager.GetString("ConnectionPageMainPCFTDownloadLocation", Culture);

        public static string ConnectionPagePCMobileFTDownloadLocation => ResourceManager.GetString("ConnectionPagePCMobileFTDownloadLocation", Culture);

        public static string ConnectionPageSubPCFTDownloadLocation => ResourceManager.GetString("ConnectionPageSubPCFTDownloadLocation", Culture);

        public static string Discovered => ResourceManager.GetString("Discovered", Culture);

        public static string History => ResourceManager.GetString("History", Culture);

        public static string MainPC => ResourceManager.GetString("MainPC", Culture);

        public static string MainPCConnectionPageHeading3 => ResourceManager.GetString("MainPCConnectionPageHeading3", Culture);

        public static string MainPCConnectionPageHeading4 => ResourceManager.GetString("MainPCConnectionPageHeading4", Culture);

        public static string MainPCConnectionPageHeading5 => ResourceManager.GetString("MainPCConnectionPageHeading5", Culture);

        public static string MainPCConnectionPageHeading6 => ResourceManager.GetString("MainPCConnectionPageHeading6", Culture);

        public static string MainPCConnectionPageHeading8 => ResourceManager.GetString("MainPCConnectionPageHeading8", Culture);

        public static string NoDevice => ResourceManager.GetString("NoDevice", Culture);

        public static string NotificationFTCompleted => ResourceManager.GetString("NotificationFTCompleted", Culture);

        public static string NotificationFTFailed => ResourceManager.GetString("NotificationFTFailed", Culture);

        public static string NotificationFTInProgress => ResourceManager.GetString("NotificationFTInProgress", Culture);

        public static string NotificationFTStarted => ResourceManager.GetString("NotificationFTStarted", Culture);

        public static string NotificationFTTryAgain => ResourceManager.GetString("NotificationFTTryAgain", Culture);

        public static string SettingsConnected => ResourceManager.GetString("SettingsConnected", Culture);

        public static string SettingsDisconnected => ResourceManager.GetString("SettingsDisconnected", Culture);

        public static string SubPC => ResourceManager.GetString("SubPC", Culture);

        public static string SubPCConnectionPageHeading => ResourceManager.GetString("SubPCConnectionPageHeading", Culture);

        public static string LicenseNoteHeader => ResourceManager.GetString("LicenseNoteHeader", Culture);

        public static string LicenseNote => ResourceManager.GetString("LicenseNote", Culture);

        public static string LicenseCheckboxCaption => ResourceManager.GetString("LicenseCheckboxCaption", Culture);

        public static string LicenseScrollNote => ResourceManager.GetString("LicenseScrollNote", Culture);

        /// <summary>
        /// PopUpWindow uses these two to relabel its OK and Cancel buttons for the confirmation
        /// options.
        /// </summary>
        public static string PopUpYes => ResourceManager.GetString("PopUpYes", Culture);

        public static string PopUpNo => ResourceManager.GetString("PopUpNo", Culture);

        public static string SoftwareUpdateAvailable => ResourceManager.GetString("SoftwareUpdateAvailable", Culture);
    }
}
