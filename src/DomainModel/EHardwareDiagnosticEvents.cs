namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// DCA.TGW Events list
    /// </summary>
    public enum EHardwareDiagnosticEvents
    {
        /// <summary>
        /// OnHardware Diagnostic Progress
        /// DCA.TGW Raise this event to notify Extension about Progress of HW Diagnostic Execution
        /// </summary>
        OnHWDiagProgress
    }
}
