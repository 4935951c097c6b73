/*
 * Keeps a few integer settings (the active mode, the main PC location for each of two modes, and
 * two first-launch flags) in a UTF-16 text file under the common documents folder, one
 * "name;value" line per setting. Each public setter reads the whole file into a list, replaces or
 * appends one named entry, and rewrites the whole file. Each getter reads the file and returns the
 * first entry with the requested name. Nothing is cached, so every call looks up the folder and
 * reads the file again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Timers;
using Dual_Controller.Win32APIPorting;
using DualController.FileIOHadlerImpl;

namespace Dual_Controller.DCModeInfoManager
{
    /// <summary>
    /// The setting names and file name are public instance fields rather than constants, so
    /// changing one on an instance changes which entry or file that instance reads and writes.
    /// </summary>
    class DCModeInfoManager
    {
        /// <summary>
		/// Sets the mode selection parameter value in file.
		/// </summary>
		/// <param name="nSelectedMode">The selected mode.</param>
		/// <returns></returns>
		public bool SetModeSelectionParameterValueInFile(int nSelectedMode)
        {
            // The result is true only when the file was read, parsed and rewritten; a parse or
            // write failure leaves the stored value unchanged.
            string strSettingsParamName = STR_DCACTIVEMODE;

            if (false == SetModeSelectionSettingsParameterValue(strSettingsParamName, nSelectedMode))
                return false;

            return true;
        }

        /// <summary>
        /// Sets the main PC location parameter value in file for PC to PC mode.
        /// </summary>
        /// <param name="nSelectedMode">The selected location.</param>
        /// <returns></returns>
        public bool SetMainPCLocationParameterValueInFileForPCToPCMode(int nSelectedMode)
        {
            string strSettingsParamName = STR_MAINPCLOCATIONPCMODE;

            if (false == SetModeSelectionSettingsParameterValue(strSettingsParamName, nSelectedMode))
                return false;

            return true;
        }

        /// <summary>
        /// Sets the main PC location parameter value in file for PC to mobile mode.
        /// </summary>
        /// <param name="nSelectedMode">The selected location.</param>
        /// <returns></returns>
        public bool SetMainPCLocationParameterValueInFileForPCToMobileMode(int nSelectedMode)
        {
            string strSettingsParamName = STR_MAINPCLOCATIONMOBILEMODE;

            if (false == SetModeSelectionSettingsParameterValue(strSettingsParamName, nSelectedMode))
                return false;

            return true;
        }

        /// <summary>
        /// The value is stored as given; no range is checked, so any int becomes the stored flag.
        /// </summary>
        public bool SetSubPCLaunchFirstTimeSettingsParameterValue(int nSelectedMode)
        {
            string strSettingsParamName = STR_SUBPCLAUNCHEDFIRSTTIME;

            if (false == SetModeSelectionSettingsParameterValue(strSettingsParamName, nSelectedMode))
                return false;

            return true;
        }

        public bool SetPCMobileLaunchFirstTimeSettingsParameterValue(int nSelectedMode)
        {
            string strSettingsParamName = STR_PCMOBILELAUNCHEDFIRSTTIME;

            if (false == SetModeSelectionSettingsParameterValue(strSettingsParamName, nSelectedMode))
                return false;

            return true;
        }

        /// <summary>
        /// Gets the mode selection settings parameter value.
        /// </summary>
        /// <returns></returns>
        public int GetModeSelectionSettingsParameterValue()
        {
            // Zero stands both for a missing entry and for any read or parse failure, so callers
            // cannot tell these apart.
            int nSettingsParamValue = 0;
            string STR_SETTINGSPARAM = STR_DCACTIVEMODE;

            if (false == GetSettingsParameterValue(STR_SETTINGSPARAM, ref nSettingsParamValue))
                return 0;

            return nSettingsParamValue;
        }

        /// <summary>
        /// Gets the main PC location settings parameter value in PC to PC mode.
        /// </summary>
        /// <returns></returns>
         public int GetMainPCLocationSettingsParameterValueInPCToPCMode()
        {
            int nSettingsParamValue = 0;
            string STR_SETTINGSPARAM = STR_MAINPCLOCATIONPCMODE;

            if (false == GetSettingsParameterValue(STR_SETTINGSPARAM, ref nSettingsParamValue))
                return 0;

            return nSettingsParamValue;
        }

        /// <summary>
        /// Gets the main PC location settings parameter value in PC to mobile mode.
        /// </summary>
        /// <returns></returns>
        public int GetMainPCLocationSettingsParameterValueInPCToMobileMode()
        {
            int nSettingsParamValue = 0;
            string STR_SETTINGSPARAM = STR_MAINPCLOCATIONMOBILEMODE;

            if (false == GetSettingsParameterValue(STR_SETTINGSPARAM, ref nSettingsParamValue))
                return 0;

            return nSettingsParamValue;
        }

        public int GetSubPCLaunchFirstTimeSettingsParameterValue()
        {
            int nSettingsParamValue = 0;
            string STR_SETTINGSPARAM = STR_SUBPCLAUNCHEDFIRSTTIME;

            if (false == GetSettingsParameterValue(STR_SETTINGSPARAM, ref nSettingsParamValue))
                return 0;

            return nSettingsParamValue;
        }

        public int GetPCMobileLaunchFirstTimeSettingsParameterValue()
        {
            int nSettingsParamValue = 0;
            string STR_SETTINGSPARAM = STR_PCMOBILELAUNCHEDFIRSTTIME;

            if (false == GetSettingsParameterValue(STR_SETTINGSPARAM, ref nSettingsParamValue))
                return 0;

            return nSettingsParamValue;
        }
        /// <summary>
        /// Resolves the folder, reads and parses the file, then scans the list in order, so with
        /// duplicate names the first one wins. It returns true even when the name is absent,
        /// leaving the value at 0.
        /// </summary>
        private bool GetSettingsParameterValue(string strSettingsParamName, ref int nSettingsParamValue)
        {
            nSettingsParamValue = 0;

            FileIOHandler fileIOHandler = new FileIOHandler();
            string strPublicDocumentFolderPath = "";
            if (false == fileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strPublicDocumentFolderPath))
                return false;

            // The file name starts with a backslash, so plain concatenation yields a path inside a
            // DualController subfolder of the resolved folder.
            string strReadFilePath = strPublicDocumentFolderPath + STR_SETTINGSFILENAME;

            List<T_S_SETTINGS_INFORMATION> vSettingsInformationList = new List<T_S_SETTINGS_INFORMATION>();

            // Reading can create an empty file as a side effect, so even a getter may write to
            // disk.
            if (false == ReadSettingsFromConfigFile(strReadFilePath, ref vSettingsInformationList))
                return false;

            foreach (T_S_SETTINGS_INFORMATION vSett in vSettingsInformationList)
            {
                if (vSett.strSettingName == strSettingsParamName)
                {
                    nSettingsParamValue = vSett.nSettingValue;
                    break;
                }
            }

            return true;
        }


        /// <summary>
        /// Does a read-modify-write of the whole file. The read must come first so that every other
        /// setting is carried over into the rewritten file.
        /// </summary>
        private bool SetModeSelectionSettingsParameterValue(string strSettingParamName, int nSelectedMode)
        {
            string strWriteFilePath = "";
            bool bIsParamExistInList = false;

            FileIOHandler fileIOHandler = new FileIOHandler();
            
            string strPublicDocumentFolderPath = "";
            if (false == fileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strPublicDocumentFolderPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }

            strWriteFilePath = strPublicDocumentFolderPath + STR_SETTINGSFILENAME;


            List<T_S_SETTINGS_INFORMATION> vSettingsInformationList = new List<T_S_SETTINGS_INFORMATION>();

            // A file that fails to parse stops the call here, so setters never overwrite a
            // malformed file.
            if (false == ReadSettingsFromConfigFile(strWriteFilePath, ref vSettingsInformationList))
                return false;

            T_S_SETTINGS_INFORMATION vSettings = new T_S_SETTINGS_INFORMATION();

            vSettings.strSettingName = strSettingParamName;
            vSettings.nSettingValue = nSelectedMode;

            // Only the first matching entry is replaced. Later duplicates stay, but getters also
            // stop at the first match, so they see the new value.
            for (int i = 0; i < vSettingsInformationList.Count; i++)
            {
                if (vSettingsInformationList[i].strSettingName == strSettingParamName)
                {
                    vSettingsInformationList[i] = vSettings;
                    bIsParamExistInList = true;
                    break;
                }

            }

            // New names are appended after the existing lines, keeping the existing order.
            if (false == bIsParamExistInList)
                vSettingsInformationList.Add(vSettings);

            // The list always has at least one entry here, so the empty-list check in the save
            // step cannot reject it.
            if (false == SaveSettingsParameterData(strWriteFilePath, vSettingsInformationList))
            {
                npsLogger.Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;

        }


        /// <summary>
        /// A missing or unreadable file is treated as empty. The attempt to create an empty file
        /// ignores its own result, and the still-empty text then parses to an empty list, which
        /// returns true.
        /// </summary>
        private bool ReadSettingsFromConfigFile(string strFilePath, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler fileIOHandler = new FileIOHandler();
            string strSettingsParameterData = "";
            bool blRetVal = true;
            listSettingsParameterList.Clear();

            string strOutputMessage = "";
            // Encoding.Unicode is UTF-16; the writer uses the same encoding, so the file
            // round-trips.
            blRetVal = fileIOHandler.ReadFile(strFilePath, Encoding.Unicode, ref strSettingsParameterData, ref strOutputMessage);

            if (blRetVal == false)
            {
                fileIOHandler.WriteFile(strFilePath, false, Encoding.Unicode, "", ref strOutputMessage);
            }

            blRetVal = UnFormatSettingsParameterData(strSettingsParameterData, ref listSettingsParameterList);

            if (blRetVal == false)
                return blRetVal;

            return true;
        }

        /// <summary>
        /// Splits only on "\r\n", the same line ending FormatSettingsParameterData writes.
        /// Whitespace-only lines are skipped. A line with no ';' keeps value 0, and fields after
        /// the second are ignored. A value that is not an integer makes the whole read fail.
        /// </summary>
        private bool UnFormatSettingsParameterData(String strSettingsParameterData, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            // The separator has no regex metacharacters, so Regex.Split acts as a literal split.
            // For example, "A;1\r\nB;2\r\n" gives "A;1", "B;2" and a trailing "" that the length
            // check skips.
            string STR_EOL = "\r\n";
            listSettingsParameterList.Clear();
            string[] lineSplitter = System.Text.RegularExpressions.Regex.Split(strSettingsParameterData, STR_EOL);

            foreach (var vLine in lineSplitter)
            {
                if (vLine.Trim().Length > 0)
                {
                    char[] trimPattarn = ";".ToCharArray();
                    // The name part is not trimmed, so "DCACTIVEMODE ;1" would not match the
                    // setting name. For "DCACTIVEMODE;2;x" the name is DCACTIVEMODE, the value is
                    // 2, and "x" is ignored.
                    string[] strData = vLine.Split(trimPattarn);
                    T_S_SETTINGS_INFORMATION vDCGlobalData = new T_S_SETTINGS_INFORMATION();
                    // The struct's default name is null; resetting it to an empty string gives
                    // every parsed entry a non-null name.
                    vDCGlobalData.InitializeSettingsData();

                    int nIndex = 0;
                    foreach (var strSettingEntity in strData)
                    {
                        if (nIndex == 0)
                            vDCGlobalData.strSettingName = strSettingEntity;

                        // TryParse writes directly into the struct field. On failure the whole
                        // read returns false, and the entries gathered so far are left in the
                        // list.
                        if (nIndex == 1 && !int.TryParse(strSettingEntity, out vDCGlobalData.nSettingValue))
                            return false;

                        nIndex++;
                    }

                    listSettingsParameterList.Add(vDCGlobalData);
                }
            }

            return true;
        }

        /// <summary>
        /// An empty list returns false without writing, so this method never writes a file with no
        /// content.
        /// </summary>
        private bool SaveSettingsParameterData(string strFilePath, List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler fileIOHandler = new FileIOHandler();
            string strFormattedDCGlobalData = "";

            if (listSettingsParameterList.Count <= 0)
                return false;

            if (false == FormatSettingsParameterData(listSettingsParameterList, ref strFormattedDCGlobalData))
            {
                npsLogger.Logger.Tracer_Log("Unable to preparte format data to write in settings config file.");
                return false;
            }

            string strOutputMessage = "";
            // Writes in UTF-16, the encoding the reader expects.
            if (false == fileIOHandler.WriteFile(strFilePath, false, Encoding.Unicode, strFormattedDCGlobalData, ref strOutputMessage))
                return false;

            return true;
        }


        /// <summary>
        /// Always returns true. For example, entries {DCACTIVEMODE, 1} and {MAINPCLOCATIONPCMODE,
        /// 0} become "DCACTIVEMODE;1\r\nMAINPCLOCATIONPCMODE;0\r\n". A name that contains ';' or
        /// "\r\n" would not survive the parse back.
        /// </summary>
        private bool FormatSettingsParameterData(List<T_S_SETTINGS_INFORMATION> listSettingsParameterList,
            ref string strSettingsParameterData)
        {
            string fulldata = "";
            const string STR_EOL = "\r\n";
            const string STR_DELIMITER = ";";

            strSettingsParameterData = "";
            foreach (var vConfig in listSettingsParameterList)
            {
                // Each line ends with "\r\n", the only separator the parser splits on.
                fulldata += vConfig.strSettingName + STR_DELIMITER + vConfig.nSettingValue + STR_EOL;
            }

            strSettingsParameterData = fulldata;
            return true;
        }

        public string STR_SETTINGSFILENAME = @"\DualController\DualControllerFile.txt";
        public string STR_DCACTIVEMODE = "DCACTIVEMODE";
        public string STR_MAINPCLOCATIONPCMODE = "MAINPCLOCATIONPCMODE";
        public string STR_MAINPCLOCATIONMOBILEMODE = "MAINPCLOCATIONMOBILEMODE";
        public string STR_SUBPCLAUNCHEDFIRSTTIME = "SUBPCLAUNCHEDFIRSTTIME";
        public string STR_PCMOBILELAUNCHEDFIRSTTIME = "PCMOBILELAUNCHEDFIRSTTIME";
 
        /// <summary>
        /// This is a value type, so a list element is replaced as a whole instead of being changed
        /// in place inside the list.
        /// </summary>
        public struct T_S_SETTINGS_INFORMATION
        {
            public string strSettingName;
            public int nSettingValue;

            /// <summary>
            /// Always returns true; it exists to reset both fields before parsing fills them.
            /// </summary>
            public bool InitializeSettingsData()
            {
                strSettingName = "";
                nSettingValue = 0;
                return true;
            }            
        }
    }
}
