namespace VELVETRO.CYVAVIO {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CommonStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommonStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVETRO.CYVAVIO.CommonStrings", typeof(CommonStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ERR_StressStrainNonMonotonic {
            get {
                return ResourceManager.GetString("ERR_StressStrainNonMonotonic", resourceCulture);
            }
        }
        
        internal static string STR_Acceptable {
            get {
                return ResourceManager.GetString("STR_Acceptable", resourceCulture);
            }
        }
        
        internal static string STR_BaseMaterialTensileProperties {
            get {
                return ResourceManager.GetString("STR_BaseMaterialTensileProperties", resourceCulture);
            }
        }
        
        internal static string STR_BaseMaterialTensilePropertiesMismatch {
            get {
                return ResourceManager.GetString("STR_BaseMaterialTensilePropertiesMismatch", resourceCulture);
            }
        }
        
        internal static string STR_Critical {
            get {
                return ResourceManager.GetString("STR_Critical", resourceCulture);
            }
        }
        
        internal static string STR_Criticality {
            get {
                return ResourceManager.GetString("STR_Criticality", resourceCulture);
            }
        }
        
        internal static string STR_DataOmittedFromReport {
            get {
                return ResourceManager.GetString("STR_DataOmittedFromReport", resourceCulture);
            }
        }
        
        internal static string STR_Error_02gtBRlt0 {
            get {
                return ResourceManager.GetString("STR_Error_02gtBRlt0", resourceCulture);
            }
        }
        
        internal static string STR_Error_d {
            get {
                return ResourceManager.GetString("STR_Error_d", resourceCulture);
            }
        }
        
        internal static string STR_Error_e {
            get {
                return ResourceManager.GetString("STR_Error_e", resourceCulture);
            }
        }
        
        internal static string STR_Error_Pf {
            get {
                return ResourceManager.GetString("STR_Error_Pf", resourceCulture);
            }
        }
        
        internal static string STR_Error02ltacgt2 {
            get {
                return ResourceManager.GetString("STR_Error02ltacgt2", resourceCulture);
            }
        }
        
        internal static string STR_Error05ltrBgt2 {
            get {
                return ResourceManager.GetString("STR_Error05ltrBgt2", resourceCulture);
            }
        }
        
        internal static string STR_Error2a_piRgt02 {
            get {
                return ResourceManager.GetString("STR_Error2a_piRgt02", resourceCulture);
            }
        }
        
        internal static string STR_Error2a_rmlt0gt1 {
            get {
                return ResourceManager.GetString("STR_Error2a_rmlt0gt1", resourceCulture);
            }
        }
        
        internal static string STR_Error2a2pgtB {
            get {
                return ResourceManager.GetString("STR_Error2a2pgtB", resourceCulture);
            }
        }
        
        internal static string STR_Error2AW {
            get {
                return ResourceManager.GetString("STR_Error2AW", resourceCulture);
            }
        }
        
        internal static string STR_Error2cgtW {
            get {
                return ResourceManager.GetString("STR_Error2cgtW", resourceCulture);
            }
        }
        
        internal static string STR_Error2cGtW2 {
            get {
                return ResourceManager.GetString("STR_Error2cGtW2", resourceCulture);
            }
        }
        
        internal static string STR_Error2cWgt08 {
            get {
                return ResourceManager.GetString("STR_Error2cWgt08", resourceCulture);
            }
        }
        
        internal static string STR_Error2l {
            get {
                return ResourceManager.GetString("STR_Error2l", resourceCulture);
            }
        }
        
        internal static string STR_Error4rcgtW {
            get {
                return ResourceManager.GetString("STR_Error4rcgtW", resourceCulture);
            }
        }
        
        internal static string STR_Errora {
            get {
                return ResourceManager.GetString("STR_Errora", resourceCulture);
            }
        }
        
        internal static string STR_Errora2c {
            get {
                return ResourceManager.GetString("STR_Errora2c", resourceCulture);
            }
        }
        
        internal static string STR_Errorabgt06 {
            get {
                return ResourceManager.GetString("STR_Errorabgt06", resourceCulture);
            }
        }
        
        internal static string STR_ErroraBlt08 {
            get {
                return ResourceManager.GetString("STR_ErroraBlt08", resourceCulture);
            }
        }
        
        internal static string STR_Erroraclt02_acgt2 {
            get {
                return ResourceManager.GetString("STR_Erroraclt02_acgt2", resourceCulture);
            }
        }
        
        internal static string STR_ErroragtB {
            get {
                return ResourceManager.GetString("STR_ErroragtB", resourceCulture);
            }
        }
        
        internal static string STR_ErroragtpiR {
            get {
                return ResourceManager.GetString("STR_ErroragtpiR", resourceCulture);
            }
        }
        
        internal static string STR_ErrorAlpha {
            get {
                return ResourceManager.GetString("STR_ErrorAlpha", resourceCulture);
            }
        }
        
        internal static string STR_ErroraWgt06 {
            get {
                return ResourceManager.GetString("STR_ErroraWgt06", resourceCulture);
            }
        }
        
        internal static string STR_ErrorB {
            get {
                return ResourceManager.GetString("STR_ErrorB", resourceCulture);
            }
        }
        
        internal static string STR_ErrorB1 {
            get {
                return ResourceManager.GetString("STR_ErrorB1", resourceCulture);
            }
        }
        
        internal static string STR_ErrorB1gtB2 {
            get {
                return ResourceManager.GetString("STR_ErrorB1gtB2", resourceCulture);
            }
        }
        
        internal static string STR_ErrorB2 {
            get {
                return ResourceManager.GetString("STR_ErrorB2", resourceCulture);
            }
        }
        
        internal static string STR_ErrorBlocks {
            get {
                return ResourceManager.GetString("STR_ErrorBlocks", resourceCulture);
            }
        }
        
        internal static string STR_ErrorBRi {
            get {
                return ResourceManager.GetString("STR_ErrorBRi", resourceCulture);
            }
        }
        
        internal static string STR_ErrorBrilt0001gt033 {
            get {
                return ResourceManager.GetString("STR_ErrorBrilt0001gt033", resourceCulture);
            }
        }
        
        internal static string STR_ErrorBRilt01gt025 {
            get {
                return ResourceManager.GetString("STR_ErrorBRilt01gt025", resourceCulture);
            }
        }
        
        internal static string STR_Errorc {
            get {
                return ResourceManager.GetString("STR_Errorc", resourceCulture);
            }
        }
        
        internal static string STR_ErrorChi {
            get {
                return ResourceManager.GetString("STR_ErrorChi", resourceCulture);
            }
        }
        
        internal static string STR_ErrorConstraintBeta {
            get {
                return ResourceManager.GetString("STR_ErrorConstraintBeta", resourceCulture);
            }
        }
        
        internal static string STR_ErrorConstraintk {
            get {
                return ResourceManager.GetString("STR_ErrorConstraintk", resourceCulture);
            }
        }
        
        internal static string STR_ErrorContraintNotSet {
            get {
                return ResourceManager.GetString("STR_ErrorContraintNotSet", resourceCulture);
            }
        }
        
        internal static string STR_ErrorcRi {
            get {
                return ResourceManager.GetString("STR_ErrorcRi", resourceCulture);
            }
        }
        
        internal static string STR_ErrorCyclicStressData {
            get {
                return ResourceManager.GetString("STR_ErrorCyclicStressData", resourceCulture);
            }
        }
        
        internal static string STR_ErrorD {
            get {
                return ResourceManager.GetString("STR_ErrorD", resourceCulture);
            }
        }
        
        internal static string STR_ErrorDeltaMat {
            get {
                return ResourceManager.GetString("STR_ErrorDeltaMat", resourceCulture);
            }
        }
        
        internal static string STR_ErrorDMax {
            get {
                return ResourceManager.GetString("STR_ErrorDMax", resourceCulture);
            }
        }
        
        internal static string STR_ErrorDMaxltDMin {
            get {
                return ResourceManager.GetString("STR_ErrorDMaxltDMin", resourceCulture);
            }
        }
        
        internal static string STR_ErrorDMin {
            get {
                return ResourceManager.GetString("STR_ErrorDMin", resourceCulture);
            }
        }
        
        internal static string STR_ErrorE {
            get {
                return ResourceManager.GetString("STR_ErrorE", resourceCulture);
            }
        }
        
        internal static string STR_ErrorE20C {
            get {
                return ResourceManager.GetString("STR_ErrorE20C", resourceCulture);
            }
        }
        
        internal static string STR_ErrorEElevated {
            get {
                return ResourceManager.GetString("STR_ErrorEElevated", resourceCulture);
            }
        }
        
        internal static string STR_ErrorEMaterial {
            get {
                return ResourceManager.GetString("STR_ErrorEMaterial", resourceCulture);
            }
        }
        
        internal static string STR_ErrorEmbeddedTheta {
            get {
                return ResourceManager.GetString("STR_ErrorEmbeddedTheta", resourceCulture);
            }
        }
        
        internal static string STR_ErrorESteel {
            get {
                return ResourceManager.GetString("STR_ErrorESteel", resourceCulture);
            }
        }
        
        internal static string STR_ErrorH {
            get {
                return ResourceManager.GetString("STR_ErrorH", resourceCulture);
            }
        }
        
        internal static string STR_ErrorHardeningExponent {
            get {
                return ResourceManager.GetString("STR_ErrorHardeningExponent", resourceCulture);
            }
        }
        
        internal static string STR_ErrorIncrements {
            get {
                return ResourceManager.GetString("STR_ErrorIncrements", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientFADPoints {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientFADPoints", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientMkPoints {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientMkPoints", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientRCurvePoints {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientRCurvePoints", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientSpecimens {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientSpecimens", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientStressStrainPoints {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientStressStrainPoints", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInsufficientStressStrainSourceData {
            get {
                return ResourceManager.GetString("STR_ErrorInsufficientStressStrainSourceData", resourceCulture);
            }
        }
        
        internal static string STR_ErrorInvalidNumberOfIncrements {
            get {
                return ResourceManager.GetString("STR_ErrorInvalidNumberOfIncrements", resourceCulture);
            }
        }
        
        internal static string STR_ErrorKappa {
            get {
                return ResourceManager.GetString("STR_ErrorKappa", resourceCulture);
            }
        }
        
        internal static string STR_ErrorKtb {
            get {
                return ResourceManager.GetString("STR_ErrorKtb", resourceCulture);
            }
        }
        
        internal static string STR_ErrorKtm {
            get {
                return ResourceManager.GetString("STR_ErrorKtm", resourceCulture);
            }
        }
        
        internal static string STR_ErrorL {
            get {
                return ResourceManager.GetString("STR_ErrorL", resourceCulture);
            }
        }
        
        internal static string STR_Errorl1 {
            get {
                return ResourceManager.GetString("STR_Errorl1", resourceCulture);
            }
        }
        
        internal static string STR_Errorl1gtl2 {
            get {
                return ResourceManager.GetString("STR_Errorl1gtl2", resourceCulture);
            }
        }
        
        internal static string STR_Errorl2 {
            get {
                return ResourceManager.GetString("STR_Errorl2", resourceCulture);
            }
        }
        
        internal static string STR_ErrorLe0 {
            get {
                return ResourceManager.GetString("STR_ErrorLe0", resourceCulture);
            }
        }
        
        internal static string STR_ErrorLrMax {
            get {
                return ResourceManager.GetString("STR_ErrorLrMax", resourceCulture);
            }
        }
        
        internal static string STR_ErrorLt0 {
            get {
                return ResourceManager.GetString("STR_ErrorLt0", resourceCulture);
            }
        }
        
        internal static string STR_ErrorMaxTearingExceedsRCurve {
            get {
                return ResourceManager.GetString("STR_ErrorMaxTearingExceedsRCurve", resourceCulture);
            }
        }
        
        internal static string STR_ErrorMaxTearingltMinTearing {
            get {
                return ResourceManager.GetString("STR_ErrorMaxTearingltMinTearing", resourceCulture);
            }
        }
        
        internal static string STR_ErrorMinTearing {
            get {
                return ResourceManager.GetString("STR_ErrorMinTearing", resourceCulture);
            }
        }
        
        internal static string STR_Errorn {
            get {
                return ResourceManager.GetString("STR_Errorn", resourceCulture);
            }
        }
        
        internal static string STR_ErrorNoAssessment {
            get {
                return ResourceManager.GetString("STR_ErrorNoAssessment", resourceCulture);
            }
        }
        
        internal static string STR_ErrorNoLrAt0 {
            get {
                return ResourceManager.GetString("STR_ErrorNoLrAt0", resourceCulture);
            }
        }
        
        internal static string STR_ErrorNoMaterialSelected {
            get {
                return ResourceManager.GetString("STR_ErrorNoMaterialSelected", resourceCulture);
            }
        }
        
        internal static string STR_Errorp {
            get {
                return ResourceManager.GetString("STR_Errorp", resourceCulture);
            }
        }
        
        internal static string STR_ErrorParisConstantsShouldExist {
            get {
                return ResourceManager.GetString("STR_ErrorParisConstantsShouldExist", resourceCulture);
            }
        }
        
        internal static string STR_ErrorParisdK {
            get {
                return ResourceManager.GetString("STR_ErrorParisdK", resourceCulture);
            }
        }
        
        internal static string STR_ErrorParisStressRatio {
            get {
                return ResourceManager.GetString("STR_ErrorParisStressRatio", resourceCulture);
            }
        }
        
        internal static string STR_ErrorPm {
            get {
                return ResourceManager.GetString("STR_ErrorPm", resourceCulture);
            }
        }
        
        internal static string STR_ErrorPoissonsRatio {
            get {
                return ResourceManager.GetString("STR_ErrorPoissonsRatio", resourceCulture);
            }
        }
        
        internal static string STR_ErrorPressure {
            get {
                return ResourceManager.GetString("STR_ErrorPressure", resourceCulture);
            }
        }
        
        internal static string STR_ErrorPrimaryStresses {
            get {
                return ResourceManager.GetString("STR_ErrorPrimaryStresses", resourceCulture);
            }
        }
        
        internal static string STR_ErrorProbabilisticInterval {
            get {
                return ResourceManager.GetString("STR_ErrorProbabilisticInterval", resourceCulture);
            }
        }
        
        internal static string STR_ErrorProbabilisticIterations {
            get {
                return ResourceManager.GetString("STR_ErrorProbabilisticIterations", resourceCulture);
            }
        }
        
        internal static string STR_ErrorPSF {
            get {
                return ResourceManager.GetString("STR_ErrorPSF", resourceCulture);
            }
        }
        
        internal static string STR_ErrorR {
            get {
                return ResourceManager.GetString("STR_ErrorR", resourceCulture);
            }
        }
        
        internal static string STR_ErrorRBlt1gt100 {
            get {
                return ResourceManager.GetString("STR_ErrorRBlt1gt100", resourceCulture);
            }
        }
        
        internal static string STR_ErrorrBlt3gt100 {
            get {
                return ResourceManager.GetString("STR_ErrorrBlt3gt100", resourceCulture);
            }
        }
        
        internal static string STR_ErrorRBlt5gt100 {
            get {
                return ResourceManager.GetString("STR_ErrorRBlt5gt100", resourceCulture);
            }
        }
        
        internal static string STR_ErrorRefStressFactor {
            get {
                return ResourceManager.GetString("STR_ErrorRefStressFactor", resourceCulture);
            }
        }
        
        internal static string STR_ErrorReH {
            get {
                return ResourceManager.GetString("STR_ErrorReH", resourceCulture);
            }
        }
        
        internal static string STR_ErrorRi {
            get {
                return ResourceManager.GetString("STR_ErrorRi", resourceCulture);
            }
        }
        
        internal static string STR_ErrorRltB {
            get {
                return ResourceManager.GetString("STR_ErrorRltB", resourceCulture);
            }
        }
        
        internal static string STR_ErrorScalingYield {
            get {
                return ResourceManager.GetString("STR_ErrorScalingYield", resourceCulture);
            }
        }
        
        internal static string STR_ErrorSecondaryStressNotSet {
            get {
                return ResourceManager.GetString("STR_ErrorSecondaryStressNotSet", resourceCulture);
            }
        }
        
        internal static string STR_ErrorSecondaryUTSAT {
            get {
                return ResourceManager.GetString("STR_ErrorSecondaryUTSAT", resourceCulture);
            }
        }
        
        internal static string STR_ErrorSecondaryYieldAT {
            get {
                return ResourceManager.GetString("STR_ErrorSecondaryYieldAT", resourceCulture);
            }
        }
        
        internal static string STR_ErrorSecondaryYieldRT {
            get {
                return ResourceManager.GetString("STR_ErrorSecondaryYieldRT", resourceCulture);
            }
        }
        
        internal static string STR_ErrorTheta {
            get {
                return ResourceManager.GetString("STR_ErrorTheta", resourceCulture);
            }
        }
        
        internal static string STR_ErrorToughMat {
            get {
                return ResourceManager.GetString("STR_ErrorToughMat", resourceCulture);
            }
        }
        
        internal static string STR_ErrorToughnessPoints {
            get {
                return ResourceManager.GetString("STR_ErrorToughnessPoints", resourceCulture);
            }
        }
        
        internal static string STR_Errortw {
            get {
                return ResourceManager.GetString("STR_Errortw", resourceCulture);
            }
        }
        
        internal static string STR_ErrorUserDefinedM {
            get {
                return ResourceManager.GetString("STR_ErrorUserDefinedM", resourceCulture);
            }
        }
        
        internal static string STR_ErrorUserdefinedToughnessMinTearing {
            get {
                return ResourceManager.GetString("STR_ErrorUserdefinedToughnessMinTearing", resourceCulture);
            }
        }
        
        internal static string STR_ErrorUTS {
            get {
                return ResourceManager.GetString("STR_ErrorUTS", resourceCulture);
            }
        }
        
        internal static string STR_ErrorW {
            get {
                return ResourceManager.GetString("STR_ErrorW", resourceCulture);
            }
        }
        
        internal static string STR_ErrorXoverBOutsideRange {
            get {
                return ResourceManager.GetString("STR_ErrorXoverBOutsideRange", resourceCulture);
            }
        }
        
        internal static string STR_Errory {
            get {
                return ResourceManager.GetString("STR_Errory", resourceCulture);
            }
        }
        
        internal static string STR_ErrorYield {
            get {
                return ResourceManager.GetString("STR_ErrorYield", resourceCulture);
            }
        }
        
        internal static string STR_ErrorYieldGtUTS {
            get {
                return ResourceManager.GetString("STR_ErrorYieldGtUTS", resourceCulture);
            }
        }
        
        internal static string STR_ErrorYoungsModulus {
            get {
                return ResourceManager.GetString("STR_ErrorYoungsModulus", resourceCulture);
            }
        }
        
        internal static string STR_Fatigue {
            get {
                return ResourceManager.GetString("STR_Fatigue", resourceCulture);
            }
        }
        
        internal static string STR_FractureAndFatigue {
            get {
                return ResourceManager.GetString("STR_FractureAndFatigue", resourceCulture);
            }
        }
        
        internal static string STR_KnownFlaw {
            get {
                return ResourceManager.GetString("STR_KnownFlaw", resourceCulture);
            }
        }
        
        internal static string STR_Level2A {
            get {
                return ResourceManager.GetString("STR_Level2A", resourceCulture);
            }
        }
        
        internal static string STR_LimitLoadFactor {
            get {
                return ResourceManager.GetString("STR_LimitLoadFactor", resourceCulture);
            }
        }
        
        internal static string STR_MisalignmentCruciform {
            get {
                return ResourceManager.GetString("STR_MisalignmentCruciform", resourceCulture);
            }
        }
        
        internal static string STR_MisalignmentFlatPlate {
            get {
                return ResourceManager.GetString("STR_MisalignmentFlatPlate", resourceCulture);
            }
        }
        
        internal static string STR_MisalignmentVessels {
            get {
                return ResourceManager.GetString("STR_MisalignmentVessels", resourceCulture);
            }
        }
        
        internal static string STR_Option1 {
            get {
                return ResourceManager.GetString("STR_Option1", resourceCulture);
            }
        }
        
        internal static string STR_Option1M {
            get {
                return ResourceManager.GetString("STR_Option1M", resourceCulture);
            }
        }
        
        internal static string STR_Option2 {
            get {
                return ResourceManager.GetString("STR_Option2", resourceCulture);
            }
        }
        
        internal static string STR_Option2M {
            get {
                return ResourceManager.GetString("STR_Option2M", resourceCulture);
            }
        }
        
        internal static string STR_Option2YieldParentCaption {
            get {
                return ResourceManager.GetString("STR_Option2YieldParentCaption", resourceCulture);
            }
        }
        
        internal static string STR_Option2YieldWeldCaption {
            get {
                return ResourceManager.GetString("STR_Option2YieldWeldCaption", resourceCulture);
            }
        }
        
        internal static string STR_ProofAppropriateYield {
            get {
                return ResourceManager.GetString("STR_ProofAppropriateYield", resourceCulture);
            }
        }
        
        internal static string STR_RambergOsgood {
            get {
                return ResourceManager.GetString("STR_RambergOsgood", resourceCulture);
            }
        }
        
        internal static string STR_ReferenceStressFactor {
            get {
                return ResourceManager.GetString("STR_ReferenceStressFactor", resourceCulture);
            }
        }
        
        internal static string STR_SensitiveCritical {
            get {
                return ResourceManager.GetString("STR_SensitiveCritical", resourceCulture);
            }
        }
        
        internal static string STR_Sensitivity {
            get {
                return ResourceManager.GetString("STR_Sensitivity", resourceCulture);
            }
        }
        
        internal static string STR_SSAsWelded {
            get {
                return ResourceManager.GetString("STR_SSAsWelded", resourceCulture);
            }
        }
        
        internal static string STR_SSKnown {
            get {
                return ResourceManager.GetString("STR_SSKnown", resourceCulture);
            }
        }
        
        internal static string STR_SSPWHT {
            get {
                return ResourceManager.GetString("STR_SSPWHT", resourceCulture);
            }
        }
        
        internal static string STR_SSWeight {
            get {
                return ResourceManager.GetString("STR_SSWeight", resourceCulture);
            }
        }
        
        internal static string STR_UnAcceptable {
            get {
                return ResourceManager.GetString("STR_UnAcceptable", resourceCulture);
            }
        }
        
        internal static string STR_UserDefinedFAD {
            get {
                return ResourceManager.GetString("STR_UserDefinedFAD", resourceCulture);
            }
        }
        
        internal static string STR_UTSCaption {
            get {
                return ResourceManager.GetString("STR_UTSCaption", resourceCulture);
            }
        }
        
        internal static string STR_UTSCaptionOption2 {
            get {
                return ResourceManager.GetString("STR_UTSCaptionOption2", resourceCulture);
            }
        }
        
        internal static string STR_WeldMaterialTensileProperties {
            get {
                return ResourceManager.GetString("STR_WeldMaterialTensileProperties", resourceCulture);
            }
        }
        
        internal static string STR_YieldCaptionDiscontinuity {
            get {
                return ResourceManager.GetString("STR_YieldCaptionDiscontinuity", resourceCulture);
            }
        }
        
        internal static string STR_YieldStrength1 {
            get {
                return ResourceManager.GetString("STR_YieldStrength1", resourceCulture);
            }
        }
        
        internal static string STR_YieldStrength2 {
            get {
                return ResourceManager.GetString("STR_YieldStrength2", resourceCulture);
            }
        }
        internal static string STR_KI {
            get {
                return ResourceManager.GetString("STR_KI", resourceCulture);
            }
        }
        
        internal static string STR_KIx_M24 {
            get {
                return ResourceManager.GetString("STR_KIx_M24", resourceCulture);
            }
        }
        
        internal static string STR_Keff {
            get {
                return ResourceManager.GetString("STR_Keff", resourceCulture);
            }
        }
        
        internal static string STR_Limit {
            get {
                return ResourceManager.GetString("STR_Limit", resourceCulture);
            }
        }
        
        internal static string STR_Lr {
            get {
                return ResourceManager.GetString("STR_Lr", resourceCulture);
            }
        }
        
        internal static string STR_Lr_Mismatch {
            get {
                return ResourceManager.GetString("STR_Lr_Mismatch", resourceCulture);
            }
        }
        
        internal static string STR_Lr_SigmaRef {
            get {
                return ResourceManager.GetString("STR_Lr_SigmaRef", resourceCulture);
            }
        }
        
        internal static string STR_Lr_SigmaRefProof {
            get {
                return ResourceManager.GetString("STR_Lr_SigmaRefProof", resourceCulture);
            }
        }
        
        internal static string STR_MultiAeff {
            get {
                return ResourceManager.GetString("STR_MultiAeff", resourceCulture);
            }
        }
        
        internal static string STR_MultiBeta {
            get {
                return ResourceManager.GetString("STR_MultiBeta", resourceCulture);
            }
        }
        
        internal static string STR_MultiKJS {
            get {
                return ResourceManager.GetString("STR_MultiKJS", resourceCulture);
            }
        }
        
        internal static string STR_SIF {
            get {
                return ResourceManager.GetString("STR_SIF", resourceCulture);
            }
        }
        
        internal static string STR_Theta {
            get {
                return ResourceManager.GetString("STR_Theta", resourceCulture);
            }
        }
        
        internal static string STR_V {
            get {
                return ResourceManager.GetString("STR_V", resourceCulture);
            }
        }
        
        internal static string STR_Walker_YsP {
            get {
                return ResourceManager.GetString("STR_Walker_YsP", resourceCulture);
            }
        }
        
        internal static string STR_Walker_YsS {
            get {
                return ResourceManager.GetString("STR_Walker_YsS", resourceCulture);
            }
        }
        
        internal static string STR_YsP {
            get {
                return ResourceManager.GetString("STR_YsP", resourceCulture);
            }
        }
        
        internal static string STR_YsS {
            get {
                return ResourceManager.GetString("STR_YsS", resourceCulture);
            }
        }
        
        internal static string STR_hLr {
            get {
                return ResourceManager.GetString("STR_hLr", resourceCulture);
            }
        }
        
        internal static string STR_rho {
            get {
                return ResourceManager.GetString("STR_rho", resourceCulture);
            }
        }
        
    }
}
