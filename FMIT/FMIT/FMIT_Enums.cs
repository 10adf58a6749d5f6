namespace FMIT
{
    /// <summary>
    /// Defines constants that represent the kinds of grip areas that can be
    /// manipulated by the Page Edit tool.
    /// </summary>
    internal enum ToolState
    {
        /// <summary>
        /// The Edit tool is ready, but the user has not yet selected a grip area.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// The Edit tool is in the process of moving the FIRMette image
        /// boundary.
        /// </summary>
        FirmetteAreaMoving,
        /// <summary>
        /// The Edit tool is in the process of moving the North Arrow
        /// image.
        /// </summary>
        NorthArrowAreaMoving,
        /// <summary>
        /// The Edit tool is in the process of moving the Title Block
        /// image.
        /// </summary>
        TitleBlockAreaMoving,
        /// <summary>
        /// The Edit tool has the FIRMette image selected.
        /// </summary>
        FirmetteAreaSelected,
        /// <summary>
        /// The Edit tool has the North Arrow image selected.
        /// </summary>
        NorthArrowSelected,
        /// <summary>
        /// The Edit tool has the Title Block image selected.
        /// </summary>
        TitleBlockSelected,
        /// <summary>
        /// The user is moving the zoom in/out box.
        /// </summary>
        ZoomBoxMoving,
        /// <summary>
        /// The user has started to move the zoom in/our box.
        /// </summary>
        ZoomBoxDown,
        /// <summary>
        /// The user is in the process of zooming in on the map.
        /// </summary>
        ZoomInMoving,
        /// <summary>
        /// The user is in the process of zooming out on the map.
        /// </summary>
        ZoomOutMoving,
        /// <summary>
        /// These members take implicit values continuing from ZoomOutMoving, so ScaleMoving is 11.
        /// Inserting a member earlier in the list shifts every value after it.
        /// </summary>
        ScaleMoving,
        ScaleSelected,
        EffectiveDateMoving,
        EffectiveDateSelected,
        PanDown,
        PanMoving,
        PrintAreaMoving,
        PrintAreaDown,
        PrintAreaSelected,
    }
    public enum ColorDepth
    {
        /// <summary>
        /// Color is the default value of this enum.
        /// </summary>
        Color, BlackandWhite, FlatMap
    }
    public enum PaperSize 
    { 
        /// <summary>
        /// EightAndAHalfByEleven is the default value of this enum.
        /// </summary>
        EightAndAHalfByEleven, EightAndAHalfByFourteen, ElevenBySeventeen
    };

    public delegate void SetProgressValueDelegate(int val);
    public delegate void ShowLOMCPanelDelegate(bool bShow);
    public delegate void UpdateLOMCMessageDelegate(string msg);
    
    public delegate void UpdateLOMCsDelegate(string panelName, string panelID);
    public delegate void AssignImageDelegate(DTI.ImageMan.ImImage image);

    public delegate void HandleImageLoad();
}
