/*
 * Loads an XML analysis dataset into a typed dataset and maps its tables onto a new BasicDataModel
 * and its AssessmentCase: case details, geometry, misalignment, stresses, material, toughness,
 * partial safety factors, fatigue settings and sensitivity/criticality settings. ReadCW4File is
 * the only public entry point. It resets the user log and the model, then calls the private
 * readers in a fixed order; most of them read row 0 of one or more tables and write through the
 * Assessment property. The order matters: the tensile step writes into the primary stress
 * container, the secondary stress and toughness steps read the base material set by the tensile
 * step, and the fatigue steps check the solver set by the case details step. Criticality settings
 * take their initial value from the assessment loaded before them. Option strings the mapping does
 * not recognise are reported as text in Userlog and the logger, and the dataset is held until
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Toolkit;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using Common.Logging;

namespace VELVETRO.CYVAVIO.cw4
{
    /// <summary>
    /// Provides reading of Crackwise 4 analysis dataset files (xml format)
    /// </summary>
    public class CW4FileReader : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Collects readable messages about content that could not be mapped or was converted
        /// during a read. ReadCW4File replaces it with a new builder on every call, so messages
        /// never carry over from one file to the next.
        /// </summary>
        StringBuilder _userlog;
        /// <summary>
        /// Model being built by the current read. Every reader reaches its assessment through the
        /// Assessment property, so nothing works until ReadCW4File has created it.
        /// </summary>
        BasicDataModel _bdm;

        /// <summary>
        /// Shared by all instances. Most user log messages are repeated here at Info level, and the
        /// weight function notes at Debug level.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("CW4FileReader");
        //Assessment
        AssessmentCase Assessment { get { return _bdm.CurrentAssessment; } }
        //Dataset
        Crackwise4DataSet _cw4d;
        #endregion

        #region Public Properties
        /// <summary>
        /// A builder assigned here before a read is thrown away, because ReadCW4File assigns a
        /// fresh one; read it after the call to see that file's messages.
        /// </summary>
        public StringBuilder Userlog
        {
            get { return _userlog; }
            set { _userlog = value; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the loaded dataset now and tells the GC to skip the finalizer, since nothing is
        /// left for it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed dataset is released, and only on the explicit path (disposing true). On
        /// the finalizer path the dataset may already have been collected, so it is not touched.
        /// Setting the field to null makes a second call skip it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_cw4d != null)
                {
                    _cw4d.Dispose();
                    _cw4d = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Safety net for callers that never call Dispose; it passes false, so it releases nothing
        /// itself.
        /// </summary>
        ~CW4FileReader()
        {
            Dispose(false);
        }

        #region Public Methods
        /// <summary>
        /// Builds and returns a new model for the given path. A missing file returns an empty
        /// BasicDataModel, which is a different object from _bdm and has no CurrentAssessment set
        /// here. For an existing file the whole dataset is loaded, then each section reader fills
        /// part of the assessment. Errors from ReadXml or from a required table with no rows are
        /// not caught here and reach the caller.
        /// </summary>
        public BasicDataModel ReadCW4File(string filename)
        {
            // Reset per call so the log reflects only this file.
            Userlog = new StringBuilder();
            // The assessment must exist before any reader runs, because they all write through
            // Assessment.
            _bdm = new BasicDataModel();
            _bdm.CurrentAssessment = new AssessmentCase();

            // File.Exists returns false for null, empty or inaccessible paths as well, so those
            // also produce an empty model instead of an exception.
            if (!File.Exists(filename))
                return new BasicDataModel();

            // Each call replaces the held dataset; Dispose releases only the one loaded last.
            _cw4d = new Crackwise4DataSet();
            _cw4d.ReadXml(filename);

            // Case details come first because they set UnitSystem and CalculationSolver, which the
            // toughness and fatigue readers test later.
            ReadCaseDetails();
            ReadGeometry();
            ReadMisalignment();
            ReadPrimaryStresses();
            // Tensile properties must follow primary stresses, since they set
            // ReferenceStressFactor on the primary stress container. They must also precede
            // secondary stresses and toughness, which read Assessment.BaseMaterial.
            ReadTensileProperties();
            ReadSecondaryStresses();
            ReadToughness();
            ReadPSFs();
            ReadCyclicStresses();
            ReadFatigueCrackGrowth();
            // Runs last because the criticality initial value is read back from the fully loaded
            // assessment.
            ReadSensitiveCritical();

            return _bdm;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Maps a pair of lower-case object and variable names from the file onto a
        /// SensitiveCriticalParameter. Callers lower-case both strings first, so the case labels
        /// are all lower case and a mixed-case input would not match. Any unknown object, unknown
        /// variable, or null value falls through to NotSet. For example ("section", "mean radius")
        /// returns SectionRadius, and ("tensile", "youngs modulus") returns NotSet.
        /// </summary>
        private static SensitiveCriticalParameter FindSensitiveCriticalParameter(string _object, string _variable)
        {
            SensitiveCriticalParameter v = SensitiveCriticalParameter.NotSet;

            switch (_object)
            {
                // Each inner switch returns as soon as it matches. The break after it is reached
                // only when the variable is not listed for this object, which leaves v at NotSet.
                case "flaw":
                    switch (_variable)
                    {
                        case "length":
                            v = SensitiveCriticalParameter.FlawLength;
                            return v;
                        case "height":
                            v = SensitiveCriticalParameter.FlawHeight;
                            return v;
                        case "depth":
                            v = SensitiveCriticalParameter.FlawDepth;
                            return v;
                        case "ligament":
                            v = SensitiveCriticalParameter.FlawLigament;
                            return v;
                        // The two constant aspect ratio entries differ only in which dimension is
                        // entered. The "height length" wording maps to the value with c entered,
                        // and the "length height" wording to the value with a entered.
                        case "height length constant aspect ratio":
                            v = SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c;
                            return v;
                        case "length height constant aspect ratio":
                            v = SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a;
                            return v;
                        case "parametric angle":
                            v = SensitiveCriticalParameter.ParametricAngle;
                            return v;
                    }
                    break;
                case "section":
                    switch (_variable)
                    {
                        case "width":
                            v = SensitiveCriticalParameter.SectionWidth;
                            return v;
                        case "thickness":
                            v = SensitiveCriticalParameter.SectionThickness;
                            return v;
                        case "attachment length":
                            v = SensitiveCriticalParameter.AttachmentLength;
                            return v;
                        // Both "mean radius" and "radius" map to the same SectionRadius value.
                        case "mean radius":
                            v = SensitiveCriticalParameter.SectionRadius;
                            return v;
                        case "radius":
                            v = SensitiveCriticalParameter.SectionRadius;
                            return v;
                        case "weld throat thickness":
                            v = SensitiveCriticalParameter.WeldThroat;
                            return v;
                    }
                    break;
                case "primary stresses":
                    switch (_variable)
                    {
                        case "primary membrane stress pressure":
                            v = SensitiveCriticalParameter.Pmp;
                            return v;
                        case "primary membrane stress bending":
                            v = SensitiveCriticalParameter.Pmb;
                            return v;
                        case "primary membrane stress":
                            v = SensitiveCriticalParameter.Pm;
                            return v;
                        case "primary bending stress":
                            v = SensitiveCriticalParameter.Pb;
                            return v;
                        // The "enter pmp" wording maps to PmPbRatioEnteringPm and "enter pbp" to
                        // PmPbRatioEnteringPb.
                        case "primary stress constant ratio - enter pmp":
                            v = SensitiveCriticalParameter.PmPbRatioEnteringPm;
                            return v;
                        case "primary stress constant ratio - enter pbp":
                            v = SensitiveCriticalParameter.PmPbRatioEnteringPb;
                            return v;
                        case "ktm":
                            v = SensitiveCriticalParameter.Ktm;
                            return v;
                        case "ktb":
                            v = SensitiveCriticalParameter.Ktb;
                            return v;
                    }
                    break;
                case "secondary stresses":
                    switch (_variable)
                    {
                        case "appropriate yield room temperature":
                            v = SensitiveCriticalParameter.AppropriateYieldRT;
                            return v;
                        case "qb":
                            v = SensitiveCriticalParameter.Qb;
                            return v;
                        case "qm":
                            v = SensitiveCriticalParameter.Qm;
                            return v;
                        case "qtm":
                            v = SensitiveCriticalParameter.Qtm;
                            return v;
                        case "qtb":
                            v = SensitiveCriticalParameter.Qtb;
                            return v;
                    }
                    break;
                case "toughness":
                    switch (_variable)
                    {
                        case "toughmat":
                            v = SensitiveCriticalParameter.Toughness;
                            return v;
                    }
                    break;
                case "tensile":
                    switch (_variable)
                    {
                        case "strength (enter value of uts)":
                            v = SensitiveCriticalParameter.Yield_Vs_UTS_uts;
                            return v;
                        case "strength (enter value of yield)":
                            v = SensitiveCriticalParameter.Yield_Vs_UTS_yield;
                            return v;
                        case "tensile strength":
                            v = SensitiveCriticalParameter.UTS;
                            return v;
                        case "yield strength assessment temperature":
                            v = SensitiveCriticalParameter.YieldStrength;
                            return v;
                        // Listed but mapped to nothing, so Young's modulus comes back as NotSet
                        // and the caller logs it instead of storing solver settings.
                        case "youngs modulus":
                            break;
                    }
                    break;
            }
            // Reached for every unmatched combination; v is still NotSet here.
            return v;
        }

        /// <summary>
        /// Reads only the first row of the sensitivity table and of the criticality table, and
        /// handles the two independently. A recognised parameter becomes solver settings on the
        /// assessment. An unrecognised one, or a null or empty variable, leaves the settings
        /// untouched; only the unrecognised case writes a line to the user log.
        /// </summary>
        private void ReadSensitiveCritical()
        {
            // Nothing to do when both tables are empty; each table is checked again below because
            // either one may exist alone.
            if (_cw4d.SensitivitySettings.Rows.Count == 0 && _cw4d.CriticalitySettings.Rows.Count == 0)
                return;

            if (_cw4d.SensitivitySettings.Rows.Count > 0)
            {
                Crackwise4DataSet.SensitivitySettingsRow sensitivitySettings = (Crackwise4DataSet.SensitivitySettingsRow)_cw4d.SensitivitySettings.Rows[0];
                // The object and variable must both be non-null and the variable non-empty before
                // ToLower is called; an empty object string still passes and simply yields NotSet.
                if (sensitivitySettings != null && !sensitivitySettings.Is_objectNull() && !sensitivitySettings.IsvariableNull() && !string.IsNullOrEmpty(sensitivitySettings.variable))
                {
                    string _object = sensitivitySettings._object.ToLower();
                    string _variable = sensitivitySettings.variable.ToLower();
                    SensitiveCriticalParameter parameter = FindSensitiveCriticalParameter(_object, _variable);
                    if (parameter == SensitiveCriticalParameter.NotSet)
                    {
                        // No AppendLine follows, so this message runs straight into any later log
                        // text on the same line.
                        _userlog.AppendFormat("Sensitivity parameters were set to {0} {1}, min {2}, max {3}, increments {4}", sensitivitySettings._object, sensitivitySettings.variable, sensitivitySettings.minimum, sensitivitySettings.maximum, sensitivitySettings.increments);
                    }
                    else
                    {
                        // Sensitivity uses the file's minimum and maximum as the range and
                        // increments as the step count.
                        Assessment.SensitivitySolverSettings = new DataModel.SolverSettings.SensitivityCriticalityParameter()
                        {
                            Parameter = parameter,
                            InitialValue = sensitivitySettings.minimum,
                            FinalValue = sensitivitySettings.maximum,
                            Steps = sensitivitySettings.increments
                        };
                    }
                }
            }
            if (_cw4d.CriticalitySettings.Rows.Count > 0)
            {
                // Criticality has no stored start value in this mapping; it takes the step count
                // and initial step size from the file and the start value from the model.
                Crackwise4DataSet.CriticalitySettingsRow criticalitySettings = (Crackwise4DataSet.CriticalitySettingsRow)_cw4d.CriticalitySettings.Rows[0];
                if (criticalitySettings != null && !criticalitySettings.Is_objectNull() && !criticalitySettings.IsvariableNull() && !string.IsNullOrEmpty(criticalitySettings.variable))
                {
                    string _object = criticalitySettings._object.ToLower();
                    string _variable = criticalitySettings.variable.ToLower();
                    SensitiveCriticalParameter parameter = FindSensitiveCriticalParameter(_object, _variable);
                    if (parameter == SensitiveCriticalParameter.NotSet)
                    {
                        // Like the sensitivity message, this is appended without a line break.
                        _userlog.AppendFormat("Criticality parameters were set to {0} {1}, min {2}", criticalitySettings._object, criticalitySettings.variable, criticalitySettings.minimum);
                    }
                    else
                    {
                        Assessment.CriticalitySolverSettings = new DataModel.SolverSettings.SensitivityCriticalityParameter()
                        {
                            Parameter = parameter,
                            Steps = criticalitySettings.increments,
                            InitialStepSize = criticalitySettings.stepsize
                        };
                        // A view model is created for the new criticality parameter before its
                        // value is read from the assessment on the next line.
                        ViewModel.SensitivityCriticality.VMSensitiveCritical.CreateViewModelForParameter(Assessment.CriticalitySolverSettings, Assessment);
                        // InitialValue becomes whatever the assessment currently holds for the
                        // chosen parameter. This is why the method runs after every other reader.
                        Assessment.CriticalitySolverSettings.InitialValue = Assessment.CriticalitySolverSettings.GetValue(Assessment);
                    }
                }
            }
        }

        /// <summary>
        /// Fills project information, assessment date, unit system and solver type from row 0 of
        /// the Solution and Classes tables. Both tables must have at least one row, otherwise
        /// Rows[0] throws.
        /// </summary>
        private void ReadCaseDetails()
        {

            // The casts assume the typed dataset rows; Rows[0] on an empty table throws
            // IndexOutOfRangeException.
            Crackwise4DataSet.SolutionRow sr = (Crackwise4DataSet.SolutionRow)_cw4d.Solution.Rows[0];
            Crackwise4DataSet.ClassesRow classesRow = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];
            Assessment.CaseDetails = new VELVETRO.CYVAVIO.DataModel.CaseDetails.CaseGeneralInformation()
            {
                ProjectTitle = sr.ProjectTitle,
                ProjectNumber = sr.ProjectNumber,
                ProjectLeader = sr.ProjectLeader,
                Comments = StringConversion.StripRTF(sr.Comments).Trim()
            };
            DateTime date;
            date = new DateTime();
            // A date that TryParse cannot read leaves AssessmentDate at the value the new
            // CaseGeneralInformation gave it; parsing follows the current culture.
            if (DateTime.TryParse(sr.Date, out date))
                Assessment.CaseDetails.AssessmentDate = date;
            // The SIUnits flag chooses SI when true and US when false; the toughness reader later
            // depends on this choice.
            Assessment.UnitSystem = sr.SIUnits ? UnitSystem.SI : UnitSystem.US;
            // The solver name is compared without regard to case. "Fatigue" alone gives Fatigue
            // only, "Fracture and fatigue" sets both flags, and any other text, including an empty
            // one, gives Fracture.
            if (string.Compare(classesRow.Solver, "Fatigue", true) == 0)
            {
                Assessment.CalculationSolver = CalculationType.Fatigue;
            }
            else if (string.Compare(classesRow.Solver, "Fracture and fatigue", true) == 0)
            {
                // Both flags together mean that a later check for CalculationSolver == Fracture is
                // false, so the cyclic and fatigue readers still run for this case.
                Assessment.CalculationSolver = CalculationType.Fracture | CalculationType.Fatigue;
            }
            else
            {
                Assessment.CalculationSolver = CalculationType.Fracture;
            }
        }

        /// <summary>
        /// Tests whether a Classes row fits one geometry entry, comparing without regard to case.
        /// Flaw and section must match exactly. The stress intensity and reference stress codes may
        /// each either match or be "User Defined". So the four checks cover all combinations of
        /// matched and user-defined values. For example, the row (A2, B1, User Defined, D2) fits
        /// ("A2", "B1", "C2", "D2") through the second check.
        /// </summary>
        private static bool MatchingGeo(Crackwise4DataSet.ClassesRow cr, string flaw, string section, string sif, string refstr)
        {
            //Check for normal options
            if (
                string.Compare(cr.Flaw, flaw, true) == 0 &&
                  string.Compare(cr.Section, section, true) == 0 &&
                   string.Compare(cr.KSolution, sif, true) == 0 &&
                   string.Compare(cr.ReferenceStress, refstr, true) == 0
              )
                return true;

            // The stress intensity solution is user defined, so the code given for it is ignored.
            if (
    string.Compare(cr.Flaw, flaw, true) == 0 &&
      string.Compare(cr.Section, section, true) == 0 &&
       string.Compare(cr.KSolution, "User Defined", true) == 0 &&
       string.Compare(cr.ReferenceStress, refstr, true) == 0
  )
                return true;
            // The reference stress solution is user defined, so the code given for it is ignored.
            if (
    string.Compare(cr.Flaw, flaw, true) == 0 &&
      string.Compare(cr.Section, section, true) == 0 &&
       string.Compare(cr.KSolution, sif, true) == 0 &&
       string.Compare(cr.ReferenceStress, "User Defined", true) == 0
  )
                return true;
            // Both solutions are user defined, so only flaw and section decide the match.
            if (
                string.Compare(cr.Flaw, flaw, true) == 0 &&
                  string.Compare(cr.Section, section, true) == 0 &&
                   string.Compare(cr.KSolution, "User Defined", true) == 0 &&
                   string.Compare(cr.ReferenceStress, "User Defined", true) == 0
              )
                return true;
            // No combination fits, so the caller moves on to its next candidate entry.
            return false;

        }

        /// <summary>
        /// Picks the geometry and flaw type by testing the Classes row against a fixed list of code
        /// combinations, then loads user-defined solutions, flaw dimensions and the stress
        /// magnification settings. The first entry that matches wins. Because MatchingGeo accepts
        /// "User Defined" in place of a code, the order of entries matters. For example, (A3, B2,
        /// User Defined, D14) stops at the curved shell axial entry and never reaches the pipe
        /// entry with C15 and D14.
        /// </summary>
        private void ReadGeometry()
        {
            // A fresh FlawData is created before matching, so ReadFlawDimensions and Mk always
            // write into a new object for this file.
            Assessment.GeometryData = new FlawData();
            Crackwise4DataSet.ClassesRow cr = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];

            // Flaw, section, stress intensity and reference stress codes are passed in that order
            // to match the Classes columns.
            if (MatchingGeo(cr, "A1", "B1", "C1", "D1"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B1", "C2", "D2"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            }
            else if (MatchingGeo(cr, "A3", "B1", "C3", "D3"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.LongSurface);
            }
            else if (MatchingGeo(cr, "A4", "B1", "C4", "D4"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Embedded);
            }
            else if (MatchingGeo(cr, "A3", "B1", "C5", "D5"))
            {
                // Edge flaws share flaw code A3 and section B1 with long surface flaws and differ
                // only in the C5 and D5 solution codes.
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Edge);
            }
            else if (MatchingGeo(cr, "A5", "B1", "C6", "D6"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Corner);
            }
            else if (MatchingGeo(cr, "A1", "B2", "C9.1", "D9"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellAxial, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C9.2", "D12"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellAxial, FlawType.InternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C9.3", "D14"))
            {
                // The internal and external long surface entries share A3, B2 and C9.3 and are
                // told apart only by the reference stress code (D14 or D16, and D15 or D17 below).
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellAxial, FlawType.InternalLongSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C9.3", "D16"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellAxial, FlawType.ExternalLongSurface);
            }
            else if (MatchingGeo(cr, "A1", "B2", "C9.1", "D10"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellCircumferential, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C9.2", "D13"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellCircumferential, FlawType.InternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C9.3", "D15"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellCircumferential, FlawType.InternalLongSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C9.3", "D17"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CurvedShellCircumferential, FlawType.ExternalLongSurface);
            }
            else if (MatchingGeo(cr, "A1", "B2", "C10", "D9"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C13", "D12"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.InternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C15", "D14"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.InternalLongSurface);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C17", "D12"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.ExternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C15", "D16"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.ExternalLongSurface);
            }
            else if (MatchingGeo(cr, "A1", "B2", "C11", "D10"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersCircumferential, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C14", "D13"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersCircumferential, FlawType.InternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C16", "D15"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface);
            }
            else if (MatchingGeo(cr, "A2", "B2", "C2", "D13"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersCircumferential, FlawType.ExternalSurface);
            }
            else if (MatchingGeo(cr, "A3", "B2", "C18", "D17"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.PipesCylindersCircumferential, FlawType.ExternalLongSurface);
            }
            else if (MatchingGeo(cr, "A1", "B3", "C12", "D11"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Sphere, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A5", "B4", "C8", "D8"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Nozzle, FlawType.Corner);
            }
            else if (MatchingGeo(cr, "A5", "B4", "C7", "D7"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Nozzle, FlawType.SymmetricCorner);
            }
            else if (MatchingGeo(cr, "A2", "B5", "C21.2", "D18"))
            {
                // Both this entry and the next map to the same bar geometry and flaw type; they
                // differ only in the C21.2 and C21.1 stress intensity codes.
                Assessment.Geometry = new FlawMixin(GeometryType.Bar, FlawType.SemiCircularSurface);
            }
            else if (MatchingGeo(cr, "A2", "B5", "C21.1", "D18"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Bar, FlawType.SemiCircularSurface);
            }
            else if (MatchingGeo(cr, "A3", "B5", "C23", "D19"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Bar, FlawType.LongSurface);
            }
            else if (MatchingGeo(cr, "A3", "B5", "C20", "D18"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Bar, FlawType.Edge);
            }
            else if (MatchingGeo(cr, "A1", "B6", "C19", "D1"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.CruciformJoints, FlawType.ThroughThickness);
            }
            else if (MatchingGeo(cr, "A2", "B5", "C22.2", "D18"))
            {
                // Both bolt entries map to the same surface flaw; they differ only in C22.2 and
                // C22.1.
                Assessment.Geometry = new FlawMixin(GeometryType.Bolt, FlawType.Surface);
            }
            else if (MatchingGeo(cr, "A2", "B5", "C22.1", "D18"))
            {
                Assessment.Geometry = new FlawMixin(GeometryType.Bolt, FlawType.Surface);
            }
            else
            {
                // With no match the assessment gets a default FlawMixin. Both logs record the four
                // codes, and reading continues with the same SIF, reference stress and dimension
                // steps.
                Assessment.Geometry = new FlawMixin();
                _logger.InfoFormat("type not handled {0} {1} {2} {3}", cr.Flaw, cr.Section, cr.KSolution, cr.ReferenceStress);

                Userlog.AppendFormat("Flaw type not handled {0} {1} {2} {3}", cr.Flaw, cr.Section, cr.KSolution, cr.ReferenceStress).AppendLine();
            }
            // This check is separate from the matching, so a user-defined stress intensity
            // solution is loaded even when the geometry fell to the default.
            if (string.Compare(cr.KSolution, "user defined", true) == 0)
            {
                Assessment.Geometry.SIF = SIFSolution.UserDefined;
                // Requires at least one UserDefinedK row whenever the solution is "user defined";
                // Rows[0] throws otherwise.
                ReadUserDefinedSIF();
            }
            // Same pattern as above, for the reference stress solution and the
            // UserDefinedReferenceStress table.
            if (string.Compare(cr.ReferenceStress, "user defined", true) == 0)
            {
                Assessment.Geometry.RefStress = RefStressSolution.UserDefined;
                ReadUserDefinedRefStress();
            }
            // Dimensions and stress magnification settings are read for every file, whether or not
            // a geometry matched.
            ReadFlawDimensions(cr);
            Mk(cr);
        }

        /// <summary>
        /// Copies the two stress intensity values from the first user-defined K row and chooses
        /// their unit from the row's units text.
        /// </summary>
        private void ReadUserDefinedSIF()
        {
            Crackwise4DataSet.UserDefinedKRow udr = (Crackwise4DataSet.UserDefinedKRow)_cw4d.UserDefinedK.Rows[0];
            _bdm.CurrentAssessment.UserDefinedSIF = new VELVETRO.CYVAVIO.DataModel.Stresses.UserDefinedSIF();
            _bdm.CurrentAssessment.UserDefinedSIF.KIP = udr.KIP;
            _bdm.CurrentAssessment.UserDefinedSIF.KIS = udr.KIS;

            // KToughness1 is the default. The unit switches to KToughness2 when the units column
            // is null or equals "nmm" (any case); any other text keeps KToughness1.
            _bdm.CurrentAssessment.UserDefinedSIF.SIFUnits = UnitType.KToughness1;
            if (udr.IsunitsNull() || string.Compare(udr.units, "nmm", true) == 0)
                _bdm.CurrentAssessment.UserDefinedSIF.SIFUnits = UnitType.KToughness2;
        }
        /// <summary>
        /// Copies the single reference stress value from the first user-defined reference stress
        /// row; the table must have a row.
        /// </summary>
        private void ReadUserDefinedRefStress()
        {
            Crackwise4DataSet.UserDefinedReferenceStressRow udr = (Crackwise4DataSet.UserDefinedReferenceStressRow)_cw4d.UserDefinedReferenceStress.Rows[0];
            _bdm.CurrentAssessment.UserDefinedReferenceStress = new VELVETRO.CYVAVIO.DataModel.Stresses.UserDefinedReferenceStress();
            _bdm.CurrentAssessment.UserDefinedReferenceStress.SigmaRef = udr.referenceStress;
        }

        /// <summary>
        /// Converts the file's flaw length and height into the model's a and c values according to
        /// the flaw code, then copies the ligament, bending restraint, flaw location and section
        /// sizes. Uses row 0 of the Flaw and Section tables, so each must have a row. Worked
        /// examples: A2 with height 5 and length 20 gives a = 5 and c = 10; A4 with height 6 and
        /// length 20 gives a = 3 and c = 10.
        /// </summary>
        private void ReadFlawDimensions(Crackwise4DataSet.ClassesRow cr)
        {
            Crackwise4DataSet.FlawRow f = (Crackwise4DataSet.FlawRow)_cw4d.Flaw.Rows[0];
            Crackwise4DataSet.SectionRow s = (Crackwise4DataSet.SectionRow)_cw4d.Section.Rows[0];
            // ToUpper makes the switch accept lower-case codes; a null Flaw value would throw
            // here.
            switch (cr.Flaw.ToUpper())
            {
                // For A1 only a is set, to half the length (length 40 gives a = 20); c keeps its
                // default.
                case "A1":
                    Assessment.GeometryData.a = f.length / 2.0;
                    break;
                case "A2":
                    Assessment.GeometryData.a = f.height;
                    Assessment.GeometryData.c = f.length / 2.0;
                    break;
                // Both dimensions are halved for A4.
                case "A4":
                    Assessment.GeometryData.a = f.height / 2.0;
                    Assessment.GeometryData.c = f.length / 2.0;
                    break;
                // A3 and A5 take height and length unchanged, without halving.
                case "A3":
                case "A5":
                    Assessment.GeometryData.a = f.height;
                    Assessment.GeometryData.c = f.length;
                    break;
                // Other codes leave a and c at their defaults. The reader notes this in both logs
                // and carries on with the remaining fields.
                default:
                    _userlog.AppendFormat("Flaw type not supported {0}", cr.Flaw).AppendLine(); _logger.Info(string.Format("Flaw type not supported {0}", cr.Flaw)); break;
            }
            Assessment.GeometryData.p = f.ligament;
            // A true BendingRestraint flag maps to normal, and false to negligible.
            Assessment.GeometryData.BendingRestraint = cr.BendingRestraint ? BendingRestraint.normal : BendingRestraint.negligible;
            // The maximum parametric angle setting takes priority over kCalculationLocation. If
            // neither applies and the location text is neither "outside" nor "inside",
            // FlawLocation keeps its default.
            if (f.maxParametricAngleSetting)
            {
                Assessment.GeometryData.FlawLocation = FlawLocation.max;
            }
            else if (string.Compare(f.kCalculationLocation, "outside", true) == 0)
            {
                Assessment.GeometryData.FlawLocation = FlawLocation.outside;
            }
            else if (string.Compare(f.kCalculationLocation, "inside", true) == 0)
            {
                Assessment.GeometryData.FlawLocation = FlawLocation.inside;
            }

            // Section sizes are copied for every geometry, including ones that do not use them.
            Assessment.GeometryData.L = s.attachmentLength;
            Assessment.GeometryData.B = s.thickness;
            Assessment.GeometryData.W = s.width;
            Assessment.GeometryData.R = s.radiusOfHole;
            Assessment.GeometryData.tw = s.weldThroatThickness;
        }
        /// <summary>
        /// Sets the stress magnification solution type from the MKSolution text and loads the
        /// user-defined table points. It starts from none. A null MKSolution returns at once, so
        /// UseDistinctMkValues and UserDefinedMk are then left as the new FlawData created them.
        /// Unrecognised text keeps none, but the distinct-values flag and the points are still
        /// loaded.
        /// </summary>
        private void Mk(Crackwise4DataSet.ClassesRow cr)
        {
            Assessment.GeometryData.MkSolution = MkType.none;
            if (cr.IsMKSolutionNull()) return;
            // Compared without regard to case against the four names the reader recognises.
            if (string.Compare(cr.MKSolution, "2d fillet or partial penetration weld", true) == 0)
            {
                Assessment.GeometryData.MkSolution = MkType.MK2DLoadBearingFilletWeld;
            }
            else if (string.Compare(cr.MKSolution, "2d full penetration or attachment", true) == 0)
            {
                Assessment.GeometryData.MkSolution = MkType.MK2DFullPenetrationNonLoadBearing;
            }
            else if (string.Compare(cr.MKSolution, "3d", true) == 0)
            {
                Assessment.GeometryData.MkSolution = MkType.MK3D;
            }
            else if (string.Compare(cr.MKSolution, "user defined", true) == 0)
            {
                Assessment.GeometryData.MkSolution = MkType.MKUserDefined;
            }
            // The points are loaded whatever type was chosen, not only for the user-defined type.
            Assessment.GeometryData.UseDistinctMkValues = cr.UseDistinctMkValues;
            Assessment.GeometryData.UserDefinedMk = new List<MKPoint>();
            // Every row of the User_defined_Mk table becomes one MKPoint, in table order; an empty
            // table gives an empty list.
            foreach (Crackwise4DataSet.User_defined_MkRow mkr in _cw4d.User_defined_Mk.Rows)
            {
                Assessment.GeometryData.UserDefinedMk.Add(new MKPoint(mkr.xOverB, mkr.Mkm, mkr.Mkb, mkr.Mkm_c, mkr.Mkb_c));
            }
        }

        /// <summary>
        /// Builds a misalignment container from the first misalignment row. It adds one entry for
        /// each of the ten misalignment types; each entry reads the fields of one column group,
        /// from C0 for the first type through C9 for the last. The geometry family comes from the
        /// B2 flags and is tested in a fixed order: any of columns 0, 1 or 3 gives flat plates,
        /// then columns 2, 4, 5 or 9 give vessels, then columns 6, 7 or 8 give cruciform. With no
        /// flag set, the container keeps its default geometry.
        /// </summary>
        private void ReadMisalignment()
        {
            // A file without misalignment rows leaves Assessment.Misalignment untouched.
            if (_cw4d.MissalignmentData.Rows.Count == 0)
                return;

            // A new container per read means each type key is added only once below.
            Assessment.Misalignment = new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentContainer();

            Crackwise4DataSet.MissalignmentDataRow ms = (Crackwise4DataSet.MissalignmentDataRow)_cw4d.MissalignmentData.Rows[0];

            // The flat plate same thickness entry reads column group 0; each later Add reads the
            // next group.
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.FlatPlate_SameThickness,
                new DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C0,
                    B = ms.P2C0,
                    Kappa = ms.P5C0,
                    l1 = ms.P3C0,
                    l2 = ms.P4C0
                });
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.FlatPlate_DifferentThickness,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C1,
                    n = ms.P4C1,
                    B1 = ms.P2C1,
                    B2 = ms.P3C1
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Vessel_SeamWelds,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C2,
                    B1 = ms.P2C2,
                    B2 = ms.P3C2,
                    PoissionsRatio = ms.P4C2
                }
                );
            // PinnedEnds is the inverse of the B1 flag for this column, and the same inversion is
            // applied to the vessel angular entry.
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.FlatPlate_Angular,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    y = ms.P1C3,
                    B = ms.P2C3,
                    Two_l = ms.P3C3,
                    E = ms.P4C3,
                    Pm = ms.P5C3,
                    PinnedEnds = !ms.B1C3
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Vessel_Angular,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    d = ms.P1C4,
                    B = ms.P2C4,
                    Two_l = ms.P3C4,
                    v = ms.P6C4,
                    E = ms.P4C4,
                    Pm = ms.P5C4,
                    PinnedEnds = !ms.B1C4
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Vessel_Ovality,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    DMax = ms.P1C5,
                    DMin = ms.P2C5,
                    B1 = ms.P3C5,
                    v = ms.P7C5,
                    E = ms.P5C5,
                    Pressure = ms.P6C5,
                    Theta = ms.P4C5
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Cruciform_Toe,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C6,
                    B2 = ms.P2C6,
                    Kappa = ms.P5C6,
                    l1 = ms.P3C6,
                    l2 = ms.P4C6
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Cruciform_Angular,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    alpha = ms.P1C7,
                    B = ms.P2C7,
                    Kappa = ms.P5C7,
                    l1 = ms.P3C7,
                    l2 = ms.P4C7
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Cruciform_Root,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C8,
                    B = ms.P2C8,
                    h = ms.P3C8
                }
                );
            Assessment.Misalignment.Misalignment.Add(MisalignmentType.Vessel_GirthWelds,
                new VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment.MisalignmentData()
                {
                    e = ms.P1C9,
                    B1 = ms.P2C9,
                    B2 = ms.P3C9,
                    v = ms.P4C9,
                    D = ms.P5C9,
                    L = ms.P6C9
                }
                );

            //Work out which column is ticked so you know the geo
            if (ms.B2C0 || ms.B2C1 || ms.B2C3)
                Assessment.Misalignment.MisalignmentGeometry = MisalignmentGeometryType.FlatPlates;
            else if (ms.B2C2 || ms.B2C4 || ms.B2C5 || ms.B2C9)
                Assessment.Misalignment.MisalignmentGeometry = MisalignmentGeometryType.Vessels;
            else if (ms.B2C6 || ms.B2C7 || ms.B2C8)
                Assessment.Misalignment.MisalignmentGeometry = MisalignmentGeometryType.Cruciform;
        }

        /// <summary>
        /// Copies the first primary stress row into a linear primary stress container. The same
        /// file value feeds two model fields here: pmP sets both Pm and Pmp, and pbP sets both Pb
        /// and Pbl.
        /// </summary>
        private void ReadPrimaryStresses()
        {
            // With no rows the assessment keeps whatever primary stress container AssessmentCase
            // created. ReadTensileProperties later writes into that container.
            if (_cw4d.PrimaryStresses.Rows.Count == 0)
                return;

            Crackwise4DataSet.PrimaryStressesRow ps = (Crackwise4DataSet.PrimaryStressesRow)_cw4d.PrimaryStresses.Rows[0];

            // pmB and pbB become Pma and Pmb.
            Assessment.PrimaryStresses = new VELVETRO.CYVAVIO.DataModel.Stresses.Primary.PrimaryStressContainer()
            {
                Pm = ps.pmP,
                Pb = ps.pbP,
                Pmp = ps.pmP,
                Pma = ps.pmB,
                Pmb = ps.pbB,
                Pbl = ps.pbP,
                Ktm = ps.ktm,
                Ktb = ps.ktb,
                PrimaryStressType = PrimaryStressType.linear
            };
            // A weight function file still gets the linear type; only a note is written to the
            // logs.
            if (ps.weightFunction)
            {
                _logger.Debug("Weight function not yet implemented");
                _userlog.AppendLine("Weight function not yet implemented");
            }
        }

        /// <summary>
        /// Fills the secondary stress container from the first secondary stress row, choosing the
        /// residual stress type from the Classes row. It also loads proof test data when the file
        /// flags a proof test. It relies on ReadTensileProperties having run first, because a zero
        /// UTS falls back to the base material value.
        /// </summary>
        private void ReadSecondaryStresses()
        {
            if (_cw4d.SecondaryStresses.Rows.Count == 0)
                return;

            Crackwise4DataSet.SecondaryStressesRow ss = (Crackwise4DataSet.SecondaryStressesRow)_cw4d.SecondaryStresses.Rows[0];
            // The Classes table must have a row, as in the earlier readers.
            Crackwise4DataSet.ClassesRow classesRow = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];
            Assessment.SecondaryStresses = new VELVETRO.CYVAVIO.DataModel.Stresses.Secondary.SecondaryStressContainer();
            // Always rho here; the file does not choose the plasticity factor type.
            Assessment.SecondaryStresses.PlasticityFactorType = PlasticityFactorType.rho;
            Assessment.SecondaryStresses.Qm = ss.qm;
            Assessment.SecondaryStresses.Qb = ss.qb;
            Assessment.SecondaryStresses.Qtm = ss.qtm;
            Assessment.SecondaryStresses.Qtb = ss.qtb;
            // Comparisons ignore case. Text matching none of the four names leaves
            // SecondaryStressType at the container's default, while the Q values and the other
            // fields are still copied.
            if (string.Compare(classesRow.SecondaryStress, "as welded, general", true) == 0)
            {
                Assessment.SecondaryStresses.SecondaryStressType = SecondaryStressType.As_Welded;
            }
            else if (string.Compare(classesRow.SecondaryStress, "post weld heat treated", true) == 0)
            {
                Assessment.SecondaryStresses.SecondaryStressType = SecondaryStressType.PWHT;
                // Orientation 0 maps to transverse and any other number to parallel.
                Assessment.SecondaryStresses.PWHTOrientation = ss.orientation == 0 ? FlawOrientation.transverse : FlawOrientation.parallel;
                Assessment.SecondaryStresses.HeatTreatedBetween550and580C = ss.PWHTHeatTreatedRange;
            }
            else if (string.Compare(classesRow.SecondaryStress, "known residual stresses", true) == 0)
            {
                Assessment.SecondaryStresses.SecondaryStressType = SecondaryStressType.Known;
            }
            else if (string.Compare(classesRow.SecondaryStress, "weight function", true) == 0)
            {
                // A weight function keeps its own type, but only a note is logged; no weight
                // function data is read.
                Assessment.SecondaryStresses.SecondaryStressType = SecondaryStressType.AnnexQWeightFunction;
                _logger.Debug("Weight function not yet implemented");
                _userlog.AppendLine("Weight function not yet implemented");
            }

            Assessment.SecondaryStresses.RelaxationEnabled = ss.relaxation;
            Assessment.SecondaryStresses.AppropriateYieldAT = ss.appropriateYieldAT;
            Assessment.SecondaryStresses.AppropriateYieldRT = ss.appropriateYieldRT;
            Assessment.SecondaryStresses.AssessmentTemperatureGreaterThanRoomTemperature = ss.atgtrt;
            Assessment.SecondaryStresses.AssessmentTemperatureLessThanRoomTemperature = ss.atltrt;
            Assessment.SecondaryStresses.AppropriateUTSAT = ss.appropriateUTSAT;
            // A zero UTS in the file means "not given", so the base material UTS from the tensile
            // step is used. For example, 0 in the file with UTS 500 on the base material gives
            // AppropriateUTSAT = 500.
            if (Assessment.SecondaryStresses.AppropriateUTSAT == 0)
                Assessment.SecondaryStresses.AppropriateUTSAT = Assessment.BaseMaterial.UTS;

            if (ss.prooftest)
            {
                // When the flag is set, the ProofStresses table must have a row.
                Crackwise4DataSet.ProofStressesRow ps = (Crackwise4DataSet.ProofStressesRow)_cw4d.ProofStresses.Rows[0];
                Assessment.ProofTested = new VELVETRO.CYVAVIO.DataModel.Stresses.Primary.ProofTested();
                Assessment.ProofTested.AppropriateYield = ps.appropriateYieldAT;
                Assessment.ProofTested.Pb = ps.PbP;
                Assessment.ProofTested.Pm = ps.PmP;
                Assessment.ProofTested.Yield = ps._yield;
                Assessment.ProofTested.UTS = ps.tensile;
            }
        }

        /// <summary>
        /// Builds the base material and FAD settings from row 0 of the TensileProperties table,
        /// also using row 0 of the Classes and Fad tables. It sets the reference stress factor on
        /// the primary stresses and then picks the FAD type from the Classes text, loading curve
        /// data for the types that need it.
        /// </summary>
        private void ReadTensileProperties()
        {
            if (_cw4d.TensileProperties.Rows.Count == 0)
                return;

            Crackwise4DataSet.TensilePropertiesRow ts = (Crackwise4DataSet.TensilePropertiesRow)_cw4d.TensileProperties.Rows[0];
            Crackwise4DataSet.ClassesRow cr = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];
            // The Fad table must have a row whenever tensile properties are present.
            Crackwise4DataSet.FadRow fr = (Crackwise4DataSet.FadRow)_cw4d.Fad.Rows[0];
            // ContinuousYielding is the inverse of the file's YieldDiscontinuity flag.
            Assessment.BaseMaterial = new VELVETRO.CYVAVIO.DataModel.Material.MaterialProperties()
            {
                YieldStrength = ts.yieldAssessmentTemperature,
                UTS = ts.tensile,
                YoungsModulus = ts.youngsModulus,
                PoissonsRatio = ts.poissonsRatio,
                ContinuousYielding = !ts.YieldDiscontinuity,
                UpperYieldStrength = ts.upperYieldAssessmentTemperature
            };

            // A true engStressStrain flag selects engineering data, and false selects true
            // stress-strain data.
            Assessment.FADSettingsBase = new VELVETRO.CYVAVIO.DataModel.FAD.FADProperties()
            {
                TypeOfStressStrainData = ts.engStressStrain ? StressStrainType.EngineeringStressStrain : StressStrainType.TrueStressStrain
            };
            // A zero cutoff means no user limit; any other value sets LrMax here, but the Fad row
            // below can still override it.
            if (ts.cutoff != 0)
            {
                Assessment.FADSettingsBase.UserDefinedLrMax = true;
                Assessment.FADSettingsBase.LrMax = ts.cutoff;
            }

            // Writes into the container set by ReadPrimaryStresses, which is why that reader runs
            // first.
            Assessment.PrimaryStresses.ReferenceStressFactor = ts.refMultiplier;
            // Exact comparison with 1.0: a factor of 1.0 turns the factor off and any other value,
            // for example 1.2, turns it on.
            Assessment.PrimaryStresses.UseReferenceStressFactor = !(ts.refMultiplier == 1.0);

            // A positive cutoff on the Fad row wins over the tensile cutoff because it is applied
            // second. With a tensile cutoff of 1.2 and a Fad cutoff of 1.1, LrMax ends as 1.1.
            if (!fr.IsUserDefinedCutoffNull() && fr.UserDefinedCutoff > 0)
            {

                Assessment.FADSettingsBase.LrMax = fr.UserDefinedCutoff;
                Assessment.FADSettingsBase.UserDefinedLrMax = true;
            }


            // Lower-cased before matching; a null Fad value would throw here. The two listed older
            // options both give NoneSelected.
            switch (cr.Fad.ToLower())
            {
                case "level 1":
                case "bsi pd 6493:1991 level 2 fad (not bs 7910)":
                    Assessment.FADType = FADType.NoneSelected;
                    break;
                case "ramberg osgood":
                    Assessment.FADType = FADType.Ramberg_Osgood;
                    // The Ramberg-Osgood case needs a row in RambergOsgoodFAD.
                    Crackwise4DataSet.RambergOsgoodFADRow rofr = (Crackwise4DataSet.RambergOsgoodFADRow)_cw4d.RambergOsgoodFAD.Rows[0];
                    Assessment.FADSettingsBase.RambergOsgoodSettings = new VELVETRO.CYVAVIO.DataModel.FAD.RambergOsgoodProperties()
                        {
                            Constant = rofr.constant,
                            HardeningExponent = rofr.exponent,
                            ReferenceStrain = rofr.ReferenceStrain,
                            UserEnteredReferenceStrain= rofr.ReferenceStrain!=0,
                            NumberOfPoints = (int)fr.points
                        };
                    break;
                case "material specific fad":
                    Assessment.FADType = FADType.Material_Specific;
                    // Every material-specific row becomes one stress-strain point, in table order.
                    Assessment.FADSettingsBase.StressStrainData = new List<StressStrainPoint>();
                    foreach (Crackwise4DataSet.MaterialSpecificFADRow mc in _cw4d.MaterialSpecificFAD.Rows)
                    {
                        Assessment.FADSettingsBase.StressStrainData.Add(new StressStrainPoint(mc.stress, mc.strain));
                    }

                    break;
                case "user defined fad":
                    // Set to the same FAD type as the material-specific case, but filled with FAD
                    // points from the UserDefinedFAD table instead of stress-strain data.
                    Assessment.FADType = FADType.Material_Specific;
                    Assessment.FADSettingsBase.UserDefinedFADPoints = new List<FADPoint>();
                    foreach (Crackwise4DataSet.UserDefinedFADRow ufr in _cw4d.UserDefinedFAD.Rows)
                    {
                        Assessment.FADSettingsBase.UserDefinedFADPoints.Add(new FADPoint(ufr.x, ufr.y));
                    }
                    break;
                // Both yield discontinuity options map to FITNet option 1; the tensile row's own
                // YieldDiscontinuity flag already set ContinuousYielding above.
                case "yield discontinuity (or not known)":
                    Assessment.FADType = FADType.FITNet_Option_1;
                    break;
                case "no yield discontinuity":
                    Assessment.FADType = FADType.FITNet_Option_1;
                    break;
                default:
                    _userlog.AppendFormat("FAD type not supported {0}", cr.Fad).AppendLine(); _logger.Info(string.Format("FAD type not supported {0}", cr.Fad)); break;
            }
        }

        /// <summary>
        /// Builds toughness properties from the first toughness row and picks the toughness type
        /// from the Classes text. CTOD values are converted to a single K value using the base
        /// material from the tensile step, K values get a unit choice, and J values go on to the
        /// R-curve reader. Assessment levels above 2 turn on UseRCurve at first; the CTOD and K
        /// paths only log that R-curves are unsupported.
        /// </summary>
        private void ReadToughness()
        {
            if (_cw4d.Toughness.Rows.Count == 0)
                return;

            Crackwise4DataSet.ClassesRow cr = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];
            Crackwise4DataSet.ToughnessRow toughRow = (Crackwise4DataSet.ToughnessRow)_cw4d.Toughness.Rows[0];
            // The assessment level comes from the Solution row here, but ProcessRCurve later
            // replaces UseRCurve using the tensile row's level.
            Crackwise4DataSet.SolutionRow sol = (Crackwise4DataSet.SolutionRow)_cw4d.Solution.Rows[0];

            Assessment.Toughness = new VELVETRO.CYVAVIO.DataModel.Toughness.ToughnessProperties()
            {
                ToughMat = toughRow.toughness,
                UseRCurve = sol.AssesmentLevel > 2
            };
            // Lower-cased before matching; a null Toughness value would throw. Unknown text keeps
            // the default type with the raw toughness value and is logged.
            switch (cr.Toughness.ToLower())
            {
                case "ctod":
                    Assessment.Toughness.ToughnessType = ToughnessType.CTOD;
                    // For CTOD above level 2 the method stops here. The type stays CTOD and
                    // ToughMat keeps the raw file value, without conversion.
                    if (sol.AssesmentLevel > 2)
                    {
                        _userlog.AppendLine("CTOD Rcurves no longer supported");
                        _logger.Info("CTOD Rcurves no longer supported");
                        return;
                    }

                    //Change CTOD to K here
                    //calc the K mat
                    //do not use Rcurves
                    VELVETRO.CYVAVIO.DataModel.Toolkit.CTODToolkitData ctodData = new CTODToolkitData()
                    {
                        DeltaMat = toughRow.toughness,
                        UltimateTensileStrength = Assessment.BaseMaterial.UTS,
                        YieldStrength = Assessment.BaseMaterial.YieldStrength,
                        YoungsModulus = Assessment.BaseMaterial.YoungsModulus,
                        PoissonsRatio = Assessment.BaseMaterial.PoissonsRatio
                    };
                    // Calculate fills ctodData.KMat from the CTOD value and the base material
                    // properties; the object is read back just below.
                    VELVETRO.CYVAVIO.Toolkit.CTODToKMat.Calculate(ctodData);
                    Assessment.Toughness.ToughnessType = ToughnessType.K;
                    Assessment.Toughness.ToughnessUnits = UnitType.KToughness1;
                    // For SI assessments the calculated K is divided by √1000 (about 31.62), so
                    // 3162 becomes about 100.
                    if (Assessment.UnitSystem == UnitSystem.SI)
                        ctodData.KMat = ctodData.KMat / Math.Sqrt(1000);

                    // The converted value replaces the CTOD value set in the initializer, and the
                    // type is now K.
                    Assessment.Toughness.ToughMat = ctodData.KMat;

                    _userlog.AppendFormat("CTOD no longer supported, converting single toughness ({0}) value to K ({1})", toughRow.toughness, Assessment.Toughness.ToughMat).AppendLine();
                    _logger.Info(string.Format("CTOD no longer supported, converting single toughness ({0}) value to K ({1})", toughRow.toughness, Assessment.Toughness.ToughMat));
                    break;
                case "k":
                    Assessment.Toughness.ToughnessType = ToughnessType.K;
                    Assessment.Toughness.ToughnessUnits = UnitType.KToughness1;
                    if (Assessment.UnitSystem == UnitSystem.SI)
                    {
                        // For SI files the units text "mpa" (any case) keeps KToughness1 and any
                        // other text gives KToughness2; US files always use KToughness1.
                        Assessment.Toughness.ToughnessUnits = (string.Compare(toughRow.units, "mpa", true) == 0) ? UnitType.KToughness1 : UnitType.KToughness2;
                    }
                    // Above level 2 this only logs. UseRCurve stays true from the initializer, and
                    // no R-curve data is read on this path.
                    if (sol.AssesmentLevel > 2)
                    {
                        _userlog.AppendLine("K Rcurves no longer supported");
                        _logger.Info("K Rcurves no longer supported");
                    }
                    break;
                case "j":
                    Assessment.Toughness.ToughnessType = ToughnessType.J;
                    // Only J toughness loads R-curve data.
                    ProcessRCurve();
                    break;
                default:
                    _userlog.AppendFormat("Toughness type not supported {0}", cr.Toughness).AppendLine();
                    _logger.Info(string.Format("Toughness type not supported {0}", cr.Toughness));
                    break;
            }
        }

        /// <summary>
        /// Loads tearing settings and the R-curve equation for J toughness from the first RCurve
        /// row. If the RCurve table is empty it returns before changing anything, so UseRCurve
        /// keeps the level test from ReadToughness. Otherwise it needs a TensileProperties row for
        /// the level used here.
        /// </summary>
        private void ProcessRCurve()
        {
            Crackwise4DataSet.ClassesRow cr = (Crackwise4DataSet.ClassesRow)_cw4d.Classes.Rows[0];
            // The Classes row is read before this check, so an empty Classes table throws even
            // when there is no R-curve.
            if (_cw4d.RCurve.Rows.Count == 0)
                return;
            Crackwise4DataSet.RCurveRow rc = (Crackwise4DataSet.RCurveRow)_cw4d.RCurve.Rows[0];

            Crackwise4DataSet.TensilePropertiesRow ts = (Crackwise4DataSet.TensilePropertiesRow)_cw4d.TensileProperties.Rows[0];
            
            // Replaces the earlier value: only a tensile assessment level of exactly 3 turns the
            // R-curve on here.
            Assessment.Toughness.UseRCurve = (ts.assessmentLevel == 3); 
            Assessment.Toughness.MinTearing = rc.minimumTearing;
            Assessment.Toughness.MaxTearing = rc.maximumTearing;
            // The increment count is cast to int, so any fraction is dropped.
            Assessment.Toughness.NumberCalculations = (int)rc.tearingIncrements;
            // A null direction keeps the default. "length" and "depth" select one direction each,
            // and any other text selects both.
            if (!rc.IstearingDirectionNull())
                if (string.Compare(rc.tearingDirection, "length", true) == 0)
                    Assessment.Toughness.Direction = TearingDirection.LengthOnly;
                else if (string.Compare(rc.tearingDirection, "depth", true) == 0)
                    Assessment.Toughness.Direction = TearingDirection.DepthOnly;
                else
                    Assessment.Toughness.Direction = TearingDirection.LengthAndDepth;
            // A null R-curve type skips the equation entirely. RCurveParameters must already exist
            // on the toughness object, since its fields are assigned directly.
            if (!cr.IsRCurveNull())
                switch (cr.RCurve.ToLower())
                {
                    case "linear":
                        Assessment.Toughness.RCurveEquationType = RCurveType.Linear;
                        // The linear form uses two parameters; the two offset power law forms
                        // below also use P3.
                        Assessment.Toughness.RCurveParameters.u = rc.P1;
                        Assessment.Toughness.RCurveParameters.v = rc.P2;
                        break;
                    case "offset power law - type 2":
                        Assessment.Toughness.RCurveEquationType = RCurveType.OffsetPower2;
                        Assessment.Toughness.RCurveParameters.u = rc.P1;
                        Assessment.Toughness.RCurveParameters.v = rc.P2;
                        Assessment.Toughness.RCurveParameters.w = rc.P3;
                        break;
                    case "bs 7448 offset power law":
                        Assessment.Toughness.RCurveEquationType = RCurveType.OffsetPowerBS7448;
                        Assessment.Toughness.RCurveParameters.u = rc.P1;
                        Assessment.Toughness.RCurveParameters.v = rc.P2;
                        Assessment.Toughness.RCurveParameters.w = rc.P3;
                        break;
                    case "user defined":
                        Assessment.Toughness.RCurveEquationType = RCurveType.UserDefined;
                        // Every UserDefRCurve row becomes one tearing and toughness point, in
                        // table order.
                        Assessment.Toughness.UserDefinedTearingToughness = new List<DataModel.Toughness.TearingToughnessPoint>();
                        foreach (Crackwise4DataSet.UserDefRCurveRow udr in _cw4d.UserDefRCurve)
                        {
                            Assessment.Toughness.UserDefinedTearingToughness.Add(new DataModel.Toughness.TearingToughnessPoint(udr.tearing, udr.toughness));
                        }
                        break;
                    default:
                        _userlog.AppendFormat("RCurve type not supported {0}", cr.RCurve).AppendLine();
                        _logger.Info(string.Format("RCurve type not supported {0}", cr.RCurve));
                        break;
                }
        }

        /// <summary>
        /// Loads partial safety factors from the first Factors row. When pSFa, pSFd, pSFs and pSFt
        /// are all exactly 1, the factors are switched off and nothing else is copied. Otherwise it
        /// records the BS7910 source, the coefficients of variation, the failure consequence, the
        /// redundancy flag and the factors themselves, switching the source to user defined when
        /// the type text says so.
        /// </summary>
        private void ReadPSFs()
        {
            if (_cw4d.Factors.Rows.Count == 0)
                return;

            Assessment.PSFs = new VELVETRO.CYVAVIO.DataModel.SafetyFactors.PartialSafetyFactors();
            Crackwise4DataSet.FactorsRow f = (Crackwise4DataSet.FactorsRow)_cw4d.Factors.Rows[0];
            // Exact comparison, so a value such as 1.0000001 counts as a real factor. pSFy is not
            // part of this test.
            if (f.pSFa == 1 && f.pSFd == 1 && f.pSFs == 1 && f.pSFt == 1)
            {
                Assessment.PSFs.UsePartialSafetyFactors = false;
                return;
            }

            // BS7910 is the default here; the psfType check below can change it to user defined.
            Assessment.PSFs.Source = PartialSafetyFactorSource.BS7910;
            Assessment.PSFs.UsePartialSafetyFactors = true;
            Assessment.PSFs.ToughnessCOV = f.COVTough;
            Assessment.PSFs.StressCOV = f.COVStress;
            Assessment.PSFs.FlawCOV = f.COVFlaw;
            Assessment.PSFs.YieldCOV = f.COVYield;

            // Lower-cased before matching; a null value would throw, and text outside the four
            // names leaves Consequence at its default.
            switch (f.psfFailureCons.ToLower())
            {
                case "moderate":
                    Assessment.PSFs.Consequence = PartialSafetyFactorFailureConsequence.Moderate;
                    break;
                case "severe":
                    Assessment.PSFs.Consequence = PartialSafetyFactorFailureConsequence.Severe;
                    break;
                case "very severe":
                    Assessment.PSFs.Consequence = PartialSafetyFactorFailureConsequence.VerySevere;
                    break;
                case "extremely severe":
                    Assessment.PSFs.Consequence = PartialSafetyFactorFailureConsequence.ExtremelySevere;
                    break;
            }
            // Redundant only for "redundant component", ignoring case; any other text gives false.
            Assessment.PSFs.Redundant = (string.Compare(f.psfComponent, "redundant component", true) == 0);
            Assessment.PSFs.FlawPSF = f.pSFa;
            Assessment.PSFs.StressPSF = f.pSFs;
            Assessment.PSFs.ToughnessPSF = f.pSFt;
            Assessment.PSFs.YieldPSF = f.pSFy;
            // Unlike the other text tests in this reader, Equals is case-sensitive, so "user
            // defined" in lower case keeps the BS7910 source. A null psfType would throw here.
            if (f.psfType.Equals("User defined"))
            {
                Assessment.PSFs.Source = PartialSafetyFactorSource.UserDefined;
                Assessment.PSFs.UserDefinedFlawPSF = f.pSFa;
                Assessment.PSFs.UserDefinedStressPSF = f.pSFs;
                Assessment.PSFs.UserDefinedToughnessPSF = f.pSFt;
                Assessment.PSFs.UserDefinedYieldPSF = f.pSFy;
            }
        }

        /// <summary>
        /// Loads cyclic stress settings and the stress spectrum for fatigue runs. It skips files
        /// without cyclic stress rows and files whose solver is fracture only.
        /// </summary>
        private void ReadCyclicStresses()
        {
            // The comparison is exact, so a solver with both the fracture and fatigue flags still
            // loads cyclic data.
            if (_cw4d.CyclicStresses.Rows.Count == 0 || Assessment.CalculationSolver == CalculationType.Fracture)
                return;

            Crackwise4DataSet.CyclicStressesRow cs = (Crackwise4DataSet.CyclicStressesRow)_cw4d.CyclicStresses.Rows[0];
            Assessment.CyclicStressSettings = new VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue.CyclicStresses()
            {
                Blocks = cs.blocks,
                Increments = cs.Increments,
                Ktm = cs.ktm,
                Ktb = cs.ktb
            };
            // Every StressSpectra row becomes one point made of cycles, membrane range and bending
            // range, in table order; an empty table gives an empty list.
            Assessment.CyclicStressSettings.CyclicStressData = new List<CyclicStressDataPoint>();
            foreach (Crackwise4DataSet.StressSpectraRow ssr in _cw4d.StressSpectra.Rows)
            {
                Assessment.CyclicStressSettings.CyclicStressData.Add(new CyclicStressDataPoint(ssr.cycles, ssr.dPmP, ssr.dPbP));
            }
        }

        /// <summary>
        /// Loads Paris law settings and constants for fatigue runs from the first
        /// ParisScreenConstants row, with the same skip rules as ReadCyclicStresses. Each text
        /// option is compared without regard to case; a null option is skipped, and unknown text
        /// leaves the default except for the data source.
        /// </summary>
        private void ReadFatigueCrackGrowth()
        {
            if (_cw4d.ParisScreenConstants.Rows.Count == 0 || Assessment.CalculationSolver == CalculationType.Fracture)
                return;

            Crackwise4DataSet.ParisScreenConstantsRow ps = (Crackwise4DataSet.ParisScreenConstantsRow)_cw4d.ParisScreenConstants.Rows[0];

            Assessment.FatigueCrackGrowthSettings = new VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue.ParisLawConstants();
            // A null data source keeps the default. "User defined" and "BS 7910 recommended" are
            // matched by name, and any other text becomes the simplified option.
            if (!ps.IsDataSourceNull())
                if (string.Compare(ps.DataSource, "User defined", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.DataSource = ParisDataSource.UserDefined;
                else if (string.Compare(ps.DataSource, "BS 7910 recommended", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.DataSource = ParisDataSource.BS7910Recommended;
                else
                    Assessment.FatigueCrackGrowthSettings.DataSource = ParisDataSource.BS7910Simplified;
            // Stress ratio and reliability are read only for the recommended data source; for
            // other sources they keep their defaults.
            if (Assessment.FatigueCrackGrowthSettings.DataSource == ParisDataSource.BS7910Recommended)
            {
                Assessment.FatigueCrackGrowthSettings.StressRatio = ps.StressRatioVal;
                if (!ps.IsReliabilityNull())
                    if (string.Compare(ps.Reliability, "Mean", true) == 0)
                        Assessment.FatigueCrackGrowthSettings.Reliability = ParisReliability.Mean;
                    else if (string.Compare(ps.Reliability, "Mean plus 2 Std Deviations", true) == 0)
                        Assessment.FatigueCrackGrowthSettings.Reliability = ParisReliability.MeanPlus2;
            }
            // Environment, material type and marine environment each keep their default when the
            // text is null or unrecognised.
            if (!ps.IsEnvironmentNull())
                if (string.Compare(ps.Environment, "Marine", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.Environment = ParisEnvironment.Marine;
                else if (string.Compare(ps.Environment, "High Temperature", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.Environment = ParisEnvironment.HighTemperature;
                else if (string.Compare(ps.Environment, "Air", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.Environment = ParisEnvironment.Air;
            if (!ps.IsMaterialTypeNull())
                if (string.Compare(ps.MaterialType, "Aluminium", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MaterialType = ParisMaterialType.Aluminium;
                else if (string.Compare(ps.MaterialType, "Steel excluding austenitic", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MaterialType = ParisMaterialType.Steel;
                else if (string.Compare(ps.MaterialType, "Austenitic", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MaterialType = ParisMaterialType.Austenitic;
                else if (string.Compare(ps.MaterialType, "Non ferrous", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MaterialType = ParisMaterialType.NonFerrous;
            if (!ps.IsMarineEnvInfoNull())
                if (string.Compare(ps.MarineEnvInfo, "Free Corrosion", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MarineEnvironment = ParisMarineEnvironment.FreeCorrosion;
                else if (string.Compare(ps.MarineEnvInfo, "Cathodic protection -850mV, Ag/AgCl", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MarineEnvironment = ParisMarineEnvironment.CathodicProtection850;
                else if (string.Compare(ps.MarineEnvInfo, "Cathodic protection -1100mV, Ag/AgCl", true) == 0)
                    Assessment.FatigueCrackGrowthSettings.MarineEnvironment = ParisMarineEnvironment.CathodicProtection1100;  
            Assessment.FatigueCrackGrowthSettings.E20C = ps.E20C;
            Assessment.FatigueCrackGrowthSettings.EElevatedTemperature = ps.EElevT;
            Assessment.FatigueCrackGrowthSettings.EMaterial = ps.EMaterial;
            Assessment.FatigueCrackGrowthSettings.ParisLawData=new List<ParisConstantPoint>();
            // Every ParisConstants row becomes one point (dk, m, A), in table order; the list is
            // created even when the table is empty.
            foreach (Crackwise4DataSet.ParisConstantsRow r in _cw4d.ParisConstants.Rows)
	        {
                Assessment.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint(r.dk, r.m, r.A));
	        }
        }
        #endregion
    }
}
