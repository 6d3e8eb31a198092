using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel.CaseDetails;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Stresses;
using VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.AssessmentCases
{
    /// <summary>
    /// One assessment: its inputs, solver settings and results. Tags 200 to 299 are the stored
    /// format; the static settings apply to every case and are not stored.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class AssessmentCase
    {
        /// <summary>
        /// Results above this level are not kept (Types.Result.AddResult).
        /// </summary>
        public static ResultLevel ResultLevel { get; set; } = ResultLevel.Normal;

        /// <summary>
        /// Shared by every case and not stored in case files. The constructor does not create it,
        /// so it stays null until something sets it.
        /// </summary>
        public static GeneralSolverSettings SolverSettings { get; set; }

        /// <summary>
        /// Sections left out of the report (a set bit leaves the section out).
        /// </summary>
        public static ReportOption ReportOptions { get; set; }

        /// <summary>
        /// Every member is filled here so a new case has no null parts. protobuf-net runs this
        /// constructor when it loads a case, so a member missing from a file keeps the value made
        /// here.
        /// </summary>
        public AssessmentCase()
        {
            Geometry = new FlawMixin();
            GeometryData = new FlawData();
            BaseMaterial = new MaterialProperties();
            WeldMaterial = new MaterialProperties();
            PrimaryStresses = new PrimaryStressContainer();
            SecondaryStresses = new SecondaryStressContainer();
            ProofTested = new ProofTested();
            Misalignment = new MisalignmentContainer();
            CyclicStressSettings = new CyclicStresses();
            FatigueCrackGrowthSettings = new ParisLawConstants();
            Toughness = new ToughnessProperties();
            PSFs = new PartialSafetyFactors();
            FADSettingsBase = new FADProperties();
            FADSettingsWeld = new FADProperties();
            UserDefinedSIF = new UserDefinedSIF();
            UserDefinedReferenceStress = new UserDefinedReferenceStress();
            MultiAxialFracture = new MultiAxialFracture();
            CaseDetails = new CaseGeneralInformation();
            SensitivitySolverSettings = new SensitivityCriticalityParameter();
            CriticalitySolverSettings = new SensitivityCriticalityParameter();
            BackwardsFatigueSettings = new BackwardsFatigueSolverSettings();
            ProbabilisticSettings = new ProbabilisticSettings();
            ToolkitData = new SerializableDictionary<string, string>();

            Errors = new SerializableDictionary<int, ErrorList>();
            FractureResults = new SerializableDictionary<int, FractureResult>();
            FatigueResults = new SerializableDictionary<int, FatigueResult>();
            MultipleFatigueResults = new SerializableDictionary<FlawLocation, SerializableDictionary<int, FatigueResult>>();
            ReportedFatigueIndices = new SerializableDictionary<FlawLocation, int>();
            BackwardsFatigueResults = new SerializableDictionary<int, BackwardsFatigueResult>();
            GlobalResults = new SerializableDictionary<int, SensitiveCriticalResult>();
            ProbabilisticResults = new SerializableDictionary<int, ProbabilisticResult>();
            BackcheckResults = new List<BackcheckResult>();
        }

        #region Inputs

        /// <summary>
        /// The tag numbers are the file format. Renumbering or reusing a tag makes existing files
        /// load into the wrong member.
        /// </summary>
        [ProtoMember(200)]
        public CaseGeneralInformation CaseDetails { get; set; }

        [ProtoMember(201)]
        public UnitSystem UnitSystem { get; set; }

        [ProtoMember(202)]
        public CalculationType CalculationSolver { get; set; }

        [ProtoMember(203)]
        public FlawMixin Geometry { get; set; }

        [ProtoMember(204)]
        public FlawData GeometryData { get; set; }

        [ProtoMember(205)]
        public MaterialProperties BaseMaterial { get; set; }

        [ProtoMember(206)]
        public MaterialProperties WeldMaterial { get; set; }

        [ProtoMember(207)]
        public PrimaryStressContainer PrimaryStresses { get; set; }

        [ProtoMember(208)]
        public SecondaryStressContainer SecondaryStresses { get; set; }

        [ProtoMember(209)]
        public ProofTested ProofTested { get; set; }

        [ProtoMember(210)]
        public MisalignmentContainer Misalignment { get; set; }

        [ProtoMember(211)]
        public CyclicStresses CyclicStressSettings { get; set; }

        [ProtoMember(212)]
        public ParisLawConstants FatigueCrackGrowthSettings { get; set; }

        [ProtoMember(213)]
        public ToughnessProperties Toughness { get; set; }

        [ProtoMember(214)]
        public PartialSafetyFactors PSFs { get; set; }

        [ProtoMember(215)]
        public FADType FADType { get; set; }

        [ProtoMember(216)]
        public FADProperties FADSettingsBase { get; set; }

        [ProtoMember(217)]
        public FADProperties FADSettingsWeld { get; set; }

        [ProtoMember(218)]
        public UserDefinedSIF UserDefinedSIF { get; set; }

        [ProtoMember(219)]
        public UserDefinedReferenceStress UserDefinedReferenceStress { get; set; }

        [ProtoMember(220)]
        public MultiAxialFracture MultiAxialFracture { get; set; }

        [ProtoMember(221)]
        public CalculationStandard SIFStandard { get; set; }

        [ProtoMember(222)]
        public SerializableDictionary<string, string> ToolkitData { get; set; }

        #endregion

        #region Solver settings

        [ProtoMember(230)]
        public SensitivityCriticalityParameter SensitivitySolverSettings { get; set; }

        [ProtoMember(231)]
        public SensitivityCriticalityParameter CriticalitySolverSettings { get; set; }

        [ProtoMember(232)]
        public BackwardsFatigueSolverSettings BackwardsFatigueSettings { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write the value even when it is false.
        /// </summary>
        [ProtoMember(233, IsRequired = true)]
        public bool Probabilistic { get; set; }

        [ProtoMember(234)]
        public ProbabilisticSettings ProbabilisticSettings { get; set; }

        #endregion

        #region Results

        /// <summary>
        /// Has no tag, so it is not saved. A loaded or cloned case starts with the empty map from
        /// the constructor.
        /// </summary>
        public SerializableDictionary<int, ErrorList> Errors { get; set; }

        [ProtoMember(250)]
        public SerializableDictionary<int, FractureResult> FractureResults { get; set; }

        [ProtoMember(251)]
        public SerializableDictionary<int, FatigueResult> FatigueResults { get; set; }

        /// <summary>
        /// Has no tag, so it is not saved or cloned, unlike ReportedFatigueIndices below.
        /// </summary>
        public SerializableDictionary<FlawLocation, SerializableDictionary<int, FatigueResult>> MultipleFatigueResults { get; set; }

        /// <summary>
        /// This is a key into FatigueResults, not a list position. It is 0 until set.
        /// </summary>
        [ProtoMember(252)]
        public int ReportedFatigueIndex { get; set; }

        [ProtoMember(253)]
        public SerializableDictionary<FlawLocation, int> ReportedFatigueIndices { get; set; }

        /// <summary>
        /// The fatigue result at ReportedFatigueIndex, or null when there is none.
        /// </summary>
        public FatigueResult ReportedFatigueResult
        {
            // TryGetValue means an index with no result gives null instead of throwing.
            get
            {
                FatigueResult result;
                return FatigueResults.TryGetValue(ReportedFatigueIndex, out result) ? result : null;
            }
        }

        [ProtoMember(254)]
        public SerializableDictionary<int, BackwardsFatigueResult> BackwardsFatigueResults { get; set; }

        [ProtoMember(255)]
        public SerializableDictionary<int, SensitiveCriticalResult> GlobalResults { get; set; }

        [ProtoMember(256)]
        public SerializableDictionary<int, ProbabilisticResult> ProbabilisticResults { get; set; }

        [ProtoMember(257)]
        public List<BackcheckResult> BackcheckResults { get; set; }

        #endregion

        /// <summary>
        /// A deep copy, made through the stored format.
        /// </summary>
        public AssessmentCase Clone()
        {
            // Only tagged members survive the round trip. Errors and MultipleFatigueResults come
            // back empty, and the static settings stay shared.
            return BasicDataModel.DeepClone(this);
        }
    }
}
