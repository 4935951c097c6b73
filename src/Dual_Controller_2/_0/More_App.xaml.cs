/*
 * The constructor sets the thread's UI culture from the English name of the current culture. The
 * Startup handler then allows only one instance through a named mutex. A second instance brings
 * the first one's window forward and shuts down; the first instance sets StartupUri so that
 * MainWindow.xaml opens.
 */
namespace Dual_Controller_2._0 {
  using System;
  using System.Windows;
  using System.Threading;
  using System.Windows.Forms;
  using System.Security.AccessControl;  
  using System.Security.Principal;  
  using System.Resources;  
  using System.Windows.Markup;
  using System.Globalization;
  using System.Security.Cryptography;
  using System.Xml.Serialization;  
  
  public partial class App : System.Windows.Application {
    /// <summary>
    /// Kept in a static field so that the owned mutex stays referenced for the life of the process.
    /// </summary>
    static Mutex m_objDCMutex;

    private App() {
      String szCulture = Thread.CurrentThread.CurrentCulture.EnglishName;
      char[] cCultureSplit = {'(' , ',' , ')'};
      // A name of the form "Portuguese (Brazil)" splits into "Portuguese ", "Brazil" and "". The
      // trimmed first piece chooses the language, and the second piece, which is not trimmed,
      // chooses the variant.
      String[] szCultureArr = szCulture.Split(cCultureSplit);
      switch(szCultureArr[0].Trim()) {
        case "English":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
        break;

        case "German":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
        break;
        
        case "Spanish":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es");
        break;
        
        case "French":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr");
        break;
        
        case "Italian":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it");
        break;
        
        case "Japanese":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ja-JP");
        break;
        
        case "Korean":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ko");
        break;
        
        case "Dutch":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("nl-NL");
        break;
        
        case "Portuguese":
          if(szCultureArr[1].CompareTo("Brazil") == 0) {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-BR");
          } else {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
          }
        break;
        
        case "Russian":
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru");
        break;
        
        case "Chinese":
          if(szCultureArr[1].CompareTo("Simplified") == 0) {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-SG");
          } else {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-TW");
          }           
        break;
        
        // Any language not listed falls back to "en".
        default:
          Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
        break;
      }
    }
 
    void Application_Startup(object sender, StartupEventArgs e) {
      bool bCreatedNew;
      // The first instance creates the mutex and owns it. bCreatedNew comes back false when a
      // mutex with this name already exists.
      m_objDCMutex = new Mutex(true, "DualController_2.0", out bCreatedNew);

      if(!bCreatedNew) {
        ActivateOtherWindow();
        App.Current.Shutdown();
        return;
      }

      // Only the first instance sets StartupUri, so a second instance never opens a main window.
      App.Current.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
    }
    
    private static void ActivateOtherWindow() {
      // Looks up a top-level window by its title. When no window is found, nothing is sent.
      IntPtr otherWindow = Dual_Controller.Win32APIPorting.Win32API.FindWindow(null, "Dual Controller");
      
      if(otherWindow != System.IntPtr.Zero) {
        Dual_Controller.Win32APIPorting.Win32API.SetForegroundWindow(otherWindow);
        
        // Both branches send message 1027 with zero parameters, so a minimized window is handled
        // the same way as any other.
        if(Dual_Controller.Win32APIPorting.Win32API.IsIconic(otherWindow)) {
          Dual_Controller.Win32APIPorting.Win32API.SendMessage(otherWindow, 1027, IntPtr.Zero, IntPtr.Zero);
        } else {
          Dual_Controller.Win32APIPorting.Win32API.SendMessage(otherWindow, 1027, IntPtr.Zero, IntPtr.Zero);
        }
      }
    }
  }
}
