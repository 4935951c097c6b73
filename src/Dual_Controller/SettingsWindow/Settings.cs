/*
 * Stores and reads on/off settings in a UTF-16 text file under the common documents folder, with
 * one "NAME;VALUE" line per setting. Each typed setter or getter supplies a fixed setting name and
 * delegates to SetSettingsParameterValue or GetSettingsParameterValue. Those methods resolve the
 * file path and load the whole file into a list through ReadSettingsFromConfigFile and
 * UnFormatSettingsParameterData. A write then replaces or appends one entry and rewrites the whole
 * file through SaveSettingsParameterData and FormatSettingsParameterData. Nothing is cached
 * between calls: every call rereads the file, so the file is the only shared state.
 */
namespace Dual_Controller.SettingsWindow
{
    using DualController.FileIOHadlerImpl;
    using npsLogger;
    using Dual_Controller.Win32APIPorting;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using DualDual_Controller.Common;

    internal class Settings
    {
        /// <summary>
        /// Every Set...ParameterValue wrapper passes its fixed setting name to
        /// SetSettingsParameterValue and returns true only when that call resolved the path and
        /// rewrote the file.
        /// </summary>
        public bool SetAutoStartSettingsParameterValue(bool bAutoStartValue)
        {
            string strSettingParamName = STR_AUTOSTART;

            if (SetSettingsParameterValue(strSettingParamName, bAutoStartValue) == false)
            {
                return false;
            }

            return true;
        }

        public bool SetAutoUpdateSettingsParameterValue(bool bAutoUpdateValue)
        {
            string strSettingParamName = STR_AUTOUPDATE;

            if (SetSettingsParameterValue(strSettingParamName, bAutoUpdateValue) == false)
            {
                return false;
            }

            return true;
        }

        public bool SetMaximzeSettingsParameterValue(bool bMaximizeUpdateValue)
        {
            string strSettingParamName = STR_MAXIMIZE;

            if (SetSettingsParameterValue(strSettingParamName, bMaximizeUpdateValue) == false)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Writes the entry named by STR_FIRSTLAUNCH ("APPFIRSTLAUNCH"); the parameter name has no
        /// effect on which entry is written.
        /// </summary>
        public bool SetFirstLaucnhSettingsParameterValue(bool bMaximizeUpdateValue)
        {
            string strSettingParamName = STR_FIRSTLAUNCH;

            if (SetSettingsParameterValue(strSettingParamName, bMaximizeUpdateValue) == false)
            {
                return false;
            }

            return true;
        }



        public bool SetHotKeyOptionSettingsParameterValue(bool bHotKeyOptnValue)
        {
            string strSettingParamName = STR_HOTKEYOPTION;

            if (SetSettingsParameterValue(strSettingParamName, bHotKeyOptnValue) == false)
            {
                return false;
            }

            return true;
        }

        public bool SetFileTransferOptionSettingsParameterValue(bool bFileTransferOptnValue)
        {
            string strSettingParamName = STR_FILETRANSFEROPTION;

            if (SetSettingsParameterValue(strSettingParamName, bFileTransferOptnValue) == false)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Read-modify-write of a single entry: every entry is loaded, so other settings are
        /// written back unchanged and in their file order. Returns false if the folder path cannot
        /// be resolved or the save fails; in the shown code the read step never reports failure,
        /// because parsing always succeeds.
        /// </summary>
        public bool SetSettingsParameterValue(string strSettingParamName, bool strSetParamValue)
        {
            string strSettingsConfigFilePath = "";
            bool bSettingExists = false;
            FileIOHandler objFileHandler = new FileIOHandler();
            string strWindowsFolderPath = "";

            if (objFileHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strWindowsFolderPath) == false)
            {
                Logger.Tracer_Log("Failed to get public document folder path");
                return false;
            }


            // STR_SETTINGSFILENAME begins with a backslash, so it is appended directly to the
            // folder path: folder F gives F\DualController\DualControllerFileSettings.txt.
            strSettingsConfigFilePath = strWindowsFolderPath + STR_SETTINGSFILENAME;

            List<T_S_SETTINGS_INFORMATION> listSettingsParameterList = new List<T_S_SETTINGS_INFORMATION>();

            if (ReadSettingsFromConfigFile(strSettingsConfigFilePath, ref listSettingsParameterList) == false)
            {
                return false;
            }

            T_S_SETTINGS_INFORMATION stSettingsInfo = new T_S_SETTINGS_INFORMATION();

            stSettingsInfo.strSettingName = strSettingParamName;

            // true is stored as "1" and false as "0"; the getters treat only "0" as off.
            if (strSetParamValue == true)
            {
                stSettingsInfo.strSettingValue = "1";
            }
            else
            {
                stSettingsInfo.strSettingValue = "0";
            }

            // Only the first entry with an exact, case-sensitive name match is replaced. If the
            // file holds duplicates, the later ones are written back untouched, and
            // GetSettingsParameterValue also reads only the first one.
            for (int nLoopCnt = 0; nLoopCnt < listSettingsParameterList.Count; nLoopCnt++)
            {
                if (listSettingsParameterList[nLoopCnt].strSettingName == strSettingParamName)
                {
                    // T_S_SETTINGS_INFORMATION is a struct, so the element has to be replaced by
                    // assignment; setting a field through the list indexer would only change a
                    // copy and does not compile.
                    listSettingsParameterList[nLoopCnt] = stSettingsInfo;
                    bSettingExists = true;
                    break;
                }
            }

            // A setting not yet in the file is appended at the end, so a new or empty file gains
            // its first entry here; this also guarantees that SaveSettingsParameterData receives a
            // non-empty list.
            if (bSettingExists == false)
            {
                listSettingsParameterList.Add(stSettingsInfo);
            }

            if (SaveSettingsParameterData(strSettingsConfigFilePath, listSettingsParameterList) == false)
            {
                Logger.Tracer_Log("Failed to set AutoStart updated value");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Getter rule, shared by the other Get...ParameterValue wrappers: return false when the
        /// lookup failed or the stored value is "0", and true otherwise. A missing name yields an
        /// empty value, so an absent setting reports true, and so does any value other than "0".
        /// The raw string is still returned through the ref parameter.
        /// </summary>
        public bool GetAutoStartSettingsParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";

            string strSettingsParamName = STR_AUTOSTART;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true whenever the path resolves, whether or not the name is found; a missing
        /// name leaves strSettingsParamValue as "". Callers must check the value, not only the
        /// result, to tell an absent setting from a present one.
        /// </summary>
        public bool GetSettingsParameterValue(string strSettingsParamName, ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";

            FileIOHandler objFileHandler = new FileIOHandler();


            string strWindowsFolderPath = "";

            if (objFileHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strWindowsFolderPath) == false)
            {
                return false;
            }

            string strSettingsConfigFilePath = strWindowsFolderPath + STR_SETTINGSFILENAME;

            List<T_S_SETTINGS_INFORMATION> listSettingsParameterList = new List<T_S_SETTINGS_INFORMATION>();

            if (ReadSettingsFromConfigFile(strSettingsConfigFilePath, ref listSettingsParameterList) == false)
            {
                return false;
            }

            // The first match wins, which matches the setter replacing only the first match.
            foreach (var objSettings in listSettingsParameterList)
            {
                if (objSettings.strSettingName == strSettingsParamName)
                {
                    strSettingsParamValue = objSettings.strSettingValue;
                    break;
                }
            }

            return true;
        }

        public bool GetAutoUpdateSettingsParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";
            string strSettingsParamName = STR_AUTOUPDATE;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as GetAutoStartSettingsParameterValue, so an empty (absent) value counts as
        /// on.
        /// </summary>
        public bool GetMaximizeSettingsParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";
            string strSettingsParamName = STR_MAXIMIZE;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public bool GetFirstLaunchSettingsParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";
            string strSettingsParamName = STR_FIRSTLAUNCH;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }

            return true;
        }


        public bool GetHotkeyOptionParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";
            string strSettingsParamName = STR_HOTKEYOPTION;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }

            return true;
        }

        public bool GetFileTransferOptinParameterValue(ref string strSettingsParamValue)
        {
            strSettingsParamValue = "";
            string strSettingsParamName = STR_FILETRANSFEROPTION;

            if (GetSettingsParameterValue(strSettingsParamName, ref strSettingsParamValue) == false)
            {
                return false;
            }

            if (strSettingsParamValue == "0")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the caller's list first, so stale entries never mix with what was just read. The
        /// file is decoded as UTF-16 (Encoding.Unicode), the same encoding
        /// SaveSettingsParameterData writes.
        /// </summary>
        public bool ReadSettingsFromConfigFile(string strFilePath, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler objFileHandler = new FileIOHandler();

            string strReadFileData = "";

            bool bResult = true;

            listSettingsParameterList.Clear();

            string strErrorMsg = "";

            bResult = objFileHandler.ReadFile(strFilePath, Encoding.Unicode, ref strReadFileData, ref strErrorMsg);

            // When reading fails, an empty file is written so that later reads find one. The
            // result of that write is not checked, and parsing continues with whatever
            // strReadFileData holds; an empty string yields an empty list.
            if (bResult == false)
            {
                objFileHandler.WriteFile(strFilePath, false, Encoding.Unicode, "", ref strErrorMsg);
            }

            // UnFormatSettingsParameterData always returns true, so this method returns true on
            // every shown path.
            bResult = UnFormatSettingsParameterData(strReadFileData, ref listSettingsParameterList);

            if (bResult == false)
            {
                return bResult;
            }

            return true;
        }

        /// <summary>
        /// Does not read the settings file: it only sets bCtrlKeyState to true, leaves every other
        /// field of the caller's struct as it was passed in, and reports success.
        /// </summary>
        public bool GetSwitchHotKeyStatusFromConfig(ref DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES stSwitchHotKeySettings)
        {
            stSwitchHotKeySettings.bCtrlKeyState = true;
            return true;
        }

        /// <summary>
        /// Likewise does not consult the file: it only sets bAltKeyState to true and leaves the
        /// other fields untouched.
        /// </summary>
        public bool GetFileHotKeyStatusFromConfig(ref DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES stFileTransferHotKeySettings)
        {
            stFileTransferHotKeySettings.bAltKeyState = true;
            return true;
        }


        /// <summary>
        /// Lines are split only on "\r\n"; the pattern has no regex metacharacters, so Regex.Split
        /// acts as a literal split, and text that uses a bare "\n" stays one line. Empty and
        /// whitespace-only lines are skipped. Each other line is split on ';': field 0 is the name,
        /// field 1 the value, and any further fields are dropped. For example, "MAXIMIZE;1;x" gives
        /// name "MAXIMIZE" and value "1". Names and values are not trimmed, so " AUTOSTART" never
        /// matches AUTOSTART.
        /// </summary>
        private bool UnFormatSettingsParameterData(string strSettingsParameterData, ref List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            string separator = "\r\n";


            listSettingsParameterList.Clear();

            string[] strArrayData = Regex.Split(strSettingsParameterData, separator);
            foreach (string strEachLineData in strArrayData)
            {

                if (strEachLineData.Trim().Length > 0)
                {
                    char separator2 = ';';

                    string[] strEachLineArrayData = strEachLineData.Split(separator2);

                    T_S_SETTINGS_INFORMATION stSettingsInfo = new T_S_SETTINGS_INFORMATION();
                    // Sets both fields to "", so a line without ';' gets an empty value instead of
                    // null.
                    stSettingsInfo.InitializeSettingsData();

                    int nArrayCount = 0;
                    foreach (string strEachData in strEachLineArrayData)
                    {
                        if (nArrayCount == 0)
                        {
                            stSettingsInfo.strSettingName = strEachData;
                        }

                        if (nArrayCount == 1)
                        {
                            stSettingsInfo.strSettingValue = strEachData;
                        }
                        nArrayCount++;
                    }

                    listSettingsParameterList.Add(stSettingsInfo);
                }
            }

            return true;
        }


        /// <summary>
        /// An empty list is refused before WriteFile is reached. Otherwise the whole file is
        /// rewritten in UTF-16, with false passed as WriteFile's second argument.
        /// </summary>
        public bool SaveSettingsParameterData(string strFilePath, List<T_S_SETTINGS_INFORMATION> listSettingsParameterList)
        {
            FileIOHandler objFileHandler = new FileIOHandler();

            string strWriteData = "";

            if (listSettingsParameterList.Count <= 0)
            {
                return false;
            }

            if (FormatSettingsParameterData(listSettingsParameterList, ref strWriteData) == false)
            {
                Logger.Tracer_Log("Unable to preparte format data to write in settings config file.");
                return false;
            }

            string strErrorMsg = "";

            if (objFileHandler.WriteFile(strFilePath, false, Encoding.Unicode, strWriteData, ref strErrorMsg) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes each entry as name;value followed by "\r\n", which UnFormatSettingsParameterData
        /// reverses exactly as long as names and values contain no ';' or CRLF. For example, the
        /// entries (AUTOSTART,"1") and (MAXIMIZE,"0") give "AUTOSTART;1\r\nMAXIMIZE;0\r\n". Always
        /// returns true.
        /// </summary>
        private bool FormatSettingsParameterData(List<T_S_SETTINGS_INFORMATION> listSettingsParameterList, ref string strSettingsParameterData)
        {
            string strFormatSettingsParameterData = "";

            strSettingsParameterData = "";

            foreach (T_S_SETTINGS_INFORMATION objSettingsParameterInfo in listSettingsParameterList)
            {
                strFormatSettingsParameterData = strFormatSettingsParameterData + objSettingsParameterInfo.strSettingName + ";" + objSettingsParameterInfo.strSettingValue + "\r\n";
            }

            strSettingsParameterData = strFormatSettingsParameterData;

            return true;
        }



        /// <summary>
        /// These are public instance fields, not constants, so each Settings object carries its own
        /// copies and callers can change them. The name fields are the keys stored as field 0 of
        /// each line.
        /// </summary>
        public string STR_SETTINGSFILENAME = "\\DualController\\DualControllerFileSettings.txt";

        public string STR_AUTOSTART = "AUTOSTART";
        public string STR_AUTOUPDATE = "AUTOUPDATE";
        public string STR_HOTKEYOPTION = "HOTKEYOPTION";
        public string STR_FILETRANSFEROPTION = "FILETRANSFEROPTION";
        public string STR_MAXIMIZE = "MAXIMIZE";
        public string STR_FIRSTLAUNCH = "APPFIRSTLAUNCH";

        /// <summary>
        /// Holds one parsed line of the settings file. Because it is a struct, every read from the
        /// list returns a copy, which is why updates assign a whole new value.
        /// </summary>
        public struct T_S_SETTINGS_INFORMATION
        {
            public string strSettingName;
            public string strSettingValue;

            public bool InitializeSettingsData()
            {
                this.strSettingName = "";
                this.strSettingValue = "";
                return true;
            }
        }

    }
}
