/*
 * Wraps text file reading and writing, registry access, file version lookup, shell folder lookup
 * and folder creation behind methods that return a bool instead of throwing; most also report
 * problems through a ref error string. Registry reads work as a pair: ReadRegistryPath opens a key
 * under a chosen hive, and the caller passes that key to ReadRegistrySubkeyValue or
 * ReadRegistrySubkeyValueForText, which close it when they finish, so the key cannot be reused
 * afterwards. The write and delete helpers act only on the current-user hive and reopen their key
 * on each call. The class has no fields, so nothing is carried between calls.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Win32;
using Dual_Controller.Win32APIPorting;
using System.Windows;
using System.Windows.Forms;

namespace DualController.FileIOHadlerImpl
{
    public class FileIOHandler
    {
        /// <summary>
        /// Selects the root hive for the registry helpers. ReadRegistryPath acts on eCURRENTUSER
        /// and eLOCALMACHINE32, and the write and delete helpers act only on eCURRENTUSER. Any
        /// other value leaves a null key or skips the write.
        /// </summary>
        public enum eREGPATH
        {
            eNONE = 0,
            eCURRENTUSER,
            eLOCALMACHINE32,
            eLOCALMACHINe64,
        }

        /// <summary>
        /// Reads the whole file as text and returns it in strFileData with every line ended by
        /// CRLF, whatever terminator the file used. For example "a\nb" comes back as "a\r\nb\r\n",
        /// and an empty file gives "". A byte order mark in the file overrides encodingFormat,
        /// because this StreamReader constructor detects one. If reading fails partway, strFileData
        /// keeps the lines gathered before the failure.
        /// </summary>
        public bool ReadFile(string strFilePath, Encoding encodingFormat, ref string strFileData, ref string strErrorMsg)
        {
            strFileData = "";
            strErrorMsg = "";

            bool status = true;

            /* open file with required format */
            StreamReader oStreamReader = null;
            try
            {
                oStreamReader = new StreamReader(strFilePath, encodingFormat);

                Int32 lineCnt = 0;
                string strLineData = "";

                strLineData = oStreamReader.ReadLine();
                while (strLineData != null)
                {
                    lineCnt += 1;

                    strFileData += (strLineData + "\r\n");

                    strLineData = "";
                    strLineData = oStreamReader.ReadLine();
                }

                // Closing here and again in finally does no harm, because a second Close does
                // nothing further. The finally call is what releases the file on the exception
                // paths.
                oStreamReader.Close();
            }
            catch (NullReferenceException ex)
            {
                strErrorMsg = "Unbale to create file stream reader object:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.Message);
                status = false;
            }
            catch (FileNotFoundException ex)
            {
                strErrorMsg = "Unbale to find file at given location dut to:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.Message);
                status = false;
            }
            catch
            {
                // This branch is reached for any other failure, such as a missing directory
                // (DirectoryNotFoundException is not a FileNotFoundException), denied access or an
                // invalid path. The exception detail is dropped.
                strErrorMsg = "Unbale to open or read file due to fatal error occurance.";
                status = false;
            }
            finally
            {
                if (oStreamReader != null)
                    oStreamReader.Close();

            }

            return status;
        }

        /// <summary>
        /// Writes strFileData in the given encoding, appending when bAppend is true and overwriting
        /// otherwise. The file is created if it is missing, but its folder is not. Disposing the
        /// writer at the end of the using block flushes the text before the method returns true.
        /// </summary>
        public bool WriteFile(string strFilePath, bool bAppend, Encoding encodingFormat, string strFileData, ref string strErrorMsg)
        {
            strErrorMsg = "";

            bool status = true;
            try
            {
                StreamWriter oStreamWriter = new StreamWriter(strFilePath, bAppend, encodingFormat);
                using (oStreamWriter)
                {
                    oStreamWriter.Write(strFileData);
                }

                /* Close file - done within using scope */
            }
            catch (NullReferenceException ex)
            {
                strErrorMsg = "Unbale to create file stream writer object:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.Message);
                status = false;
            }
            catch (FileNotFoundException ex)
            {
                strErrorMsg = "Unbale to find file at given location dut to:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.Message);
                status = false;
            }
            catch
            {
                // Write failures such as a missing folder or denied access also land here, with
                // the exception detail dropped.
                strErrorMsg = "Unbale to open or read file due to fatal error occurance.";
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Opens strRegSubKeyPath read-only under the chosen hive and hands it back in regKey. The
        /// caller then owns the key and must close it, normally by passing it to one of the
        /// ReadRegistrySubkeyValue methods. The method returns true even when the key is missing,
        /// so callers must test regKey for null or strErrorMsg for text.
        /// </summary>
        public bool ReadRegistryPath(eREGPATH eMainRegKeyPath, string strRegSubKeyPath, ref RegistryKey regKey, ref string strErrorMsg)
        {
            regKey = null;
            strErrorMsg = "";

            if (eREGPATH.eLOCALMACHINE32 == eMainRegKeyPath)
            {
                regKey = Registry.LocalMachine.OpenSubKey(strRegSubKeyPath);

                if (regKey == null)
                {
                    strErrorMsg = "Unable to open eREGPATH.eLOCALMACHINE32 provided registry key path:{0}";
                    strErrorMsg = String.Format(strErrorMsg, strRegSubKeyPath);
                }
            }
            else if (eREGPATH.eCURRENTUSER == eMainRegKeyPath)
            {
                regKey = Registry.CurrentUser.OpenSubKey(strRegSubKeyPath);

                if (regKey == null)
                {
                    strErrorMsg = "Unable to open eREGPATH.eCURRENTUSER provided registry key path:{0}";
                    strErrorMsg = String.Format(strErrorMsg, strRegSubKeyPath);
                }
            }

            return true;
        }

        /// <summary>
        /// Looks for a direct child of regKey named strSubKeyName, reads the value strKeyName from
        /// it, and closes both the child and regKey itself. The name match uses ==, which is
        /// case-sensitive even though registry names are not, so a differently cased name gives "".
        /// A value that is not a string, such as a DWORD, becomes null through the as cast, and so
        /// does a missing value.
        /// </summary>
        public bool ReadRegistrySubkeyValue(RegistryKey regKey, string strSubKeyName, string strKeyName, ref string strKeyValue, ref string strErrorMsg)
        {
            strKeyValue = "";
            strErrorMsg = "";

            // A null key, as left by a failed ReadRegistryPath, still returns true; only
            // strErrorMsg shows the miss.
            if (regKey == null)
            {
                strErrorMsg = "Main key is null. Unable to find value for key name:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, strKeyName);
                return true;
            }

            foreach (string strSubKeyNameToExtract in regKey.GetSubKeyNames())
            {
                if (strSubKeyName == strSubKeyNameToExtract)
                {
                    /* extract subkey value and store it here*/
                    RegistryKey currentKey = regKey.OpenSubKey(strSubKeyName);
                    strKeyValue = currentKey.GetValue(strKeyName) as string;

                    currentKey.Close();
                }
            }

            /* close root key */
            regKey.Close();

            return true;
        }

        /// <summary>
        /// Runs the same search as ReadRegistrySubkeyValue, but turns any value kind into text with
        /// ToString, so a DWORD of 5 becomes "5". A missing value leaves strKeyValue as "". It
        /// stops at the first matching subkey and also closes regKey before returning.
        /// </summary>
        public bool ReadRegistrySubkeyValueForText(RegistryKey regKey, string strSubKeyName, string strKeyName, ref string strKeyValue, ref string strErrorMsg)
        {
            strKeyValue = "";
            strErrorMsg = "";

            if (regKey == null)
            {
                strErrorMsg = "Main key is null. Unable to find value for key name:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, strKeyName);
                return true;
            }

            foreach (string strSubKeyNameToExtract in regKey.GetSubKeyNames())
            {
                if (strSubKeyName == strSubKeyNameToExtract)
                {
                    /* extract subkey value and store it here*/
                    RegistryKey currentKey = regKey.OpenSubKey(strSubKeyName);

                    object key_value = null;
                    key_value = currentKey.GetValue(strKeyName);

                    if (key_value != null)
                    {
                        strKeyValue = key_value.ToString();
                    }

                    currentKey.Close();
                    break;
                }
            }

            /* close root key */
            regKey.Close();

            return true;
        }

        /// <summary>
        /// Creates or opens strRegKeyPath under the current-user hive with write access and stores
        /// strKeyValue as a string value named strKeyName, replacing any earlier value of that
        /// name. Any other hive skips the write but still returns true. Exceptions such as denied
        /// access return false with the full exception text.
        /// </summary>
        public bool WriteRegistrykeyValue(eREGPATH eMainRegKeyPath, string strRegKeyPath, string strKeyName, string strKeyValue, ref string strErrorMsg)
        {
            strErrorMsg = "";
            try
            {
                RegistryKey objRegkey = null;

                if (eMainRegKeyPath == eREGPATH.eCURRENTUSER)
                {
                      objRegkey = Registry.CurrentUser.CreateSubKey(strRegKeyPath);

                    if (objRegkey != null)
                    {
                        objRegkey.SetValue(strKeyName, strKeyValue);
                    }
                    if (objRegkey != null)
                    {
                        objRegkey.Close();
                    }
                }

            }
            catch (System.Exception ex)
            {
                strErrorMsg = "WriteRegistrykeyValue failed with error message:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.ToString());
                return false;
            }

            return true;

        }

        /// <summary>
        /// Works like WriteRegistrykeyValue, except the value is an Int32, which SetValue stores as
        /// a DWORD. ReadRegistrySubkeyValueForText reads it back as text, while
        /// ReadRegistrySubkeyValue would give null for it.
        /// </summary>
        public bool WriteRegistrykeyValueForText(eREGPATH eMainRegKeyPath, string strRegKeyPath, string strKeyName, Int32 strKeyValue, ref string strErrorMsg)
        {
            strErrorMsg = "";
            try
            {
                RegistryKey objRegkey = null;

                if (eMainRegKeyPath == eREGPATH.eCURRENTUSER)
                {
                     objRegkey = Registry.CurrentUser.CreateSubKey(strRegKeyPath);

                    if (objRegkey != null)
                    {
                        objRegkey.SetValue(strKeyName, strKeyValue);
                    }
                    if (objRegkey != null)
                    {
                        objRegkey.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "WriteRegistrykeyValueForText failed with error message:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.ToString());
                return false;
            }

            return true;

        }

        /// <summary>
        /// Opens the current-user key with write access and deletes the value strKeyName. A missing
        /// key returns true without doing anything. A missing value makes DeleteValue throw, which
        /// is caught and reported as false.
        /// </summary>
        public bool DeleteRegistrykeyValue(eREGPATH eMainRegKeyPath, string strRegKeyPath, string strKeyName, string strKeyValue, ref string strErrorMsg)
        {
            strErrorMsg = "";
            try
            {
                RegistryKey objRegkey = null;

                if (eMainRegKeyPath == eREGPATH.eCURRENTUSER)
                {
                    objRegkey = Registry.CurrentUser.OpenSubKey(strRegKeyPath, true);

                    if (objRegkey != null)
                    {
                        objRegkey.DeleteValue(strKeyName);

                    }
                }
                
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "DeleteRegistrykeyValue failed with error message:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.ToString());
                return false;
            }

            return true;

        }

        /// <summary>
        /// Fills the description, product name, and major and minor file version from the file's
        /// version resource. A missing file is not an error: the method returns true with empty
        /// strings and zeros. The two string outputs can be null when the resource lacks those
        /// fields, and only an exception from the lookup gives false.
        /// </summary>
        public bool GetFileAttributeDetails(string strFilePath, ref string strFileNameDesc, ref string strProductName, ref Int32 nMajorVersion, ref Int32 nMinorVersion)
        {
            strFileNameDesc = "";
            strProductName = "";
            nMajorVersion = 0;
            nMinorVersion = 0;

            bool status = true;
            try
            {
                if (File.Exists(strFilePath) == true)
                {
                    FileAttributes fileAttributes = File.GetAttributes(strFilePath);

                    //get the file version
                    System.Diagnostics.FileVersionInfo fileVersionInfo =
                    System.Diagnostics.FileVersionInfo.GetVersionInfo(strFilePath);

                    strFileNameDesc = fileVersionInfo.FileDescription;

                    strProductName = fileVersionInfo.ProductName;

                    nMajorVersion = (Int32)fileVersionInfo.FileMajorPart;

                    nMinorVersion = (Int32)fileVersionInfo.FileMinorPart;

                    string strVersion = "" + fileVersionInfo.FileVersion + " " + fileVersionInfo.ProductVersion;

                }
            }
            catch
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Retrieves the specified system folder
        /// </summary>
        /// <param name="eFolderType">Identifies the system folder to retrieve the path for</param>
        /// <param name="strFolderPath">Receives the specified folder path</param>
        /// <returns>Returns true</returns>
        public bool GetWindowsFolderPath(Win32API.eWINDOWSFOLDERPATH eFolderType, ref string strFolderPath)
        {
            bool bStatus = true;

            strFolderPath = "";
           // The enum value is passed to SHGetFolderPath unchanged as the folder identifier, so
           // its members must carry the shell's numeric folder ids.
           Int32 folderid =  (Int32)eFolderType;

            // allocate 256 characters for buffer - SHGetFolderPath won't allow NULL 
            // or empty strings
            var sb = new System.Text.StringBuilder(256);

            // call with null token, use "current" settings and default path (not redirected subpath)
            Win32API.SHGetFolderPath(IntPtr.Zero, folderid,
                IntPtr.Zero, 0, sb);

            strFolderPath = sb.ToString();

            return bStatus;
        }

        /// <summary>
        /// This function creates a directory
        /// </summary>
        /// <param name="strDirPath">Directory/folder path</param>
        /// <returns></returns>
        public bool CreateFolder(string strDirPath, ref string strErrorMsg)
        {
            strErrorMsg = "";

            try
            {
                // An existing folder counts as success and is left as it is.
                if (Directory.Exists(strDirPath))
                {
                    return true;
                }

                //create the directory if it doesn't exist yet
                Directory.CreateDirectory(strDirPath);
            }
            catch (System.Exception ex)
            {
                // CreateDirectory also builds any missing parent folders, so failures here come
                // from causes such as an invalid path or denied access; the full exception text is
                // returned.
                strErrorMsg = "Unable to create directory due to:[{0}]";
                strErrorMsg = String.Format(strErrorMsg, ex.ToString());
                return false;
            }

            return true; 
        }
    }
}
