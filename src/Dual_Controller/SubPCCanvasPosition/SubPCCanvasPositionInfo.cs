using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// customized
using System.Text.RegularExpressions;
using DualController.FileIOHadlerImpl;
using Dual_Controller.Win32APIPorting;
using DualDual_Controller.Common;

namespace Dual_Controller.SubPCCanvasPosition
{
    /// <summary>
    /// Store and Load Information about the position of Canvas
    /// </summary>
    public class SubPCCanvasPositionInfo
    {
        /// <summary>
        /// Structure for Priority Table
        /// </summary>
        public struct PriorityTable
        {
            /// <summary>
            /// Canvas Structure
            /// </summary>
            public string strCanvasName;

            /// <summary>
            /// Sub PC IP Address
            /// </summary>
            public string strSubPCIPAddr;

            /// <summary>
            /// Sub PC OS Type
            /// </summary>
            public DualControllerCommon.T_E_OS_TYPE eSubPCOSType;

            /// <summary>
            /// Priority Of PC
            /// </summary>
            public int priority;

            /// <summary>
            /// to Clear the Object
            /// </summary>
            public void Clear()
            {
                strCanvasName = "";
                strSubPCIPAddr = "";
                eSubPCOSType = DualControllerCommon.T_E_OS_TYPE.eNOOS;
                priority = 0;
            }
        }

        /// <summary>
        /// Structure for Canvas Information
        /// </summary>
        public struct T_S_SUBPCCANVASPOSITION
        {
            /// <summary>
            /// Canvas Name
            /// </summary>
            public string strCanvasName;

            /// <summary>
            /// Sub PC NAme
            /// </summary>
            public string strSubPCName;

            /// <summary>
            /// Sub PC IP Address
            /// </summary>
            public string strSubPCIPAddr;

            /// <summary>
            /// Sub PC Unique Address(Monitor Num at the time of activation)
            /// </summary>
            public string strSubPCUniqueAddr;

            /// <summary>
            /// Canvas Left X position
            /// </summary>
            public double nSubPCCanvasLeft;

            /// <summary>
            /// Canvas Left Top position
            /// </summary>
            public double nSubPCCanvasTop;

            /// <summary>
            /// Canvas Width
            /// </summary>
            public double nSubPCCanvasWidth;

            /// <summary>
            /// Canvas Height
            /// </summary>
            public double nSubPCCanvasHeight;

            /// <summary>
            /// Toggle button state information
            /// </summary>
            public bool bToggleButtonStatus;

            /// <summary>
            /// Sub PC OS Type
            /// </summary>
            public int eSubPCOSType;

            /// <summary>
            /// State of the Sun PC(Active or Hidden)
            /// </summary>
            public int bIsState;

            /// <summary>
            /// Priority Of PC
            /// </summary>
            public int nSubPCPriority;

            /// <summary>
            /// to Clear the Object
            /// </summary>
            public void Clear()
            {
                strCanvasName = "";
                strSubPCName = "";
                strSubPCIPAddr = "";
                strSubPCUniqueAddr = "";
                nSubPCCanvasLeft = 0.0;
                nSubPCCanvasTop = 0.0;
                nSubPCCanvasWidth = 0.0;
                nSubPCCanvasHeight = 0.0;
                bToggleButtonStatus = false;
                eSubPCOSType = 0;
                bIsState = 0;
                nSubPCPriority = -1;
            }
        }

        /// <summary>
        /// Object of MainWindow
        /// </summary>
        private DualController.MainWindow m_objMainWndInst;

        /// <summary>
        /// File Name
        /// </summary>
        private string m_strFileName = "\\DualController\\SubPCCanvasPositionInfo.txt";

        /// <summary>
        /// File IO Handler Object
        /// </summary>
        private FileIOHandler m_objFileIOHandler = new FileIOHandler();

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="i_objMainWndInst">Instance of MainWindow.xaml.cs</param>
        public SubPCCanvasPositionInfo(DualController.MainWindow i_objMainWndInst)
        {
            m_objMainWndInst = i_objMainWndInst;
        }

        /// <summary>
        /// to Join canvas List data with ';'
        /// </summary>
        /// <param name="listCanvasData"> input list of canvas data</param>
        /// <param name="strCanvasData">joint string</param>
        /// <returns> Format Data</returns>
        public bool FormatCanvasListData(List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasData, ref string strCanvasData)
        {
            string sTemp = "";
            strCanvasData = "";

            // An empty list yields an empty string, which the save path still writes, so an empty
            // file stands for no canvases.
            foreach (T_S_SUBPCCANVASPOSITION ylistCanvasData in listCanvasData)
            {
                // Each record is one line of twelve ';'-separated fields in this fixed order,
                // ending in CRLF, and UnFormatCanvasListData reads them back by position, so the
                // order here and the index constants there must change together. A ';' inside any
                // name or address would shift every later field.
                sTemp = sTemp + ylistCanvasData.strCanvasName + ';' + ylistCanvasData.strSubPCName + ';' + ylistCanvasData.strSubPCIPAddr + ';' + ylistCanvasData.strSubPCUniqueAddr + ';' + ylistCanvasData.nSubPCCanvasLeft + ';' + ylistCanvasData.nSubPCCanvasTop + ';' + ylistCanvasData.nSubPCCanvasWidth + ';' + ylistCanvasData.nSubPCCanvasHeight + ';' + ylistCanvasData.bToggleButtonStatus + ';' + ylistCanvasData.eSubPCOSType + ';' + ylistCanvasData.bIsState + ';' + ylistCanvasData.nSubPCPriority + "\r\n";
            }
            strCanvasData = sTemp;
            return true;
        }

        /// <summary>
        /// to Split string and make List data
        /// </summary>
        /// <param name="strCanvasData">input String</param>
        /// <param name="listCanvasInfo">List of Canvas Positions</param>
        /// <returns>true</returns>
        public bool UnFormatCanvasListData(string strCanvasData, ref List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasInfo)
        {
            // The caller's list is emptied first, so on an exception it holds only the lines
            // parsed before the failure.
            listCanvasInfo.Clear();
            String sDelimiter = "\r\n";
            // Regex.Split treats the delimiter as a pattern. CRLF has no special characters, so it
            // splits only on exact CRLF pairs, and lines ending in a bare LF stay joined.
            String[] sLineArray = Regex.Split(strCanvasData, sDelimiter);
            foreach (String line in sLineArray)
            {
                // Blank or whitespace-only lines, such as the empty piece after the final CRLF,
                // are skipped rather than turned into empty records.
                if (line.Trim().Length > 0)
                {
                    char cDelimiter = ';';
                    String[] sjoinLine = line.Split(cDelimiter);

                    SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION strSubPCCanvasData = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                    // Clear sets the priority to -1, so a line with too few fields keeps -1 as its
                    // priority and empty or zero values for the other missing fields.
                    strSubPCCanvasData.Clear();

                    // Each field is matched to a struct member by its position against the index
                    // constants. Extra fields beyond the known indexes are ignored.
                    int jCount = 0;
                    foreach (String jline in sjoinLine)
                    {
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_CANVASNAME)
                        {
                            strSubPCCanvasData.strCanvasName = jline;
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_SUBPCNAME)
                        {
                            strSubPCCanvasData.strSubPCName = jline;
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_IPADDRESS)
                        {
                            strSubPCCanvasData.strSubPCIPAddr = jline;
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_MONITOR_NUMBER)
                        {
                            strSubPCCanvasData.strSubPCUniqueAddr = jline;
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_POSITION_LEFT)
                        {
                            strSubPCCanvasData.nSubPCCanvasLeft = Convert.ToDouble(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_POSITION_TOP)
                        {
                            strSubPCCanvasData.nSubPCCanvasTop = Convert.ToDouble(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_WIDTH)
                        {
                            strSubPCCanvasData.nSubPCCanvasWidth = Convert.ToDouble(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_HEIGHT)
                        {
                            strSubPCCanvasData.nSubPCCanvasHeight = Convert.ToDouble(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_TOGGLEBUTTONSTATUS)
                        {
                            strSubPCCanvasData.bToggleButtonStatus = Convert.ToBoolean(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_OSTYPE)
                        {
                            strSubPCCanvasData.eSubPCOSType = Convert.ToInt32(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_IS_STATE)
                        {
                            strSubPCCanvasData.bIsState = Convert.ToInt32(jline);
                        }
                        if (jCount == (int)SubPCCanvasPositionConstants.ARRAY_STARTINDEX_PRIORITY)
                        {
                            strSubPCCanvasData.nSubPCPriority = Convert.ToInt32(jline);
                        }
                        jCount++;
                    }
                    listCanvasInfo.Add(strSubPCCanvasData);
                }
            }
            return true;
        }

        /// <summary>
        /// to Recover Information Stored in file
        /// </summary>
        /// <param name="listCanvasData">out list of all Canvas postion getting loaded in the next line</param>
        /// <param name="strErrorMsg">returned error msg</param>
        /// <returns>true or false</returns>
        private bool LoadSubPCCanvasConfigData(ref List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasData, ref string strErrorMsg)
        {
            List<T_S_SUBPCCANVASPOSITION> listCanvasDataFromFile = new List<T_S_SUBPCCANVASPOSITION>();
            string strCanvasData = "";
            string strPublicDocFilePath = "";
            strErrorMsg = "";
            listCanvasDataFromFile.Clear();
            listCanvasData.Clear();
            // making status true to ensure reading any error happens whenever
            // the status of created file and  existing file
            bool bStatus = true;
            // To Get PUblic Document Folder Path
            m_objFileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strPublicDocFilePath);
            // To make the complete path of the file
            strPublicDocFilePath = strPublicDocFilePath + m_strFileName;
            // To Check File already exists
            if (System.IO.File.Exists(strPublicDocFilePath) == true)
            {
                // reading file data if file exists
                bStatus = m_objFileIOHandler.ReadFile(strPublicDocFilePath, ASCIIEncoding.Unicode, ref strCanvasData, ref strErrorMsg);
                if (bStatus == false)
                {
                    return bStatus;
                }
                bStatus = UnFormatCanvasListData(strCanvasData, ref listCanvasDataFromFile);
                if (bStatus == false)
                {
                    return bStatus;
                }
                // replacing granular clean data from reading data
                foreach (T_S_SUBPCCANVASPOSITION data in listCanvasDataFromFile)
                {
                    T_S_SUBPCCANVASPOSITION canvasDataFromFile = new T_S_SUBPCCANVASPOSITION();

                    canvasDataFromFile.strCanvasName = data.strCanvasName;
                    canvasDataFromFile.strSubPCName = data.strSubPCName;
                    canvasDataFromFile.strSubPCIPAddr = data.strSubPCIPAddr;
                    canvasDataFromFile.strSubPCUniqueAddr = data.strSubPCUniqueAddr;
                    canvasDataFromFile.nSubPCCanvasLeft = data.nSubPCCanvasLeft;
                    canvasDataFromFile.nSubPCCanvasTop = data.nSubPCCanvasTop;
                    canvasDataFromFile.nSubPCCanvasWidth = data.nSubPCCanvasWidth;
                    canvasDataFromFile.nSubPCCanvasHeight = data.nSubPCCanvasHeight;
                    canvasDataFromFile.bToggleButtonStatus = data.bToggleButtonStatus;
                    canvasDataFromFile.eSubPCOSType = data.eSubPCOSType;
                    // The state is forced to 0 on every loaded record, so a saved Active or Hidden
                    // state is never restored. All other fields are copied as stored.
                    canvasDataFromFile.bIsState = 0; //clean data
                    canvasDataFromFile.nSubPCPriority = data.nSubPCPriority;
                    listCanvasData.Add(canvasDataFromFile);
                }
            }
            else
            {
                // A missing file is reported as a failure with this message, so on first run
                // callers get false and an empty list.
                strErrorMsg = "File Does not Exist";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save Canvas Positions to File
        /// </summary>
        /// <param name="listCanvasData">list of current SUb PC's</param>
        /// <param name="strErrorMsg">error msg is case of any error</param>
        /// <returns>true or false</returns>
        private bool SaveConfigCanvasData(List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasData, ref string strErrorMsg)
        {
            FileIOHandler objFileIOHandler = new FileIOHandler();
            string strFormatData = "";
            string strFilePath = "";
            string strMyDocPath = "";
            strErrorMsg = "";
            // To Get Public Document Folder Path
            objFileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strMyDocPath);
            // To make complete path of the file
            strFilePath = strMyDocPath + m_strFileName;
            // The file's own folder, the DualController subfolder, is created when missing.
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strFilePath)))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strFilePath));
            }
            // A List count is never negative, so this check never returns.
            if (listCanvasData.Count < 0)
            {
                return false;
            }

            if (FormatCanvasListData(listCanvasData, ref strFormatData) == false)
            {
                strErrorMsg = "Unable to preparte format data to write History data.";
                return false;
            }
            // The false argument is passed to WriteFile, and the data is written as UTF-16 to
            // match the reader.
            if (objFileIOHandler.WriteFile(strFilePath, false, ASCIIEncoding.Unicode, strFormatData, ref strErrorMsg) == false)
            {
                strErrorMsg = "Unable to write format data to file.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get Sub PC Information Stored in file
        /// </summary>
        /// <param name="listCanvasData">out params list of canvas position</param>
        /// <param name="strError">error to be thrown</param>
        /// <returns>ture or false</returns>
        public bool GetSubPCCanvasInfoFromConfigFile(ref List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasData, ref string strError)
        {
            // Cleared here so callers see an empty list even when loading fails before it reaches
            // its own clear.
            listCanvasData.Clear();
            strError = "";
            return LoadSubPCCanvasConfigData(ref listCanvasData, ref strError);
        }

        /// <summary>
        /// to Save the data in file
        /// </summary>
        /// <param name="listCanvasData">the list of canvas data to be saved</param>
        /// <param name="strErrorMsg">error to be thrown</param>
        /// <returns>true or false</returns>
        public bool SaveSubPCCanvasInfoInConfigFile(List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> listCanvasData, ref string strErrorMsg)
        {
            strErrorMsg = "";
            return SaveConfigCanvasData(listCanvasData, ref strErrorMsg);
        }
    }
}
