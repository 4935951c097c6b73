using System;
using System.Collections.Generic;
using System.Text;

// Customized
using DualController.FileIOHadlerImpl;
using Dual_Controller.Win32APIPorting;
using System.Text.RegularExpressions;
using DualDual_Controller.Common;

namespace Dual_Controller.MonitorDPISetting
{
    /// <summary>
    /// Reads and stores the main window layout size in the settings file
    /// </summary>
    class UIWindowLayoutSettings
    {
        /// <summary>
        /// structure for settings information
        /// </summary>
        public struct T_S_SETTINGS_INFORMATION
        {
            /// <summary>
            /// Setting Name
            /// </summary>
            public string strSettingName;

            /// <summary>
            /// Setting Value
            /// </summary>
            public int nSettingValue;

            /// <summary>
            /// to Clear the Object
            /// </summary>
            /// <returns>returns true or false</returns>
            public bool InitializeSettingsData()
            {
                strSettingName = "";
                nSettingValue = (int)Win32API.eHE_CONSTANT.eZERO;
                return true;
            }
        }

        /// <summary>
        /// Constant for UI Main window
        /// </summary>
        public string STR_UIMAINWND_WIDTH = "UI_MAINWINDOW_WIDTH";

        /// <summary>
        /// Constant for UI Window 
        /// </summary>
        public string STR_UIMAINWND_HEIGHT = "UI_MAINWINDOW_HEIGHT";

        /// <summary>
        /// Constants for path
        /// </summary>
        public string STR_SETTINGSFILENAME = "\\DualController\\DualControllerFile.txt";

        /// <summary>
        /// to get window layout width
        /// </summary>
        /// <returns>value of width</returns>
        public int GetWindowLayoutConfigWidth()
        {
            int nWndLayoutWidth = (int)Win32API.eHE_CONSTANT.eZERO;
            int nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            // The returned bool is ignored, and 0 means the value is absent, unreadable or stored
            // as zero. The zero check below only reassigns zero, so callers must treat 0 as "no
            // saved size".
            GetWindowLayoutConfigData(1, ref nSettingsParamValue);
            if (nSettingsParamValue == (int)Win32API.eHE_CONSTANT.eZERO)
            {
                nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            }
            nWndLayoutWidth = nSettingsParamValue;
            return nWndLayoutWidth;
        }

        /// <summary>
        /// to get window layout height
        /// </summary>
        /// <returns>return value of height</returns>
        public int GetWindowLayoutConfigHeight()
        {
            int nWndLayoutHeight = (int)Win32API.eHE_CONSTANT.eZERO;
            int nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            // The returned bool is ignored here too, so 0 is the only sign that no height was
            // found.
            GetWindowLayoutConfigData(2, ref nSettingsParamValue);
            if (nSettingsParamValue == (int)Win32API.eHE_CONSTANT.eZERO)
            {
                nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            }
            nWndLayoutHeight = nSettingsParamValue;
            return nWndLayoutHeight;
        }

        /// <summary>
        /// to get window layout data
        /// </summary>
        /// <param name="nOption">to decide width (1) or height (2)</param>
        /// <param name="nSettingsParamValue">value returned</param>
        /// <returns>true if a non-zero value was found</returns>
        private bool GetWindowLayoutConfigData(int nOption, ref int nSettingsParamValue)
        {
            nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            string strSettingName = "";

            // Any option other than 1 or 2 leaves the name empty. No setting will normally match
            // an empty name, so the value stays 0.
            if (nOption == 1)
            {
                strSettingName = STR_UIMAINWND_WIDTH;
            }
            else if (nOption == 2)
            {
                strSettingName = STR_UIMAINWND_HEIGHT;
            }
            if (GetSettingsParameterValue(strSettingName, ref nSettingsParamValue) == false)
            {
                return false;
            }
            // A stored zero is treated the same as a missing setting.
            if (nSettingsParamValue == (int)Win32API.eHE_CONSTANT.eZERO)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// to get the value of the set parameter
        /// </summary>
        /// <param name="strSettingsParamName">the setting parameter</param>
        /// <param name="nSettingsParamValue">value of the parameter to be set</param>
        /// <returns>true or false</returns>
        private bool GetSettingsParameterValue(string strSettingsParamName, ref int nSettingsParamValue)
        {
            nSettingsParamValue = (int)Win32API.eHE_CONSTANT.eZERO;
            FileIOHandler fileIOHelper = new FileIOHandler();
            string strMyDocPath = "";
            if (!fileIOHelper.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strMyDocPath))
            {
                return false;
            }
            string strFilePath = strMyDocPath + STR_SETTINGSFILENAME;

            List<T_S_SETTINGS_INFORMATION> listSettingsParameterList = new List<T_S_SETTINGS_INFORMATION>();

            if (ReadSettingsFromConfigFile(strFilePath, ref listSettingsParameterList) == false)
            {
                return false;
            }
            // Only the first entry with a matching name is used. Later duplicates are ignored.
            foreach (T_S_SETTINGS_INFORMATION SettingsParameter in listSettingsParameterList)
            {
                if (SettingsParameter.strSettingName == strSettingsParamName)
                {
                    nSettingsParamValue = SettingsParameter.nSettingValue;
                    break;
                }
            }
            // This returns true even when the name is not found, with the value left at 0.
            return true;
        }

        /// <summary>
        /// To read the information of the file data
        /// </summary>
        /// <param name="strFilePath">path of the file</param>
        /// <param name="listSettingsParameterList">the list of settings parameter</param>
        /// <returns>the list of settings</returns>
        private bool ReadSettingsFromConfigFile(string strFilePath, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler fileIOHelper = new FileIOHandler();
            String strSettingsParameter = "";
            Boolean bStatus = true;

            listSettingsParameterList.Clear();

            string strErrorMsg = "";
            bStatus = fileIOHelper.ReadFile(strFilePath, ASCIIEncoding.Unicode, ref strSettingsParameter, ref strErrorMsg);
            // If the read fails, an empty file is written to create or reset it. The possibly
            // partial read text is still parsed below, and the write result is not checked.
            if (!bStatus)
            {
                fileIOHelper.WriteFile(strFilePath, false, ASCIIEncoding.Unicode, "", ref strErrorMsg);
            }
            bStatus = UnFormatSettingsParameterData(strSettingsParameter, ref listSettingsParameterList);
            if (bStatus == false)
            {
                return bStatus;
            }
            return true;
        }

        /// <summary>
        /// to unformat setting data format
        /// </summary>
        /// <param name="strSettingsParameterData">string of setting data</param>
        /// <param name="listSettingsParameterList">list output to be retruned</param>
        /// <returns>returns true</returns>
        private bool UnFormatSettingsParameterData(string strSettingsParameterData, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            String sDelimiter = "\r\n";
            listSettingsParameterList.Clear();
            String[] sLineArray = Regex.Split(strSettingsParameterData, sDelimiter);
            foreach (String line in sLineArray)
            {
                // Blank lines are skipped. Each other line is expected to be "name;value".
                if (line.Trim().Length > 0)
                {
                    char cDelimiter = ';';
                    String[] sjoinLine = line.Split(cDelimiter);

                    T_S_SETTINGS_INFORMATION stSettingsParameter = new T_S_SETTINGS_INFORMATION();
                    // The fields start at an empty name and 0, so a line without a value field
                    // keeps 0.
                    stSettingsParameter.InitializeSettingsData();

                    int jCount = (int)Win32API.eHE_CONSTANT.eZERO;
                    foreach (String jline in sjoinLine)
                    {
                        if (jCount == (int)eSETTINGSPARAMARRAY_STARTINDEX.eSETTINGSPARAM_STARTINDEX_NAME)
                        {
                            stSettingsParameter.strSettingName = jline;
                        }
                        if (jCount == (int)eSETTINGSPARAMARRAY_STARTINDEX.eSETTINGSPARAM_STARTINDEX_VALUE)
                        {
                            // A value that is not a valid integer makes the whole parse fail, so
                            // every get and set returns false.
                            if (!int.TryParse(jline, out stSettingsParameter.nSettingValue))
                            {
                                return false;
                            }
                        }
                        jCount++;
                    }
                    listSettingsParameterList.Add(stSettingsParameter);
                }
            }
            return true;
        }

        /// <summary>
        /// to set window width data
        /// </summary>
        /// <param name="nWidthValue">width value</param>
        /// <returns>true or false</returns>
        public bool SetWindowLayoutConfigWidth(int nWidthValue)
        {
            return SetWindowLayoutConfigData(nWidthValue, 1);
        }

        /// <summary>
        /// to set window layout data
        /// </summary>
        /// <param name="nHeightValue">value of height of the window</param>
        /// <returns>true or false</returns>
        public bool SetWindowLayoutConfigHeight(int nHeightValue)
        {
            return SetWindowLayoutConfigData(nHeightValue, 2);
        }

        /// <summary>
        /// to save the data in config file
        /// </summary>
        /// <param name="nConfigValue">the int value for all set functions</param>
        /// <param name="nOption">option to select the kind of configuration, width (1) or height (2)</param>
        /// <returns>true or false</returns>
        private bool SetWindowLayoutConfigData(int nConfigValue, int nOption)
        {
            string strFilePath = "";
            bool bisDuplicate = false;
            string strSettingName = "";

            FileIOHandler fileIOHelper = new FileIOHandler();
            string strMyDocPath = "";
            if (!fileIOHelper.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strMyDocPath))
            {
                npsLogger.Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }
            strFilePath = strMyDocPath + STR_SETTINGSFILENAME;

            List<T_S_SETTINGS_INFORMATION> listSettingsparameterList = new List<T_S_SETTINGS_INFORMATION>();
            if (ReadSettingsFromConfigFile(strFilePath, ref listSettingsparameterList) == false)
            {
                return false;
            }

            //Make data to be saved
            T_S_SETTINGS_INFORMATION SettingsData;
            int eSettingsValue = nConfigValue;
            // An option other than 1 or 2 leaves the name empty, and an entry with an empty name
            // would then be written to the file.
            if (nOption == 1)
            {
                strSettingName = STR_UIMAINWND_WIDTH;
            }
            else if (nOption == 2)
            {
                strSettingName = STR_UIMAINWND_HEIGHT;
            }

            // Both fields are assigned before use, as C# requires for this uninitialized struct
            // local.
            SettingsData.strSettingName = strSettingName;
            SettingsData.nSettingValue = eSettingsValue;
            // This replaces the first entry with the same name in place, so other settings in the
            // file are kept and their order is preserved.
            for (int nCount = (int)Win32API.eHE_CONSTANT.eZERO; nCount < listSettingsparameterList.Count; nCount++)
            {
                if (listSettingsparameterList[nCount].strSettingName == strSettingName)
                {
                    listSettingsparameterList[nCount] = SettingsData;
                    bisDuplicate = true;
                    break;
                }
            }
            if (bisDuplicate == false)
            {
                listSettingsparameterList.Add(SettingsData);
            }
            // The whole list is rewritten, not just the changed entry.
            if (SaveSettingsParameterData(strFilePath, listSettingsparameterList) == false)
            {
                npsLogger.Logger.Tracer_Log("Failed to set value");
                return false;
            }
            return true;
        }

        /// <summary>
        /// to write data to file
        /// </summary>
        /// <param name="strFilePath">path of the file</param>
        /// <param name="listSettingsParameterList">list of settings to be written</param>
        /// <returns>true or false</returns>
        private bool SaveSettingsParameterData(string strFilePath, List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler fileIOHelper = new FileIOHandler();
            string strSettingsParameterData = "";

            // An empty list is never written. This cannot happen here, because
            // SetWindowLayoutConfigData always adds or replaces one entry.
            if (listSettingsParameterList.Count <= (int)Win32API.eHE_CONSTANT.eZERO)
            {
                return false;
            }
            
            if (FormatSettingsParameterData(listSettingsParameterList, ref strSettingsParameterData) == false)
            {
                npsLogger.Logger.Tracer_Log("Unable to preparte format data to write in settings config file.");
                return false;
            }
            string strErrorMsg = "";
            if (fileIOHelper.WriteFile(strFilePath, false, ASCIIEncoding.Unicode, strSettingsParameterData, ref strErrorMsg) == false)
            {
                return false;
            }           
            return true;
        }

        /// <summary>
        /// to format the setting data
        /// </summary>
        /// <param name="listSettingsParameterList">list of settings input</param>
        /// <param name="strSettingsParameterData">string output</param>
        /// <returns>returns true</returns>
        private bool FormatSettingsParameterData(List<T_S_SETTINGS_INFORMATION> listSettingsParameterList, ref string strSettingsParameterData)
        {
            string sTemp = "";
            strSettingsParameterData = "";
            foreach (T_S_SETTINGS_INFORMATION SettingsParameter in listSettingsParameterList)
            {
                // Each setting is written as "name;value" with CRLF, the format
                // UnFormatSettingsParameterData splits on.
                sTemp = sTemp + SettingsParameter.strSettingName + ';' + SettingsParameter.nSettingValue + "\r\n";
            }
            strSettingsParameterData = sTemp;
            return true;
        }
    }
}
