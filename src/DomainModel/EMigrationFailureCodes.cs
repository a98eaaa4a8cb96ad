/*
 * Gives each migration failure a fixed numeric code. Every value is set explicitly and no two
 * members share one, so moving members changes nothing, but editing a number changes the code
 * callers receive. Declaration order does not follow numeric order, and Undefined = 9999 is the
 * only value outside the 2xxx block.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Failure codes for migration.
    /// </summary>
    /// <remarks>
    /// 2xxx series in DordeTor have been reserved for migration errors
    /// </remarks>
    public enum EMigrationFailureCodes
    {
        /// <summary>
        /// ReceiverRole, SourceRole are blocked due to missing Whitelist Drive 
        /// </summary>
        No_Device_Found = 2500,
        Network_Changed = 2497,
        Unable_To_Bind_Network_Interface = 2466,
        Discovery_Port_In_Use = 2467,
        Connection_To_Peer_Device_Lost = 2499,

        Unable_To_Fetch_User_Settings_Information = 2600,
        Unable_To_Gather_Folder_Contents = 2957,
        /// <summary>
        /// ReceiverRole is blocked when other device is in the middle of config exchange 
        /// </summary>
        Failed_To_Create_Remote_Configuration = 2965,
        Default_Catch_For_Unexpected_Errors = 2468,
        Unknown_Error_Occurred = 2969,

        Failed_To_Add_Entry_In_MigrationStatus_Table = 2973,
        Failed_To_Audit_MigrationStatus_For_MigrationId = 2974,
        Failed_To_Update_MigrationStatus_For_MigrationId = 2975,
        System_Specific_key_Changed = 2977,

        Failed_To_Fetch_User_Accounts = 2489,
        Fetching_Migration_Information_Failed = 2601,
        Drive_Mapping_Failed = 2602,
        Unable_To_Fetch_FolderTreeDetails = 2606,
        Unable_To_Fetch_Recalculate_Space_Information = 2607,
        Failed_To_Get_Network_Information = 2460,
        Migration_Stopped_On_Old_Pc = 2206,
        DefaultError = 2100,
        /// <summary>
        /// Old-PC and new-PC variants have separate codes: battery events are 2461 (old) and 2465
        /// (new), but network disconnects are 2506 (old) and 2505 (new), so the higher number does
        /// not always belong to the new PC.
        /// </summary>
        Battery_Critical_Event_Old_Pc = 2461,
        Battery_Critical_Event_New_Pc = 2465,
        Pairing_Canceled = 2502,
        Network_Disconnected_Event_Old_Pc = 2506,
        Network_Disconnected_Event_New_Pc = 2505,
        
        Unable_To_Calculate_Estimated_Transfer_Time = 2609,
        Could_Not_Fetch_Locale_Information = 2485,
        Firewall_Inbound_Connections_have_been_blocked = 2498,
        Unable_To_Gather_Information_From_OldPC = 2604,
        Attempt_To_Use_Unsigned_rcloneexe = 2959,
        Attempt_To_use_unsigned_Everything_Utility  = 2960,
        Attempt_To_Use_Unsignedexe  = 2962,
        Attempt_To_Use_File_With_Invalidhash  = 2964,
        File_Doesnt_Exist = 2970,

        Failed_To_Initialize_The_LocalDB = 2971,
        Version_Table_Of_LocalDB_Is_Corrupted = 2972,
        System_Is_Not_Connected_To_Any_Network = 2482,
        Access_Deined_Error = 2952,
        /// <summary>
        /// default(EMigrationFailureCodes) is 0, which matches no member, so an unset field is
        /// neither Undefined nor DefaultError (2100).
        /// </summary>
        Undefined = 9999,
        Could_Not_Close_Applications = 2508,
        Start_FileChannelServer_Failed = 2967,
        Erace_Process_On_Other_PC_Started = 2207,
        Critical_ErrorOccurred_After_Migration = 2101,
        Network_ErrorOccurred_After_Migration = 2102,
        Source_And_Target_Network_Reconnected = 2507,
        Executing_Assembly_Versions_Do_Not_Match = 2701,
        DordeTor_Version_Is_Older = 2702
    }
}
