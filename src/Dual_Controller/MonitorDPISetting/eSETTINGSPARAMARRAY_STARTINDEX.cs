namespace Dual_Controller.MonitorDPISetting
{
    /// <summary>
    /// Field positions in a "name;value" line of the window layout file.
    /// </summary>
    public enum eSETTINGSPARAMARRAY_STARTINDEX
    {
        eSETTINGSPARAM_STARTINDEX_NAME = 0,
        eSETTINGSPARAM_STARTINDEX_VALUE = 1
    }
}
