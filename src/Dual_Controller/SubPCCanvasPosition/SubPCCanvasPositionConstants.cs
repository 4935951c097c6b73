namespace Dual_Controller.SubPCCanvasPosition
{
    /// <summary>
    /// Field positions in a line of the canvas position file, in the order FormatCanvasListData
    /// writes them.
    /// </summary>
    public enum SubPCCanvasPositionConstants
    {
        ARRAY_STARTINDEX_CANVASNAME = 0,
        ARRAY_STARTINDEX_SUBPCNAME,
        ARRAY_STARTINDEX_IPADDRESS,
        ARRAY_STARTINDEX_MONITOR_NUMBER,
        ARRAY_STARTINDEX_POSITION_LEFT,
        ARRAY_STARTINDEX_POSITION_TOP,
        ARRAY_STARTINDEX_WIDTH,
        ARRAY_STARTINDEX_HEIGHT,
        ARRAY_STARTINDEX_TOGGLEBUTTONSTATUS,
        ARRAY_STARTINDEX_OSTYPE,
        ARRAY_STARTINDEX_IS_STATE,
        ARRAY_STARTINDEX_PRIORITY
    }
}
