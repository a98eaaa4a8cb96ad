namespace Torritix.DordeTor.Client.XmlSchemaDefinition.Generated {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    public enum summaryType {
        
        OnDemand,
        
        OnStartup,
        
        Snapshot,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    public enum kernelModeCrashDumpSettingType {
        
        Unknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("None (CrashDumpEnabled=0)")]
        NoneCrashDumpEnabled0,
        
        [System.Xml.Serialization.XmlEnumAttribute("Active memory dump (CrashDumpEnabled=1, FilterPages=1)")]
        ActivememorydumpCrashDumpEnabled1FilterPages1,
        
        [System.Xml.Serialization.XmlEnumAttribute("Complete memory dump (CrashDumpEnabled=1)")]
        CompletememorydumpCrashDumpEnabled1,
        
        [System.Xml.Serialization.XmlEnumAttribute("Kernel memory dump (CrashDumpEnabled=2)")]
        KernelmemorydumpCrashDumpEnabled2,
        
        [System.Xml.Serialization.XmlEnumAttribute("Small memory dump (CrashDumpEnabled=3)")]
        SmallmemorydumpCrashDumpEnabled3,
        
        [System.Xml.Serialization.XmlEnumAttribute("Automatic memory dump (CrashDumpEnabled=7)")]
        AutomaticmemorydumpCrashDumpEnabled7,
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.17929")]
    public enum timermodeType {
        
        Normal,
        
        Failsafe,
        
        Performance,
        
        SmiThrottleMode,
        
        SmiBlockMode,
    }
}
