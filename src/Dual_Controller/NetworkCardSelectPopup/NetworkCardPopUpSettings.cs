/*
 * Saves and loads the chosen network adapter's settings in a plain text file under the public
 * Documents folder, one "NAME;VALUE" line per setting, in UTF-16. Every getter and setter reads
 * the whole file again through ReadCardSettingsFromConfigFile, which parses it with
 * UnFormatCardSettingsParameterData. Each setter then replaces or appends its single entry and
 * writes the full list back through SaveCardSettingsParameterData and
 * FormatCardSettingsParameterData. Settings other than the one being set are written back as they
 * were read and in the same order. The file is the only state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DualDual_Controller.Common;
using System.Text.RegularExpressions;
using DualController.FileIOHadlerImpl;
using Dual_Controller.Win32APIPorting;

namespace Dual_Controller.NetworkCardSelectPopup
{
    class NetworkCardPopUpSettings
    {
        // Variable Declaration
        #region  Variable Declaration

        public string STR_NETWORKSETTINGFILENAME = @"\DualController\NetworkCardSettingFile.txt";

        /// <summary>
        /// Setting names written as the first field of each line. Lookups compare them with ==,
        /// which is exact and case-sensitive.
        /// </summary>
        public string STR_NETWORKCARDMACADDRESS = "MACADDRESS";
        public string STR_NETWORKCARDIPADDRESS = "IPADDRESS";
        public string STR_NETWORKCARDGUID = "GUID";
        public string STR_NETWORKCARDADAPTERTYPE = "ADAPTERTYPE";

        #endregion

        // Structure Declaration
        #region  Structure Declaration


        public struct T_S_NETWORKCARD_SETTINGS_INFORMATION
        {
            /// <summary>
            /// Name and value of one line, taken from the first and second ';'-separated fields.
            /// </summary>
            public string strSettingName;
            public string strSettingValue;

            /// <summary>
            /// Sets both fields to empty strings, so a line without ';' still gets a non-null
            /// value. It always returns true.
            /// </summary>
            public bool InitializeSettingsData()
            {
                strSettingName = "";
                strSettingValue = "";
                return true;
            }
        };

        #endregion

        // Public Functions
        #region  Public Functions

        public void GetPreviousSavedNWAdapterInfo(ref DualControllerCommon.DCNetworkAdapterInformation io_stAdapterInfo)
        {

            // Each of the four calls reads the file again. A setting that is missing comes back as
            // an empty string. The adapter type is stored in strUserFriendlyName.
            GetMACAddressValue(ref io_stAdapterInfo.strMacAddress);
            GetIPAddressValue(ref io_stAdapterInfo.strNetworkIPAddress);
            GetCardGUIDValue(ref io_stAdapterInfo.strNetworkGUID);
            GetAdapterType(ref io_stAdapterInfo.strUserFriendlyName);
        }

        /// <summary>
        /// Clears the output first, so a failed lookup leaves "" instead of the caller's old value.
        /// The failure is only logged, not returned.
        /// </summary>
        public void GetMACAddressValue(ref string strNetworkcardMACValue)
        {
            strNetworkcardMACValue = "";

            if (false == GetNetworkCardParameterValue(STR_NETWORKCARDMACADDRESS, ref strNetworkcardMACValue))
            {
                npsLogger.Logger.Tracer_Log("Could not get the Mac Address Value");
            }
        }

        /// <summary>
        /// Works like GetMACAddressValue, but for the IPADDRESS entry.
        /// </summary>
        public void GetIPAddressValue(ref string strNetworkcardIPAddressValue)
        {
            strNetworkcardIPAddressValue = "";

            if (false == GetNetworkCardParameterValue(STR_NETWORKCARDIPADDRESS, ref strNetworkcardIPAddressValue))
            {
                npsLogger.Logger.Tracer_Log("Could not get the Mac Address Value");
            }
        }

        /// <summary>
        /// Works like GetMACAddressValue, but for the GUID entry.
        /// </summary>
        public void GetCardGUIDValue(ref string strNetworkcardGUIDValue)
        {
            strNetworkcardGUIDValue = "";

            if (false == GetNetworkCardParameterValue(STR_NETWORKCARDGUID, ref strNetworkcardGUIDValue))
            {
                npsLogger.Logger.Tracer_Log("Could not get the Mac Address Value");
            }
        }

        /// <summary>
        /// Works like GetMACAddressValue, but for the ADAPTERTYPE entry.
        /// </summary>
        public void GetAdapterType(ref string strAdapterType)
        {
            strAdapterType = "";

            if (false == GetNetworkCardParameterValue(STR_NETWORKCARDADAPTERTYPE, ref strAdapterType))
            {
                npsLogger.Logger.Tracer_Log("Could not get the Mac Address Value");
            }
        }

        /// <summary>
        /// Returns false when the folder lookup or the settings read fails. A name absent from the
        /// file still returns true, with an empty value.
        /// </summary>
        public bool GetNetworkCardParameterValue(string strCardParamName, ref string strCardMACAddressParamValue)
        {
            strCardMACAddressParamValue = "";

            FileIOHandler objFileIOSetting = new FileIOHandler();

            String strDocumentFolderPath = "";
            if (false == objFileIOSetting.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath))
            {
                return false;
            }

            // With a Documents folder D, this gives D\DualController\NetworkCardSettingFile.txt.
            string strFilePath = strDocumentFolderPath + STR_NETWORKSETTINGFILENAME;

            List<T_S_NETWORKCARD_SETTINGS_INFORMATION> objList = new List<T_S_NETWORKCARD_SETTINGS_INFORMATION>();
            if (false == ReadCardSettingsFromConfigFile(strFilePath, ref objList))
            {
                return false;
            }

            // Stops at the first line whose name matches, so among duplicate names only the
            // earliest counts.
            foreach (T_S_NETWORKCARD_SETTINGS_INFORMATION networkCardDetailsSettings in objList)
            {
                if (networkCardDetailsSettings.strSettingName == strCardParamName)
                {
                    strCardMACAddressParamValue = networkCardDetailsSettings.strSettingValue;
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads all lines, replaces the first MACADDRESS line or appends a new one, then writes
        /// the whole list back. A value containing ';' is cut at that ';' when read back, and a
        /// value containing CRLF turns into extra lines.
        /// </summary>
        public bool SetNetworkCardMACAddressValue(string strCardMACAddress)
        {
            string strFilePath = "";
            bool bUpdated = false;

            FileIOHandler objFileIOSetting = new FileIOHandler();
            String strDocumentFolderPath = "";
            if (false == objFileIOSetting.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }

            strFilePath = strDocumentFolderPath + STR_NETWORKSETTINGFILENAME;

            List<T_S_NETWORKCARD_SETTINGS_INFORMATION> objList = new List<T_S_NETWORKCARD_SETTINGS_INFORMATION>();
            if (false == ReadCardSettingsFromConfigFile(strFilePath, ref objList))
            {
                return false;
            }

            T_S_NETWORKCARD_SETTINGS_INFORMATION networkCardDetailsSettings;
            networkCardDetailsSettings.strSettingName = STR_NETWORKCARDMACADDRESS;
            networkCardDetailsSettings.strSettingValue = strCardMACAddress;


            // Only the first matching line is replaced; any later duplicates stay in the file
            // unchanged.
            for (int nCount = 0; nCount < objList.Count; nCount++)
            {
                if (objList[nCount].strSettingName == STR_NETWORKCARDMACADDRESS)
                {
                    objList[nCount] = networkCardDetailsSettings;
                    bUpdated = true;
                    break;
                }
            }

            if (false == bUpdated)
            {
                // A new entry goes after all existing lines.
                objList.Add(networkCardDetailsSettings);
            }

            // The list holds at least this entry, so the empty-list check in
            // SaveCardSettingsParameterData does not stop the write.
            if (false == SaveCardSettingsParameterData(strFilePath, objList))
            {
                npsLogger.Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same read, replace-or-append and write sequence as SetNetworkCardMACAddressValue, for
        /// the GUID entry.
        /// </summary>
        public bool SetNetworkCardGUIDValue(string strCardGUID)
        {
            string strFilePath = "";
            bool bUpdated = false;

            FileIOHandler objFileIOSetting = new FileIOHandler();
            String strDocumentFolderPath = "";
            if (false == objFileIOSetting.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }

            strFilePath = strDocumentFolderPath + STR_NETWORKSETTINGFILENAME;

            List<T_S_NETWORKCARD_SETTINGS_INFORMATION> objList = new List<T_S_NETWORKCARD_SETTINGS_INFORMATION>();
            if (false == ReadCardSettingsFromConfigFile(strFilePath, ref objList))
            {
                return false;
            }

            T_S_NETWORKCARD_SETTINGS_INFORMATION networkCardDetailsSettings;
            networkCardDetailsSettings.strSettingName = STR_NETWORKCARDGUID;
            networkCardDetailsSettings.strSettingValue = strCardGUID;


            for (int nCount = 0; nCount < objList.Count; nCount++)
            {
                if (objList[nCount].strSettingName == STR_NETWORKCARDGUID)
                {
                    objList[nCount] = networkCardDetailsSettings;
                    bUpdated = true;
                    break;
                }
            }

            if (false == bUpdated)
            {
                objList.Add(networkCardDetailsSettings);
            }

            if (false == SaveCardSettingsParameterData(strFilePath, objList))
            {
                npsLogger.Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same read, replace-or-append and write sequence as SetNetworkCardMACAddressValue, for
        /// the IPADDRESS entry.
        /// </summary>
        public bool SetNetworkCardIPAddressValue(string strCardIPAddress)
        {

            string strFilePath = "";
            bool bUpdated = false;

            FileIOHandler objFileIOSetting = new FileIOHandler();
            String strDocumentFolderPath = "";
            if (false == objFileIOSetting.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }

            strFilePath = strDocumentFolderPath + STR_NETWORKSETTINGFILENAME;

            List<T_S_NETWORKCARD_SETTINGS_INFORMATION> objList = new List<T_S_NETWORKCARD_SETTINGS_INFORMATION>();
            if (false == ReadCardSettingsFromConfigFile(strFilePath, ref objList))
            {
                return false;
            }

            T_S_NETWORKCARD_SETTINGS_INFORMATION networkCardDetailsSettings;
            networkCardDetailsSettings.strSettingName = STR_NETWORKCARDIPADDRESS;
            networkCardDetailsSettings.strSettingValue = strCardIPAddress;


            for (int nCount = 0; nCount < objList.Count; nCount++)
            {
                if (objList[nCount].strSettingName == STR_NETWORKCARDIPADDRESS)
                {
                    objList[nCount] = networkCardDetailsSettings;
                    bUpdated = true;
                    break;
                }
            }

            if (false == bUpdated)
            {
                objList.Add(networkCardDetailsSettings);
            }

            if (false == SaveCardSettingsParameterData(strFilePath, objList))
            {
                npsLogger.Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same read, replace-or-append and write sequence as SetNetworkCardMACAddressValue, for
        /// the ADAPTERTYPE entry.
        /// </summary>
        public bool SetNetworkCardAdapterType(string strCardAdapterType)
        {

            string strFilePath = "";
            bool bUpdated = false;

            FileIOHandler objFileIOSetting = new FileIOHandler();
            String strDocumentFolderPath = "";
            if (false == objFileIOSetting.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }

            strFilePath = strDocumentFolderPath + STR_NETWORKSETTINGFILENAME;

            List<T_S_NETWORKCARD_SETTINGS_INFORMATION> objList = new List<T_S_NETWORKCARD_SETTINGS_INFORMATION>();
            if (false == ReadCardSettingsFromConfigFile(strFilePath, ref objList))
            {
                return false;
            }

            T_S_NETWORKCARD_SETTINGS_INFORMATION networkCardDetailsSettings;
            networkCardDetailsSettings.strSettingName = STR_NETWORKCARDADAPTERTYPE;
            networkCardDetailsSettings.strSettingValue = strCardAdapterType;


            for (int nCount = 0; nCount < objList.Count; nCount++)
            {
                if (objList[nCount].strSettingName == STR_NETWORKCARDADAPTERTYPE)
                {
                    objList[nCount] = networkCardDetailsSettings;
                    bUpdated = true;
                    break;
                }
            }

            if (false == bUpdated)
            {
                objList.Add(networkCardDetailsSettings);
            }

            if (false == SaveCardSettingsParameterData(strFilePath, objList))
            {
                npsLogger.Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the list and fills it from the file. When ReadFile reports failure, an empty file
        /// is written in its place and that write's result is not checked. Parsing then runs on
        /// strFileData, which starts as an empty string.
        /// </summary>
        public bool ReadCardSettingsFromConfigFile(string strFilePath, ref List<T_S_NETWORKCARD_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler objFileIOSetting = new FileIOHandler();
            string strFileData = "";
            bool bResult = true;
            listSettingsParameterList.Clear();

            string strErrorMsg = "";
            bResult = objFileIOSetting.ReadFile(strFilePath, Encoding.Unicode, ref strFileData, ref strErrorMsg);
            if (false == bResult)
            {
                objFileIOSetting.WriteFile(strFilePath, false, Encoding.Unicode, "", ref strErrorMsg);
            }

            bResult = UnFormatCardSettingsParameterData(strFileData, ref listSettingsParameterList);
            if (false == bResult)
            {
                return bResult;
            }

            return true;
        }

        /// <summary>
        /// Splits the text at CRLF, then splits each non-blank line at ';'. Field 0 becomes the
        /// name and field 1 the value; any further fields are dropped. For example, "IPADDRESS;a;b"
        /// gives name IPADDRESS and value a, and a line without ';' gives its whole text as the
        /// name with an empty value.
        /// </summary>
        private bool UnFormatCardSettingsParameterData(string strSettingsParameterData, ref List<T_S_NETWORKCARD_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            string STR_END_OF_LINE = "\r\n";

            listSettingsParameterList.Clear();

            string[] strFileLines = Regex.Split(strSettingsParameterData, STR_END_OF_LINE);
            foreach (string fileLine in strFileLines)
            {
                // Whitespace-only lines are skipped, but other lines are not trimmed, so spaces
                // around a name stop it from matching a lookup.
                if (fileLine.Trim().Length > 0)
                {
                    char strDelimiter = ';';
                    string[] strFields = fileLine.Split(strDelimiter);

                    T_S_NETWORKCARD_SETTINGS_INFORMATION listElement = new T_S_NETWORKCARD_SETTINGS_INFORMATION();
                    listElement.InitializeSettingsData();

                    int nCount = 0;
                    foreach (string strField in strFields)
                    {
                        if (nCount == 0)
                        {
                            listElement.strSettingName = strField;
                        }
                        if (nCount == 1)
                        {
                            listElement.strSettingValue = strField;
                        }

                        nCount++;
                    }

                    listSettingsParameterList.Add(listElement);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false without touching the file when the list is empty, so this method never
        /// rewrites the file as empty.
        /// </summary>
        public bool SaveCardSettingsParameterData(string strFilePath, List<T_S_NETWORKCARD_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler objFileIOSetting = new FileIOHandler();
            string strSettingsParameterData = "";

            if (listSettingsParameterList.Count <= 0)
            {
                return false;
            }

            if (false == FormatCardSettingsParameterData(listSettingsParameterList, ref strSettingsParameterData))
            {
                npsLogger.Logger.Tracer_Log("Unable to preparte format data to write in settings config file.");
                return false;
            }

            string strErrorMsg = "";
            // The whole list is written as UTF-16, the same encoding
            // ReadCardSettingsFromConfigFile reads with.
            if (false == objFileIOSetting.WriteFile(strFilePath, false, Encoding.Unicode, strSettingsParameterData, ref strErrorMsg))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the entries in list order as "name;value" plus CRLF. For example, MACADDRESS with
        /// value m and GUID with value g give "MACADDRESS;m\r\nGUID;g\r\n". It always returns true.
        /// </summary>
        private bool FormatCardSettingsParameterData(List<T_S_NETWORKCARD_SETTINGS_INFORMATION> listSettingsParameterList, ref string strSettingsParameterData)
        {
            string strFileString = "";
            strSettingsParameterData = "";

            foreach (T_S_NETWORKCARD_SETTINGS_INFORMATION listElement in listSettingsParameterList)
            {
                strFileString += listElement.strSettingName + ";" + listElement.strSettingValue + "\r\n";
            }

            strSettingsParameterData = strFileString;

            return true;

        }

        #endregion
    }

}
