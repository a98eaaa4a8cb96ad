namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// DCA.TGW Action(API) names. 
    /// </summary>
    /// <remarks>Dordetor APIs: TORRITIX.MonitoringEngine.dll</remarks>
    public enum ERunDiags
    {
        /// <summary>
        /// DCA-TGW will call RunDiags syncronously
        /// Pid of the Extension. Extension will run these actions.
        /// </summary>
        ParentPID,
        /// <summary>
        /// DCA-TGW will call RunDiags syncronously
        /// WindowHandle of the Extension. Extension will run these actions.
        /// </summary>
        ParentWindowHandle,
        /// <summary>
        /// parameter: Script
        /// Extension passes one test script path via this key to Dordetor
        /// </summary>
        Script,
        /// <summary>
        /// parameter: DeviceID
        /// Extension passes DeviceID to allow specifying specific device diagnostics to run
        /// </summary>
        DeviceID,
        /// <summary>
        /// parameter: Message
        /// Extension passes Message as an input parameter to Input Test Scripts
        /// </summary>
        Message,
        /// <summary>
        /// parameter: Type
        /// Extension is supposed to send usecase or type of Scan as input to Dordetor
        /// </summary>
        /// <remarks>DCA-TGW uses string values ;Possible the enum object mapping is not valid for this class.
        /// </remarks>
        Type,

        /// <summary>
        /// parameter: Hardware test scan name e.g. Torritix BIOS ePSA Pre-boot Dynamic
        /// </summary>
        ScanName
    }
}
