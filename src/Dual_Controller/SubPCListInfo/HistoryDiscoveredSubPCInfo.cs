/*
 * Saves and loads a list of sub-PC and mobile entries in a Unicode file at
 * DualController\HistoryList.txt under the common documents folder. Each entry is one CRLF line of
 * four ';'-separated fields. The public Get and Save methods reset the error text and pass the
 * work to the private load and save methods. Those methods move text through the format and
 * unformat pair. The header methods forward to the main window, and the discovered-list method
 * only resets its outputs.
 */
namespace Dual_Controller.SubPCListInfo {
  using System;
  using System.IO;
  using System.Text;
  using System.Windows;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Text.RegularExpressions;
  using System.Windows.Controls;
  
  using DualController;
  using DualController.FileIOHadlerImpl;
  using Dual_Controller.Win32APIPorting;

  public class HistoryDiscoveredSubPCInfo {
    public const string m_strSubPCHistoryKey    = "SUBPCHISTORY";
    public const string m_strMobilePCHistoryKey = "MOBILEHISTORY";
    /// <summary>
    /// The field order here matches the column order in the file.
    /// </summary>
    public struct T_S_PCMOBILE_HISTORY {
      public string strSubPCMobileKey;
      public string strSubPCMobileName;
      public string strSubPCMobileIPAddress;
      public string strSubPCMobileUniqueID;

      /// <summary>
      /// Empty strings make any column missing from a short line read as "".
      /// </summary>
      public void Clear() {
        this.strSubPCMobileKey = "";
        this.strSubPCMobileName = "";
        this.strSubPCMobileIPAddress = "";
        this.strSubPCMobileUniqueID = "";
      }
    }
    /// <summary>
    /// This path includes the subfolder; the save method takes the folder back out with
    /// Path.GetDirectoryName.
    /// </summary>
    private string m_strConfigFileName = @"\DualController\HistoryList.txt";
    /// <summary>
    /// The load method uses this shared handler, while the save method creates its own.
    /// </summary>
    private FileIOHandler m_objFileIOHandler = new FileIOHandler();
    private MainWindow    m_objMainWndInst;

    public HistoryDiscoveredSubPCInfo(MainWindow i_objMainWndInst) {
      m_objMainWndInst = i_objMainWndInst;
    }

    /// <summary>
    /// Writes key;name;address;id with CRLF for each entry; for example, one entry with the fields
    /// K, N, A, U gives "K;N;A;U\r\n". An empty list gives "".
    /// </summary>
    public bool FormatHistoryListData(List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strHistoryData) {
      string strLine;

      strLine = "";
      strHistoryData = "";
      foreach(T_S_PCMOBILE_HISTORY objHistory in listHistoryData) {
        strLine = strLine + objHistory.strSubPCMobileKey + ";" + objHistory.strSubPCMobileName + ";" +
                            objHistory.strSubPCMobileIPAddress + ";" + objHistory.strSubPCMobileUniqueID + "\r\n";
      }

      strHistoryData = strLine;
      return(true);
    }
    
    /// <summary>
    /// Clears the list first, unlike UnFormatFileTransferData, which appends. Pieces after the
    /// fourth are dropped, and a line with fewer pieces leaves the rest "". Blank lines are
    /// skipped, and it always returns true.
    /// </summary>
    public bool UnFormatHistoryListData(string strHistoryData, ref List<T_S_PCMOBILE_HISTORY> listHistoryData) {
      listHistoryData.Clear();
      string strPattern   = "\r\n";
      string []strLineArr = Regex.Split(strHistoryData, strPattern);

      foreach(string strLine in strLineArr) {
        if(strLine.Trim().Length <= 0) {
          continue;
        }

        char[]   arrCharSplit = {';'};
        String[] szSplitArr   = strLine.Split(arrCharSplit);

        T_S_PCMOBILE_HISTORY objHistory = new T_S_PCMOBILE_HISTORY();
        objHistory.Clear();
        int nIndex = 0;
        foreach(String szSubStr in szSplitArr) {
          if(nIndex == 0) {
            objHistory.strSubPCMobileKey = szSubStr;
          }
          if(nIndex == 1) {
            objHistory.strSubPCMobileName = szSubStr;
          }
          if(nIndex == 2) {
            objHistory.strSubPCMobileIPAddress = szSubStr;
          }
          if(nIndex == 3) {
            objHistory.strSubPCMobileUniqueID = szSubStr;
          }
          ++nIndex;
        }
        listHistoryData.Add(objHistory);
      }

      return(true);
    }

    /// <summary>
    /// Returns false with "File Does not Exist" when the file is missing, or with the handler's
    /// message when reading fails. Otherwise it copies every parsed entry into the output.
    /// </summary>
    private bool LoadHistoryConfigData(ref List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strErrorMsg) {
      List<T_S_PCMOBILE_HISTORY> listFormattedData = new List<T_S_PCMOBILE_HISTORY>();
      String   szFileName           = "";
      string   strFilePath		  = "";

      strErrorMsg = "";
      listFormattedData.Clear();
      listHistoryData.Clear();
      bool bRetVal = true;

      m_objFileIOHandler.GetWindowsFolderPath(Win32APIPorting.Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strFilePath);
      strFilePath = strFilePath + m_strConfigFileName;
      if(File.Exists(strFilePath)) {
        bRetVal = m_objFileIOHandler.ReadFile(strFilePath, Encoding.Unicode, ref szFileName, ref strErrorMsg);
        if(bRetVal == false) {
          return(bRetVal);
        }

        bRetVal = UnFormatHistoryListData(szFileName, ref listFormattedData);
        if(bRetVal == false) {
          return(bRetVal);
        }

        foreach(T_S_PCMOBILE_HISTORY objSrcHistory in listFormattedData) {
          // The struct is declared without new, so all four fields must be assigned before Add for
          // the value to count as definitely assigned.
          T_S_PCMOBILE_HISTORY objDstHistory;

          objDstHistory.strSubPCMobileKey         = objSrcHistory.strSubPCMobileKey;
          objDstHistory.strSubPCMobileName        = objSrcHistory.strSubPCMobileName;
          objDstHistory.strSubPCMobileIPAddress   = objSrcHistory.strSubPCMobileIPAddress;
          objDstHistory.strSubPCMobileUniqueID    = objSrcHistory.strSubPCMobileUniqueID;  
          listHistoryData.Add(objDstHistory);
        }
      
      } else {
        strErrorMsg = "File Does not Exist";
        return(false);
      }
      return(bRetVal);
    }

    /// <summary>
    /// Creates the DualController folder if needed, then formats the list and overwrites the whole
    /// file. A write failure replaces the handler's message with a fixed text.
    /// </summary>
    private bool SavConfigHistoryData(List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strErrorMsg) {
      FileIOHandler objFileIOHandler = new FileIOHandler();
      string strFilePath  = "", strFormattedData = "";
	  string strTemp      = "";

      strErrorMsg = "";
      
	  objFileIOHandler.GetWindowsFolderPath(Win32APIPorting.Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strTemp);
      strFilePath = strTemp + m_strConfigFileName;
	  
      // STEP 1: CREATE FOLDER AND FILE IF NOT PRESENT
      if(!Directory.Exists(Path.GetDirectoryName(strFilePath))) {
        Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
      }
      
      // STEP 2: WRITE DATA
      if(listHistoryData.Count < 0) { 
        return(false);
      }
      
      if(FormatHistoryListData(listHistoryData, ref strFormattedData) == false) {
        strErrorMsg = "Unable to preparte format data to write History data.";
        return(false);
      }

      // STEP 3: WRITE DATA INTO FILE
      if(objFileIOHandler.WriteFile(strFilePath, false, Encoding.Unicode, strFormattedData, ref strErrorMsg) == false) {
        strErrorMsg = "Unable to write format data to file.";
        return(false);
      }
      
      return(true);
	}

    /// <summary>
    /// This method and the next make the same call; only their parameter names differ.
    /// </summary>
    public void AddHistoryHeaderToSubPCList(string strHistoryName) {
      m_objMainWndInst.AddHeaderToList(strHistoryName);
    }
    
    public void AddDiscoveredHeaderToSubPCList(string strDiscoveryName) {
      m_objMainWndInst.AddHeaderToList(strDiscoveryName);
    }
    
    /// <summary>
    /// Load also clears both outputs, so the clearing happens twice before the read.
    /// </summary>
    public bool GetSubPCHistoryInfoFromConfigFile(ref List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strError) {
      listHistoryData.Clear();
      strError = "";
      return(LoadHistoryConfigData(ref listHistoryData, ref strError));
    }
    
    public bool SaveSubPCListInfoInHistoryConfigFile(List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strErrorMsg) {
      strErrorMsg = "";
      return(SavConfigHistoryData(listHistoryData, ref strErrorMsg));
    }
    
    /// <summary>
    /// Only empties the list and the error text; nothing is added to the list.
    /// </summary>
    public void GetSubPCDiscoveredInfoList(ref List<T_S_PCMOBILE_HISTORY> listHistoryData, ref string strError) {
      listHistoryData.Clear();
      strError = "";
    }
  }
}
