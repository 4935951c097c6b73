/*
 * Checks whether a newer build of the application is published and, if so, opens its installer.
 * CheckSoftwareUpdateAvailability calls GetLatestVersionOfOnScreenControlSW, which first uses
 * FindSetupExeURL to test the connection through wininet and read a small text file naming the
 * setup file. It then calls ParseAndCompareFTPVersionInformation to take a version out of that
 * name and compare it with CURRENT_SOFTWARE_VERSION. When the published version is higher, the
 * base address plus that file name is stored and handed back, and the caller can pass it to
 * DownloadLatestSoftwareVersion. Results also stay in shared fields: the static
 * LATEST_SOFTWARE_VERSION and strFileVersion, and strErrorMsg for the last failure.
 */
#region INCLUDES
using System;
using npsLogger;
using System.Net;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using Dual_Controller_2._0.UIConstants;
#endregion  //End of Include Headers

namespace Dual_Controller.SettingsWindow
{
    class SoftwareDownload
	{
        #region CONSTANT_VARIABLES

        /// <summary>
        /// Bit flags, so several of these can be combined in the value InternetGetConnectedState
        /// writes through its first argument.
        /// </summary>
        [Flags]
        private enum ConnectionStates_Error : int
        {
            eINTERNET_CONNECTION_MODEM = 0x1,
            eINTERNET_CONNECTION_LAN = 0x2,
            eINTERNET_CONNECTION_PROXY = 0x4,
            eINTERNET_RAS_INSTALLED = 0x10,
            eINTERNET_CONNECTION_OFFLINE = 0x20,
            eINTERNET_CONNECTION_CONFIGURED = 0x40
        }

        /// <summary>
        /// Compared as a System.Version, so it must parse as two to four dot-separated numbers;
        /// "2.68" reads as major 2, minor 68.
        /// </summary>
        public static String CURRENT_SOFTWARE_VERSION = "2.68";
        /// <summary>
        /// Stays 0.0 until a comparison succeeds. After that it holds the higher of the published
        /// and installed versions.
        /// </summary>
        public static String LATEST_SOFTWARE_VERSION  = "0.0";
        public static String strFileVersion           = "";
        /// <summary>
        /// Set only when a higher version is found, so after a check with no update it still holds
        /// this instance's earlier value.
        /// </summary>
        private String strDownloadEXEURL = "";
        public String strErrorMsg    = "";
        #endregion //End of CONSTANT_VARIABLE

        #region PUBLIC_METHODS

        /// <summary>
        /// Native Win32 call that reports, through its boolean result, whether the machine has a
        /// network connection at all. It does not show whether the update server is reachable.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState", SetLastError = true)]
        private extern static bool InternetGetConnectedState(ref int lpdwFlags, int dwReserved);


        /// <summary>
        /// CheckSoftwareUpdateAvailability
        /// </summary>
        public void CheckSoftwareUpdateAvailability(ref UIStatusManager.TE_SOFTWARE_UPDATE_ERROR eSoftwareUpdateStatus, ref string strSoftwareDownloadEXEURL)
        {
            // Base folder address. FindSetupExeURL appends the text file name to its own copy, and
            // the setup file name it returns is appended to this same base to form the download
            // address.
            string strEXEURL = "https://updates.example/ExternalService/DualController/Win/2.0/";
            Logger.Tracer_Log("CheckSoftwareUpdateAvailability: checking for Latest version");
            eSoftwareUpdateStatus = GetLatestVersionOfOnScreenControlSW(strEXEURL);
            Logger.Tracer_Log("CheckSoftwareUpdateAvailability: check for Latest version done");
            // Copied out whatever the status, so after eNoHigherVersion or eNoInternetConnection
            // the caller receives the empty or earlier value of strDownloadEXEURL.
            strSoftwareDownloadEXEURL = strDownloadEXEURL;

            return;
        }


        /// <summary>
        /// GetLatestVersionOfOnScreenControlSW
        /// </summary>
        public UIStatusManager.TE_SOFTWARE_UPDATE_ERROR GetLatestVersionOfOnScreenControlSW(string strURL)
        {
            Logger.Tracer_Log("GetLatestVersionOfOnScreenControlSW: entering...");
            string strEXEURLContent = "";
            // Any false from FindSetupExeURL, whether from an offline state, a web error or a bad
            // address, is reported as eNoInternetConnection.
            if (false == FindSetupExeURL(strURL, ref strEXEURLContent))
            {
                Logger.Tracer_Log("GetLatestVersionOfOnScreenControlSW: Message : No Internet Connection");
                return UIStatusManager.TE_SOFTWARE_UPDATE_ERROR.eNoInternetConnection;
            }

            Logger.Tracer_Log("GetLatestVersionOfOnScreenControlSW : ParseAndCompareFTPVersionInformation call");
            // A published version that is lower, equal or unparseable all come back as
            // eNoHigherVersion.
            if (false == ParseAndCompareFTPVersionInformation(strEXEURLContent))
            {
                Logger.Tracer_Log("GetLatestVersionOfOnScreenControlSW : ParseAndCompareFTPVersionInformation -> returning eNoHigherVersion");
                return UIStatusManager.TE_SOFTWARE_UPDATE_ERROR.eNoHigherVersion;
            }

            // Update the download EXE URL to check Latest version
            strDownloadEXEURL = strURL + strEXEURLContent;

            Logger.Tracer_Log("GetLatestVersionOfOnScreenControlSW : ParseAndCompareFTPVersionInformation-> returning eHigherVersionAvailbale");
            return UIStatusManager.TE_SOFTWARE_UPDATE_ERROR.eHigherVersionAvailbale;
        }

        /// <summary>
        /// Sets ServicePointManager.SecurityProtocol, which is process-wide, so it affects every
        /// later connection in the application. The final return is 13 when TLS 1.3 and 1.2 are
        /// both set, 12 when only 1.2 could be set, and -12 when neither was accepted. The value
        /// -13 is always overwritten in the fallback.
        /// </summary>
        public int HandleTLSSecurityProtocol()
        {
            int iRetVal = 0;
            Logger.Tracer_Log("HandleTLSSecurityProtocol: entering to setup TLS settings");
            try
            {
                Logger.Tracer_Log("HandleTLSSecurityProtocol: trying to set TLS 1.3 & TLS 1.2 support");
                // If the runtime does not support a requested protocol, this assignment throws
                // NotSupportedException, which triggers the fallback to TLS 1.2 alone.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12;
                Logger.Tracer_Log("HandleTLSSecurityProtocol: TLS setting is done for TLS 1.3 & TLS 1.2 support");
                iRetVal = 13;
            }
            catch (NotSupportedException ex)
            {
                iRetVal = -13;
                Logger.Tracer_Log("HandleTLSSecurityProtocol: exception on setting TLS 1.3 support-> msg:" + ex.Message);
                try
                {
                    Logger.Tracer_Log("HandleTLSSecurityProtocol: Trying to set TLS 1.2 support only");
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    Logger.Tracer_Log("HandleTLSSecurityProtocol: TLS 1.2 support is set");
                    iRetVal = 12;
                }
                catch (NotSupportedException ex2)
                {
                    iRetVal = -12;
                    Logger.Tracer_Log("HandleTLSSecurityProtocol: exception on setting TLS 1.2 support msg:" + ex2.Message);
                }
            }
            Logger.Tracer_Log("HandleTLSSecurityProtocol: exiting with Value:" + iRetVal.ToString());
            return iRetVal;
        }

        /// <summary>
        /// FindSetupExeURL
        /// </summary>
        public bool FindSetupExeURL(string strURL, ref string strEXEURLContent)
        {
            Logger.Tracer_Log("FindSetupExeURL: entering... ");
            strEXEURLContent = "";
            // The string parameter is a local copy, so appending the file name leaves the caller's
            // base address unchanged.
            strURL += "DualControlLatestVersion.txt";
            int nConnectionFlags = 0;

            try
            {
                // A false result ends the check before any web request is made.
                if (InternetGetConnectedState(ref nConnectionFlags, 0) == false)
                {
                    Logger.Tracer_Log("FindSetupExeURL: InternetGetConnectedState...is returning false ");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // If the native call itself throws, the error is only logged and the download is
                // still attempted.
                string msg = ex.Message;
                Logger.Tracer_Log("FindSetupExeURL: error on InternetGetConnectedState..Message:" + msg);
            }
            Logger.Tracer_Log("FindSetupExeURL: check for InternetGetConnectedState is done");

                try
                {
                Logger.Tracer_Log("FindSetupExeURL: trying to create webclient");
                using (WebClient obWebClient = new WebClient())
                {
                Logger.Tracer_Log("FindSetupExeURL: trying to set TLs security protocol");
                // The protocol must be set before OpenRead opens the connection, because the
                // setting applies to connections created afterwards.
                int iRetVal = HandleTLSSecurityProtocol();
                Logger.Tracer_Log("FindSetupExeURL: HandleTLSSecurityProtocol is setting TLS protocol RetVal:" + iRetVal.ToString());
                    using (Stream stream = obWebClient.OpenRead(strURL))
                    {
                    Logger.Tracer_Log("FindSetupExeURL: stream object is created");
                        using (StreamReader reader = new StreamReader(stream))
                        {
                        Logger.Tracer_Log("FindSetupExeURL: stream reader is created");
                        strEXEURLContent = reader.ReadToEnd();
                        Logger.Tracer_Log("FindSetupExeURL: Version value:" + strEXEURLContent);
                        // Trimming both ends removes whitespace such as a trailing line break. For
                        // example, "Setup_2.70.exe" followed by a newline becomes
                        // "Setup_2.70.exe", which keeps the break out of the version token and the
                        // download address.
                        strEXEURLContent = strEXEURLContent.TrimEnd();
                        strEXEURLContent = strEXEURLContent.TrimStart();
                        Logger.Tracer_Log("FindSetupExeURL: Version value after trim:" + strEXEURLContent);
                        }
                    }
                }
            }
            catch (WebException ex)
                {
                // WebException is caught before the general handler. Both record the full
                // exception text in strErrorMsg and return false.
                strErrorMsg = string.Format("FindSetupExeURL:Address is Invalid:[{0}]", ex.ToString());
                Logger.Tracer_Log("WebException FindSetupExeURL or exception" + ex.Message);
                return false;
                }
            catch (Exception ex)
                {
                strErrorMsg = string.Format("FindSetupExeURL:Address is Invalid:[{0}]", ex.ToString());
                Logger.Tracer_Log("General WebException FindSetupExeURL or exception" + ex.Message);
                return false;
                }
            Logger.Tracer_Log("FindSetupExeURL: exiting...");
            return true;
        }

        /// <summary>
        /// ParseAndCompareFTPVersionInformation
        /// </summary>
        public bool ParseAndCompareFTPVersionInformation(string strEXEURLContent)
        {
            Logger.Tracer_Log("ParseAndCompareFTPVersionInformation: Entring with value:"+ strEXEURLContent);
            string strFullPath     = "";
            string strFileName     = "";
            bool bIsUpdateRequired = false;
            int siRetValue         = 0;
            int nCnt               = 0;

            // Null or empty content leaves nothing to compare, so no update is reported.
            if ((strEXEURLContent == null) || (strEXEURLContent.Length <= 0))
                return false;

            strFullPath  = strEXEURLContent; 
            // The version comes from the second '_'-separated part of the file name. For example,
            // "DualController_2.70_Setup.exe" becomes "DualController_2.70_Setup" and splits into
            // three parts, giving "2.70".
            strFileName  = Path.GetFileNameWithoutExtension(strFullPath);
            string[] strArray = strFileName.Split(new[] { '_' });
            foreach (var item in strArray)
            {
                nCnt++;
                if (nCnt == 2)
                {
                    strFileVersion = item;
                    break;
                }
            }

            if ((strFileVersion == null) || (strFileVersion.Length <= 0))
            {
                // With no version found, strFileVersion is set to 0.0.0 and
                // LATEST_SOFTWARE_VERSION is left unchanged.
                strFileVersion = "0.0.0";
                return false;
            }
            
            try
            {
                Version vCurSWVersion = new Version(CURRENT_SOFTWARE_VERSION);
                // Version needs two to four numeric parts. A token like "2.70a" throws
                // FormatException and a single number like "2" throws ArgumentException; either is
                // logged and the method returns false.
                Version vNewSWVersion = new Version(strFileVersion);
                Logger.Tracer_Log("ParseAndCompareFTPVersionInformation: strFileVersion:" + strFileVersion);
                Logger.Tracer_Log("ParseAndCompareFTPVersionInformation: CURRENT_SOFTWARE_VERSION:" + CURRENT_SOFTWARE_VERSION);
                // Versions are compared part by part. "2.7" has minor 7, so it is older than
                // "2.68", while "2.70" has minor 70 and is newer, which makes the result negative.
                siRetValue = vCurSWVersion.CompareTo(vNewSWVersion);
                if (siRetValue > 0)
                {
                        Logger.Tracer_Log("vCurSWVersion is the latest version:" + siRetValue.ToString());
                    bIsUpdateRequired = false;
                    // When the installed build is newer, the installed version is recorded as the
                    // latest.
                    strFileVersion = CURRENT_SOFTWARE_VERSION;
                }
                else if (siRetValue < 0)
                {
                    Logger.Tracer_Log("vNewSWVersion is the latest version:" + siRetValue.ToString());
                    bIsUpdateRequired = true;
                }
                else
                {
                    Logger.Tracer_Log("Both versions are Equal");
                    bIsUpdateRequired = false;
                }

                //Update LATEST_SOFTWARE_VERSION
                LATEST_SOFTWARE_VERSION = strFileVersion;
            }
            catch (FormatException ex)
            {
                strErrorMsg = string.Format("Format Exception:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            catch (ArgumentException ex)
            {
                strErrorMsg = string.Format("Argument Exception:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            catch (Exception ex)
            {
                strErrorMsg = string.Format("Exception:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }

            Logger.Tracer_Log("ParseAndCompareFTPVersionInformation: Finished");
            return bIsUpdateRequired;
        }

        /// <summary>
        /// Hands the address straight to Process.Start. Any failure is logged into strErrorMsg and
        /// never thrown to the caller.
        /// </summary>
        public void DownloadLatestSoftwareVersion(string i_strDownloadEXEURL)
        {
            try
            {
                Process.Start(i_strDownloadEXEURL);
            }
            catch (Win32Exception ex)
            {
                strErrorMsg = string.Format("DownloadLatestSoftwareVersion-> Error occurred when opening the associated file.:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            catch (ObjectDisposedException ex)
            {
                strErrorMsg = string.Format("DownloadLatestSoftwareVersion-> Process object has already been disposed:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            catch (FileNotFoundException ex)
            {
                strErrorMsg = string.Format("DownloadLatestSoftwareVersion-> File Not Found:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            catch (Exception ex)
            {
                strErrorMsg = string.Format("DownloadLatestSoftwareVersion-> Exception File Not Found:[{0}]", ex.ToString());
                Logger.Tracer_Log(strErrorMsg);
            }
            Logger.Tracer_Log("DownloadLatestSoftwareVersion-> Exiting from download..");

            return;
        }
        #endregion //End of PUBLIC_METHODS


    }//End of Class
}//End of Namepsace
