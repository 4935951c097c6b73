/*
 * Keeps a file of pairing keys for sub PCs and issues four-digit PINs.
 * InitializeAuthenticationPath sets the path under the public Documents folder, and
 * CreatePairingKeyHistoryFile makes sure the file exists and leaves a closed stream in
 * m_objAuthenticationFile. Every later method starts by closing that stream, so both must run
 * before any other call. Each entry is stored as one line of encrypted "host;key" text ended by
 * CRLF. WritePairingKeyInfo appends a line, ReadPairingKeyInfo decrypts all lines into
 * m_listPairingInfo, FindKey reloads that list and looks up a host, and DeleteLine rewrites the
 * file with only the lines its filter keeps.
 */
using System;
using Dual_Controller.Win32APIPorting;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Dual_Controller.Authentication
{
    //Sub PC Authentication manager
    public class AuthenticationManager
    {
        /// <summary>
        /// One pairing entry: a host name and its key, written to the file as text and parsed as an
        /// integer by FindKey.
        /// </summary>
        public struct T_PARING_KEY_INFO
        {
            public String m_strHostName;
            public String m_strValue;
            /// <summary>
            /// Resets both fields to empty strings rather than null.
            /// </summary>
            public void Clear()
            {
                m_strHostName = "";
                m_strValue = "";
            }
        };

        /// <summary>
        /// Number of digits GeneratePIN returns.
        /// </summary>
        private const int PIN_LENGTH = 4;
        private const int CSIDL_COMMON_DOCUMENTS = 0x2E;

        /// <summary>
        /// Filled by ReadPairingKeyInfo. It is cleared at the start of each read and of DeleteLine,
        /// so it holds only what the latest read found.
        /// </summary>
        private List<T_PARING_KEY_INFO> m_listPairingInfo = new List<T_PARING_KEY_INFO>();
        /// <summary>
        /// Closed after each use and reopened on the same path by each method; the Close at the
        /// start of each method needs it to be non-null.
        /// </summary>
        private FileStream m_objAuthenticationFile;
        /// <summary>
        /// Empty until InitializeAuthenticationPath runs.
        /// </summary>
        private string m_strAuthenticationKeyPath = "";
        /// <summary>
        /// Encrypts each line before it is written and decrypts it when it is read.
        /// </summary>
        EncryptDecryptAuthPin m_objEncryptDecryptAuthPin = new EncryptDecryptAuthPin(); 

        public void InitializeAuthenticationPath()
        {
            // SHGetFolderPath writes into this buffer without a length argument, so it must hold
            // MAX_PATH characters.
            StringBuilder strBuilder = new StringBuilder(Win32API.MAX_PATH);
            int nCSIDL = CSIDL_COMMON_DOCUMENTS;

            //Get the public document directory path
            Win32API.SHGetFolderPath(IntPtr.Zero, nCSIDL, IntPtr.Zero, 0, strBuilder);

            // Gives <public Documents>\DualController\AuthenticationInfo.txt. The DualController
            // folder is not created here, so opening the file fails with
            // DirectoryNotFoundException if the folder is missing.
            m_strAuthenticationKeyPath = strBuilder + @"\DualController\"+"AuthenticationInfo.txt";
        }

        /// <summary>
        /// Returns a four-digit string taken from a cryptographic random generator. Leading zeros
        /// are kept, so "0042" is a possible result.
        /// </summary>
        public string GeneratePIN()
        {
            const string CHARACTER = "0123456789";
            int numChars = CHARACTER.Length;
            char[] pinCharacter = new char[PIN_LENGTH];
            byte[] randomByte = new byte[1];
            // This is the largest multiple of 10 not above 256: 256 - 256 % 10 = 256 - 6 = 250.
            // Bytes 250 to 255 are rejected, so each digit comes from exactly 25 byte values and
            // no digit is favoured.
            int nLimit = 256 - (256 % numChars);

            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                for (int i = 0; i < PIN_LENGTH; i++)
                {
                    // Draws again until the byte is below the limit. For example, 253 is rejected,
                    // while 137 is kept and gives 137 % 10 = 7, the digit '7'.
                    do
                    {
                        random.GetBytes(randomByte);
                    } while (randomByte[0] >= nLimit);

                    pinCharacter[i] = CHARACTER[randomByte[0] % numChars];
                }
            }

            String pin = new String(pinCharacter);

            return pin;
        }

        /// <summary>
        /// Creates the file if it is missing and leaves any existing content alone. The stream left
        /// here is already closed, and later methods close it again before reopening.
        /// </summary>
        public void CreatePairingKeyHistoryFile()
        {
            m_objAuthenticationFile = new FileStream(m_strAuthenticationKeyPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            m_objAuthenticationFile.Close();
        }

        /// <summary>
        /// Appends one entry as a single encrypted line and never rewrites existing lines, so the
        /// same host can appear several times. FindKey then uses the last one.
        /// </summary>
        public void WritePairingKeyInfo(T_PARING_KEY_INFO i_strPairingKey)
        {
            //Connection key naming 
            //<Host Name ; Connection Key>
            String strFileData = "";
            String strEncryptFileData = "";

            // Closes the stream left by an earlier call so the file can be reopened in append
            // mode.
            m_objAuthenticationFile.Close();

            m_objAuthenticationFile = new FileStream(m_strAuthenticationKeyPath, FileMode.Append, FileAccess.Write);
            if (FileStream.Null != m_objAuthenticationFile)
            {
                // A ';' inside the host name or key gives more than two fields after decryption,
                // and both readers skip such a line.
                strFileData = i_strPairingKey.m_strHostName + ";" + i_strPairingKey.m_strValue;
                strEncryptFileData = m_objEncryptDecryptAuthPin.EncryptString(strFileData);
                // The CRLF is added after encryption, so it separates lines and is never part of
                // the encrypted text.
                strEncryptFileData = strEncryptFileData + "\r\n";

                // Closing the writer flushes the line and also closes m_objAuthenticationFile.
                StreamWriter streamWriter = new StreamWriter(m_objAuthenticationFile);
                streamWriter.Write(strEncryptFileData);
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Reads the whole file into memory, truncates it, then writes back the lines the filter
        /// keeps. The cached list is emptied and not refilled, so a later FindKey reloads it from
        /// disk.
        /// </summary>
        public void DeleteLine(String i_strHostName, String i_strKey)
        {
            String strFileData = "";
            String strDecryptFileData = "";
            m_listPairingInfo.Clear();

            m_objAuthenticationFile.Close();

            // With OpenOrCreate, a missing file is created here and reads as empty text.
            m_objAuthenticationFile = new FileStream(m_strAuthenticationKeyPath, FileMode.OpenOrCreate, FileAccess.Read);
            if (FileStream.Null != m_objAuthenticationFile)
            {
                StreamReader streamReader = new StreamReader(m_objAuthenticationFile);
                strFileData = streamReader.ReadToEnd();
                streamReader.Close();
                m_objAuthenticationFile.Close();

                String strData = "";
                // The file stays empty from here until the kept lines are written below.
                File.WriteAllText(m_strAuthenticationKeyPath, strData);

                // Reopened for writing at position 0 of the now empty file.
                m_objAuthenticationFile = new FileStream(m_strAuthenticationKeyPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter streamWriter = new StreamWriter(m_objAuthenticationFile);

                if (strFileData != "" && strFileData.Length > 0)
                {
                    String STR_END_OF_LINE = "\r\n";
                    // The text ends with CRLF, so the last element of the split is empty; the
                    // check below skips it along with any blank lines.
                    String[] readText = Regex.Split(strFileData, STR_END_OF_LINE);

                    String strTemp = "";
                    for (int i = 0; i < readText.Length; i++)
                    {
                        if (readText[i] == "")
                        {
                            continue;
                        }

                        // A damaged line, such as one cut short, does not decrypt and is dropped
                        // like any other line that does not give two fields.
                        try
                        {
                            strDecryptFileData = m_objEncryptDecryptAuthPin.DecryptString(readText[i]);
                        }
                        catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
                        {
                            continue;
                        }

                        char strDelimiter = ';';
                        String[] strFields = strDecryptFileData.Split(strDelimiter);

                        if (strFields.Length == 2)
                        {
                            if ((strFields[0].CompareTo(i_strHostName) != 0) && (strFields[1].CompareTo(i_strKey) != 0))
                            {
                                // The original encrypted text is copied back, so kept entries are
                                // not encrypted a second time.
                                strTemp = strTemp + readText[i] + STR_END_OF_LINE;
                            }
                        }
                    }
                    streamWriter.Write(strTemp);
                }
                streamWriter.Close();
                m_objAuthenticationFile.Close();
            }
        }

        /// <summary>
        /// Replaces m_listPairingInfo with every line that decrypts to exactly two fields.
        /// FileMode.Open throws FileNotFoundException if the file is missing, so
        /// CreatePairingKeyHistoryFile must have run first.
        /// </summary>
        public void ReadPairingKeyInfo()
        {
            String strFileData = "";
            String strDecryptFileData = "";
            m_listPairingInfo.Clear();
            m_objAuthenticationFile.Close();
            m_objAuthenticationFile = new FileStream(m_strAuthenticationKeyPath, FileMode.Open, FileAccess.Read);
            if (FileStream.Null != m_objAuthenticationFile)
            {
                StreamReader streamReader = new StreamReader(m_objAuthenticationFile);
                strFileData = streamReader.ReadToEnd();

                if (strFileData != "" && strFileData.Length > 0)
                {
                    String STR_END_OF_LINE = "\r\n";
                    // The trailing CRLF leaves an empty last element, which the check below skips.
                    String[] readText = Regex.Split(strFileData, STR_END_OF_LINE);

                    for (int i = 0; i < readText.Length; i++)
                    {

                        if (readText[i] == "")
                        {
                            continue;
                        }

                        //Decrypt file line and retrieve; a damaged line is skipped
                        try
                        {
                            strDecryptFileData = m_objEncryptDecryptAuthPin.DecryptString(readText[i]);
                        }
                        catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
                        {
                            continue;
                        }

                        char strDelimiter = ';';
                        String[] strFields = strDecryptFileData.Split(strDelimiter);

                        // Only lines with exactly one ';' are loaded. Repeated entries for a host
                        // are all kept, in file order.
                        if (strFields.Length == 2)
                        {
                            T_PARING_KEY_INFO listElement;

                            listElement.m_strHostName = strFields[0];
                            listElement.m_strValue = strFields[1];
                            m_listPairingInfo.Add(listElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the file on every call, then scans every entry. The loop does not stop at a
        /// match, so when a host appears more than once the last line wins. If no entry matches,
        /// io_KeyName is left unchanged and false is returned.
        /// </summary>
        public bool FindKey(String i_strHostName, ref int io_KeyName)
        {
            bool bRetValue = false;

            ReadPairingKeyInfo();

            String strTempKey;
            for (int i = 0; i < m_listPairingInfo.Count; i++)
            {
                if (m_listPairingInfo.ElementAt(i).m_strHostName.CompareTo(i_strHostName) == 0)
                {
                    strTempKey = m_listPairingInfo.ElementAt(i).m_strValue;
                    // Int32.Parse throws FormatException when the stored key is not a whole
                    // number. A PIN such as "0042" parses to 42 and loses its leading zeros.
                    io_KeyName = Int32.Parse(strTempKey);
                    bRetValue = true;
                }
            }
            return bRetValue;
        }
    }
}
