namespace Dual_Controller.MainPCSubPCToggleBtnMgr
{
    using Dual_Controller.SettingsWindow;

    /// <summary>
    /// Keeps the on/off state of the main PC toggle button across launches, as one entry of the
    /// settings file.
    /// </summary>
    public class MainPCSubPCToggleBtnMgr
    {
        public string STR_MAINPCTOGGLEBUTTON = "MAINPCTOGGLEBUTTON";

        private Settings m_objSettings = new Settings();

        public bool SetMainPCToggleButtonParameterValue(bool bToggleButtonValue)
        {
            return m_objSettings.SetSettingsParameterValue(STR_MAINPCTOGGLEBUTTON, bToggleButtonValue);
        }

        /// <summary>
        /// Same rule as the other settings: only "0" or a read failure yields false, and a missing
        /// entry yields true. The raw stored text is passed back.
        /// </summary>
        public bool GetMainPCToggleButtonParameterValue(ref string strToggleButtonValue)
        {
            if (m_objSettings.GetSettingsParameterValue(STR_MAINPCTOGGLEBUTTON, ref strToggleButtonValue) == false)
            {
                return false;
            }

            return strToggleButtonValue != "0";
        }
    }
}
