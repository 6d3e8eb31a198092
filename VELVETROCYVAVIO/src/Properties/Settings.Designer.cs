namespace VELVETRO.CYVAVIO.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.3.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ResultLevel {
            get {
                return ((int)(this["ResultLevel"]));
            }
            set {
                this["ResultLevel"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        public int StressStrainFADNPoints {
            get {
                return ((int)(this["StressStrainFADNPoints"]));
            }
            set {
                this["StressStrainFADNPoints"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2.5")]
        public double StressStrainFADPercentageRoundYield {
            get {
                return ((double)(this["StressStrainFADPercentageRoundYield"]));
            }
            set {
                this["StressStrainFADPercentageRoundYield"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int StressStrainFADPointsToYield {
            get {
                return ((int)(this["StressStrainFADPointsToYield"]));
            }
            set {
                this["StressStrainFADPointsToYield"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int StressStrainFADPointsToCutoff {
            get {
                return ((int)(this["StressStrainFADPointsToCutoff"]));
            }
            set {
                this["StressStrainFADPointsToCutoff"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int StressStrainDiscontinuousFADPointsRegion1 {
            get {
                return ((int)(this["StressStrainDiscontinuousFADPointsRegion1"]));
            }
            set {
                this["StressStrainDiscontinuousFADPointsRegion1"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("150")]
        public int StressStrainDiscontinuousFADPointsRegion2 {
            get {
                return ((int)(this["StressStrainDiscontinuousFADPointsRegion2"]));
            }
            set {
                this["StressStrainDiscontinuousFADPointsRegion2"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int StressStrainDiscontinuousFADPointsRegion3 {
            get {
                return ((int)(this["StressStrainDiscontinuousFADPointsRegion3"]));
            }
            set {
                this["StressStrainDiscontinuousFADPointsRegion3"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.1")]
        public double StressStrainDiscontinuousFADRegion1 {
            get {
                return ((double)(this["StressStrainDiscontinuousFADRegion1"]));
            }
            set {
                this["StressStrainDiscontinuousFADRegion1"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public double StressStrainDiscontinuousFADRegion2 {
            get {
                return ((double)(this["StressStrainDiscontinuousFADRegion2"]));
            }
            set {
                this["StressStrainDiscontinuousFADRegion2"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9")]
        public double StressStrainDiscontinuousFADRegion3 {
            get {
                return ((double)(this["StressStrainDiscontinuousFADRegion3"]));
            }
            set {
                this["StressStrainDiscontinuousFADRegion3"] = value;
            }
        }
    }
}
