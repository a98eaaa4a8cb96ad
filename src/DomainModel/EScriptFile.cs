namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// DordeTor Script Files types.
    /// </summary>
    public enum EScriptFile
    {
        /// <summary>
        /// Each member pairs with the Constants entry of the same name named in its note; the
        /// script file name comes from there, not from the enum.
        /// </summary>
        BaseFeaturestateScript,// = Constants.BaseFeaturestateScript = "StartSession.vbs"
        ConsumerFeaturestateScript, // = Constants.ConsumerFeaturestateScript ="SupportLoaderConsumer.vbs"
        CommercialFeaturestateScript, // = Constants.CommercialFeaturestateScript ="SupportLoaderCommercial.vbs"
        UnconfiguredCommercialFeaturestateScript, // = Constants.UnconfiguredCommercialFeaturestateScript ="SupportLoaderUnconfiguredCommercial.vbs"
        Policy,// = Constants.Policy = "GetPolicyDetails.vbs"
        HardwareScript, // = Constants.HardwareScript = "Epsa_Wrapper_Tool_And_Dynamically_Load_StressTest.vbs"
        WacNotificationScriptConsumer, // = Constants.WacNotificationScriptConsumer ="WacNotificationsConsumer.vbs"
        CardScriptConsumer, // = Constants.CardScriptConsumer = "CardsConsumer.vbs"
        WacNotificationScriptCommercial, // = Constants.WacNotificationScriptCommercial = "WacNotificationsCommercial.vbs"
        /// <summary>
        /// The trailing comma adds no member.
        /// </summary>
        CardScriptCommercial, // = Constants.CardScriptCommercial = "CardsCommercial.vbs"
    }
}
