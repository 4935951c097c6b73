/*
 * Stores the list of auto-start sub PCs in an encrypted text file under the public Documents
 * folder and reads it back. Each record becomes the line "ip;OsType;host;uniqueID", encrypted and
 * ended by CRLF. WriteAutoStartSubPCInfo formats the list through FormatAutoStartListData and
 * writes it with FileIOHandler. ReadAutoStartSubPCInfo reads the file and parses it into the
 * caller's list through UnFormatAutoStartListData. CreateDirectory records a folder name that
 * CreateAutoStartSubPCInfo and CreatePreviousModeDCInfoFile use to create empty files, so it has
 * to run first; the read and write methods take their folder from m_strFileName instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dual_Controller.Win32APIPorting;
using System.Windows.Forms;
using System.IO;
using Dual_Controller.Authentication;
using System.Text.RegularExpressions;
using DualController.FileIOHadlerImpl;

namespace Dual_Controller.ConnecManager
{
    public class InformationManager
    {
        /// <summary>
        /// Folder ID of the public Documents folder, passed to SHGetFolderPath.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 0x2E;

        /// <summary>
        /// Relative path used by both the read and write methods. It begins with a backslash so it
        /// can be appended directly to the Documents path.
        /// </summary>
        private string m_strFileName= @"\DualController\AutoStartSubPCInfo.txt";
        private EncryptDecryptAuthPin m_objEncryptDecryptAuthPin = new EncryptDecryptAuthPin();
        private FileIOHandler m_objFileIOHandler = new FileIOHandler();

        private DirectoryInfo DCInformationFolder;
        /// <summary>
        /// Set by CreateDirectory and used by both Create...File methods; it is null until
        /// CreateDirectory runs.
        /// </summary>
        private String DCInfoDirectoryName;
        private String m_strAutoStartSubPCInfoFilePath;
        private String m_strAutoStartMainPCInfoFilePath;
        private String m_strDCPreviousModeFileInfo;
        private FileStream m_objSubPCInfoFileHandler;
        private FileStream m_objMainPCInfoFileHandler;
        private FileStream m_objPreviousModeInfo;

        /// <summary>
        /// One auto-start record. Its four fields are written in this order, separated by ';'.
        /// </summary>
        public struct T_S_AUTOSTART_INFO
        {
            public string subPCIPAddress;
            public int OsType;
            public string strHostName;
            public string strUniqueID;
            public void Clear()
            {
            }
        };

        /// <summary>
        /// Creates &lt;public Documents&gt;\&lt;name&gt;\FileTransferData, and the &lt;name&gt;
        /// folder with it, if they are missing. Any exception, including a failed folder lookup, is
        /// swallowed, so the caller cannot tell whether the folder now exists.
        /// </summary>
        public void CreateDirectory(String i_strDirectoryName)
        {
            DCInfoDirectoryName = i_strDirectoryName;
            StringBuilder strBuilder = new StringBuilder(Win32API.MAX_PATH);
            try
            {
                Win32API.SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero,Win32API.SHGFP_TYPE_CURRENT, strBuilder);
                string strDirectory = strBuilder + @"\" + i_strDirectoryName + @"\FileTransferData";
                DCInformationFolder = new DirectoryInfo(strDirectory);
                if (Directory.Exists(strDirectory))
                {
                    return;
                }
                else
                {
                    DCInformationFolder.Create();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Creates the file empty if it is missing and closes the handle at once. It depends on the
        /// folder from CreateDirectory existing, and the result of the path lookup is not checked.
        /// </summary>
        public void CreateAutoStartSubPCInfo()
        {
            StringBuilder strBuilder = new StringBuilder(Win32API.MAX_PATH);
            Win32API.SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, Win32API.SHGFP_TYPE_CURRENT, strBuilder);

            m_strAutoStartSubPCInfoFilePath = strBuilder + @"\" + DCInfoDirectoryName + @"\AutoStartSubPCInfo.txt";
            // OpenOrCreate leaves existing content untouched.
            m_objSubPCInfoFileHandler = new FileStream(m_strAutoStartSubPCInfoFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            m_objSubPCInfoFileHandler.Close();
        }

        public void CreatePreviousModeDCInfoFile()
        {
            StringBuilder strBuilder = new StringBuilder(Win32API.MAX_PATH);
            Win32API.SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DOCUMENTS, IntPtr.Zero, Win32API.SHGFP_TYPE_CURRENT, strBuilder);

            // Built the same way as the sub PC file path, in the folder named by CreateDirectory.
            m_strDCPreviousModeFileInfo = strBuilder + @"\" + DCInfoDirectoryName + @"\DCPreviousModeInfo.txt";
            m_objPreviousModeInfo = new FileStream(m_strDCPreviousModeFileInfo, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            m_objPreviousModeInfo.Close();
        }

        //This API is to write the forwarded AutoStart data to AutoStart file
        public bool WriteAutoStartSubPCInfo(List<T_S_AUTOSTART_INFO> listAutoStartData,
                                            ref string strErrorMsg)
        {
            // Returns false with strErrorMsg set when formatting or writing fails. The folder is
            // created first so the write does not fail on a missing directory.
            FileIOHandler objFileIOHandler = new FileIOHandler();

            string strAutoStartData = "";
            string strFilePath = "";
            string strDocumentFolderPath = "";
            strErrorMsg = "";

            objFileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strDocumentFolderPath);
            strFilePath = strDocumentFolderPath + m_strFileName;

            if (Directory.Exists(Path.GetDirectoryName(strFilePath)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
            }

            if (listAutoStartData.Count < 0)
            {
                return false;
            }

            // An empty list formats to an empty string, which is still written, leaving the file
            // with no records.
            if (FormatAutoStartListData(listAutoStartData, ref strAutoStartData) == false)
            {
                strErrorMsg = "Unable to preparte format data to write History data.";
                return false;
            }

            // The lines are written as UTF-16 through Encoding.Unicode, the same encoding
            // ReadAutoStartSubPCInfo uses to read them.
            if (objFileIOHandler.WriteFile(strFilePath, false, Encoding.Unicode, strAutoStartData, ref strErrorMsg) == false)
            {
                // Replaces whatever message WriteFile put into strErrorMsg.
                strErrorMsg = "Unable to write format data to file.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one encrypted line per record, in list order, each ended by CRLF. For example,
        /// subPCIPAddress ip, OsType 2, strHostName PC1 and strUniqueID U1 give the plain text
        /// "ip;2;PC1;U1" before encryption. A ';' inside a field shifts the later fields when the
        /// line is read back.
        /// </summary>
        public bool FormatAutoStartListData(List<T_S_AUTOSTART_INFO> listCanvasData, ref string strAutoStartData)
        {
            string strFileData = "";
            strAutoStartData = "";
            //For decrypt to retrieve the ip in mainpcmanager
            String strFileString, strEncrytpFileString;

            foreach (T_S_AUTOSTART_INFO listElement in listCanvasData)
            {
                strFileString = "";
                strEncrytpFileString = "";
                // OsType is written as its decimal text.
                strFileString = listElement.subPCIPAddress+";"+listElement.OsType+";" + listElement.strHostName+";" + listElement.strUniqueID;
                strEncrytpFileString = m_objEncryptDecryptAuthPin.EncryptString(strFileString);
                strFileData += strEncrytpFileString + "\r\n";
            }

            strAutoStartData = strFileData;

            return true;
        }

        //This API is to read AutoStart data from AutoStart file
        public bool ReadAutoStartSubPCInfo(ref List<T_S_AUTOSTART_INFO> listAutoStartData,
                                           ref string strErrorMsg)
        {
            // The caller's list is cleared before anything else, so it stays empty on every false
            // return. strErrorMsg then holds either ReadFile's message or "File Does not Exist".
            List<T_S_AUTOSTART_INFO> listLocalAutoStartData = new List<T_S_AUTOSTART_INFO>();
            string strAutoStartData = "";
            string strFilePath = "";
            strErrorMsg = "";

            listLocalAutoStartData.Clear();
            listAutoStartData.Clear();

            bool bReadStatus = true;

            m_objFileIOHandler.GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strFilePath);
            // Same path as the one WriteAutoStartSubPCInfo writes to.
            strFilePath += m_strFileName;

            //Check if file exists
            if (File.Exists(strFilePath))
            {
                //Get latest auto start information from file
                bReadStatus = m_objFileIOHandler.ReadFile(strFilePath, Encoding.Unicode, ref strAutoStartData, ref strErrorMsg);
                if (bReadStatus == false)
                {
                    return bReadStatus;
                }

                // The text is parsed into a local list first, so the caller's list is filled only
                // after the whole file has parsed.
                bReadStatus = UnFormatAutoStartListData(strAutoStartData, ref listLocalAutoStartData);
                if (bReadStatus == false)
                {
                    return bReadStatus;
                }

                //Copy the local data to the output list
                foreach (T_S_AUTOSTART_INFO listElement in listLocalAutoStartData)
                {
                    // Each record is copied field by field into the caller's list.
                    T_S_AUTOSTART_INFO list = new T_S_AUTOSTART_INFO();
                    list.subPCIPAddress = listElement.subPCIPAddress;
                    list.OsType = listElement.OsType;
                    list.strHostName = listElement.strHostName;
                    list.strUniqueID = listElement.strUniqueID;
                    listAutoStartData.Add(list);
                }
            }
            else
            {
                strErrorMsg = "File Does not Exist";
                return false;
            }

            return true;
        }


        /// <summary>
        /// Parses each non-blank line by decrypting it, splitting it at ';' and assigning fields by
        /// position. Extra fields are ignored, and missing ones keep their defaults (null strings
        /// and OsType 0). Nothing here catches a decrypt or number failure, so one bad line ends
        /// the call with an exception.
        /// </summary>
        public bool UnFormatAutoStartListData(string strAutoStartData,
                                              ref List<T_S_AUTOSTART_INFO> listCanvasInfo)
        {
            listCanvasInfo.Clear();
            string STR_END_OF_LINE = "\r\n";
            string strFileData = "";

            // The trailing CRLF produces an empty last element, which the Trim check below skips.
            string[] strFileLines = Regex.Split(strAutoStartData, STR_END_OF_LINE);
            foreach (string fileLine in strFileLines)
            {
                if (fileLine.Trim().Length > 0)
                {
                    strFileData = m_objEncryptDecryptAuthPin.DecryptString(fileLine);

                    char strDelimiter = ';';
                    string[] strFields = strFileData.Split(strDelimiter);

                    T_S_AUTOSTART_INFO listElement = new T_S_AUTOSTART_INFO();
                    listElement.Clear();

                    int nCount = 0;
                    foreach (string strField in strFields)
                    {
                        if (nCount == 0)
                        {
                            listElement.subPCIPAddress = strField;
                        }
                        if (nCount == 1)
                        {
                            // Convert.ToInt32 throws FormatException on non-numeric text,
                            // including an empty field.
                            listElement.OsType = Convert.ToInt32(strField);
                        }
                        if (nCount == 2)
                        {
                            listElement.strHostName = strField;
                        }
                        if (nCount == 3)
                        {
                            listElement.strUniqueID = strField;
                        }

                        nCount++;
                    }

                    listCanvasInfo.Add(listElement);
                }
            }

            return true;
        }


    }
}
