/*
 * Shows a license text window and keeps its Accept button and checkbox disabled until the reader
 * has scrolled the text to its end. Enabling then runs in two steps: reaching the bottom enables
 * the checkbox, and checking the checkbox enables Accept. Accept and Cancel write 2 or 1 to the
 * main window's agreement status and close the window. The same class also saves and loads
 * key/path pairs as "key;path" lines in a Unicode text file at DualController\DCPrivacySetting.txt
 * under the common documents folder.
 */
namespace Dual_Controller.LicenseInfoImpl {
  using System;
  using System.IO;
  using System.Text;
  using System.Linq;
  using System.Windows;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Text.RegularExpressions;
  using System.Windows.Controls;
  using System.Windows.Media;
  
  using DualController;
  using DualController.FileIOHadlerImpl;
  using Dual_Controller.Win32APIPorting;

  public partial class LicenseInfo : Window {
    /// <summary>
    /// One key/path pair, stored as one line of the settings file.
    /// </summary>
    public struct T_S_FILE_TRANSFER_LIST_INFO {
	  public string strFileKey {get; set;}
      public string strFilePath {get; set;}
      
      /// <summary>
      /// Sets both fields to "" so that a field missing from a parsed line reads as empty rather
      /// than null; it always returns true.
      /// </summary>
      public bool InitializeData() {
        strFileKey = "";
        strFilePath = "";
        return(true);
      }
    }
    private MainWindow m_hObjMainWindow;
    /// <summary>
    /// The leading backslash lets this be appended straight after the folder path.
    /// </summary>
    private string     m_strPrivacyConfigFileName = @"\DCPrivacySetting.txt";
    /// <summary>
    /// Static, so all instances share it; each constructor resets it to 0. It counts the early
    /// scroll-change events that are ignored.
    /// </summary>
    private static int m_nScrollCounter;
    public  string m_strKey = "USERAGREEMENTACCEPTANCESTATUS";
    
    public LicenseInfo(MainWindow hMainWindow) {
      this.InitializeComponent();
      btnLicenseNote_Accept_Btn.IsEnabled = false;
      chkLicense.IsEnabled                = false;
      m_nScrollCounter                    = 0;
      m_hObjMainWindow                    = hMainWindow;
    }

    private void btnLicenseNote_Cancel_Btn_Click(object sender, RoutedEventArgs e) {
      // Cancel records 1 on the main window before closing.
      m_hObjMainWindow.m_nUserAgreementStatus = 1;
      this.Close();
    }

    private void btnLicenseNote_Accept_Btn_Click(object sender, RoutedEventArgs e) {
      // Accept records 2; this button is enabled only after the checkbox is checked.
      m_hObjMainWindow.m_nUserAgreementStatus = 2;      
      this.Close();
    }
 
    /// <summary>
    /// Joins each entry as key, ';', path and CRLF; for example, (A, C:\x) and (B, D:\y) become
    /// "A;C:\x\r\nB;D:\y\r\n". An empty list gives "". Nothing is escaped, so a ';' inside a key
    /// moves the rest of that line into the path field when it is read back. It always returns
    /// true.
    /// </summary>
    public bool FormatFileTransferData(List<T_S_FILE_TRANSFER_LIST_INFO> listFileListData, ref string strFileListData) {
      string strLine;

      strLine         = "";
      strFileListData = "";
      foreach(T_S_FILE_TRANSFER_LIST_INFO objFileList in listFileListData) {
        strLine = strLine + objFileList.strFileKey + ";" + objFileList.strFilePath + "\r\n";
      }

      strFileListData = strLine;
      return(true);
    }
    
    /// <summary>
    /// Reverses the format by splitting on CRLF and skipping lines that are blank or whitespace
    /// only. It appends to the list without clearing it. For example, "A;C:\x\r\n\r\nB" adds (A,
    /// C:\x) and then (B, "").
    /// </summary>
    public bool UnFormatFileTransferData(string strFileListData, ref List<T_S_FILE_TRANSFER_LIST_INFO> listFileListData) {
      string strPattern   = "\r\n";
      string []strLineArr = Regex.Split(strFileListData, strPattern);

      foreach(string strLine in strLineArr) {
        if(strLine.Trim().Length <= 0) {
          continue;
        }

        char[]   arrCharSplit = {';'};
        String[] szSplitArr   = strLine.Split(arrCharSplit);

        T_S_FILE_TRANSFER_LIST_INFO objFileListData = new T_S_FILE_TRANSFER_LIST_INFO();
        objFileListData.InitializeData();
        int nIndex = 0;
        // Only the first two ';' pieces are used; any piece after the second is dropped, so a path
        // that contains ';' is cut short.
        foreach(String szSubStr in szSplitArr) {
          if(nIndex == 0) {
            objFileListData.strFileKey = szSubStr;
          }
          if(nIndex == 1) {
            objFileListData.strFilePath = szSubStr;
          }
          ++nIndex;
        }
        listFileListData.Add(objFileListData);
      }
      
      return(true);
    }
    
    /// <summary>
    /// Clears the output, then reads and parses the file. If the file is missing it returns false
    /// with "File Does not Exist". If the read fails it returns false with the handler's message.
    /// </summary>
    public bool LoadFileTransferData(ref List<T_S_FILE_TRANSFER_LIST_INFO> listFileTransferData, ref string strErrorMsg) {
      FileIOHandler objFileIOHandler = new FileIOHandler();
      List<T_S_FILE_TRANSFER_LIST_INFO> listFormattedData = new List<T_S_FILE_TRANSFER_LIST_INFO>();
      String   szFileName           = "";
      string   strFilePath		  = "";

      strErrorMsg = "";
      listFormattedData.Clear();
      listFileTransferData.Clear();
      bool bRetVal = true;
      
      objFileIOHandler.GetWindowsFolderPath(Win32APIPorting.Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strFilePath);
      // The resulting path is the common documents folder, then
      // \DualController\DCPrivacySetting.txt.
      strFilePath = strFilePath + @"\DualController" + m_strPrivacyConfigFileName;
      if(File.Exists(strFilePath)) {
        bRetVal = objFileIOHandler.ReadFile(strFilePath, Encoding.Unicode, ref szFileName, ref strErrorMsg);
        if(bRetVal == false) {
          return(bRetVal);
        }

        bRetVal = UnFormatFileTransferData(szFileName, ref listFormattedData);
        if(bRetVal == false) {
          return(bRetVal);
        }

        foreach(T_S_FILE_TRANSFER_LIST_INFO objSrcFileInfo in listFormattedData) {
          T_S_FILE_TRANSFER_LIST_INFO objDstFileInfo = new T_S_FILE_TRANSFER_LIST_INFO();

          objDstFileInfo.strFileKey              = objSrcFileInfo.strFileKey;
          objDstFileInfo.strFilePath             = objSrcFileInfo.strFilePath;

          listFileTransferData.Add(objDstFileInfo);
        }
      
      } else {
        strErrorMsg = "File Does not Exist";
        return(false);
      }
      return(bRetVal);
    }
    
    /// <summary>
    /// Creates the DualController folder if it does not exist, formats the list, and overwrites the
    /// settings file in Unicode. On failure it returns false with its own message in strErrorMsg.
    /// </summary>
    public bool SavFileTransferData(List<T_S_FILE_TRANSFER_LIST_INFO> listFileTransferData, ref string strErrorMsg) {
      FileIOHandler objFileIOHandler = new FileIOHandler();
      string strFilePath  = "", strFormattedData = "";
	  string strTemp      = "";

      strErrorMsg = "";
      
      objFileIOHandler.GetWindowsFolderPath(Win32APIPorting.Win32API.eWINDOWSFOLDERPATH.CSIDL_COMMON_DOCUMENTS, ref strTemp);
      strTemp    += @"\DualController";
      strFilePath = strTemp + m_strPrivacyConfigFileName;
	  
      // STEP 1: CREATE FOLDER AND FILE IF NOT PRESENT
      if(!Directory.Exists(strTemp)) {
        Directory.CreateDirectory(strTemp);
      }
      
      // STEP 2: WRITE DATA
      if(listFileTransferData.Count < 0) { 
        return(false);
      }
      
      if(FormatFileTransferData(listFileTransferData, ref strFormattedData) == false) {
        strErrorMsg = "Unable to preparte format data to write in My Application Position.";
        return(false);
      }

      // STEP 3: WRITE DATA INTO FILE
      if(objFileIOHandler.WriteFile(strFilePath, false, Encoding.Unicode, strFormattedData, ref strErrorMsg) == false) {
        // Replaces any message that WriteFile set.
        strErrorMsg = "Unable to write format data to file.";
        return(false);
      }
      
      return(true);
	}

    private void chkLicense_Click(object sender, RoutedEventArgs e) {
      // Accept is enabled only when the checkbox is checked; unchecked or null disables it.
      if(chkLicense.IsChecked == true && chkLicense.IsChecked != null) {
        btnLicenseNote_Accept_Btn.IsEnabled = true;
      
      } else {
        btnLicenseNote_Accept_Btn.IsEnabled = false;
      } 
    }

    private void PrivacyPolicy_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // Lets the user drag the borderless window by pressing the left mouse button on it.
      DragMove();
    }

    private void txtblkLicenseNote_ScrollChanged(object sender, ScrollChangedEventArgs e) {
      // The first two scroll-change events only raise the counter. The position is checked from
      // the third event on.
      if(m_nScrollCounter < 2) {
        ++m_nScrollCounter;
        return;
      } else {
        System.Windows.Controls.RichTextBox objRichTextBox = sender as System.Windows.Controls.RichTextBox;
        double dViewportHeight     = objRichTextBox.ViewportHeight;
        double dExtentHeight       = objRichTextBox.ExtentHeight;
        // Counts as "at the end" when the viewport bottom is within 10 units of the content end.
        // For example, with extent 1000 and viewport 300, an offset of 690 or more passes (690 +
        // 300 = 990). Nothing here disables the checkbox again.
        if((objRichTextBox.VerticalOffset + dViewportHeight) >= (dExtentHeight - 10)) {
            chkLicense.IsEnabled                 = true;
            txtblkCheckboxCaption.Foreground     = new SolidColorBrush(System.Windows.Media.Color.FromRgb(61,61,61));
        }
    }
  }
}
}
