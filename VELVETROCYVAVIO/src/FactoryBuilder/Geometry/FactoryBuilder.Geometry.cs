/*
 * Builds flaw view models for assessment cases. The public FlawFactory picks a concrete
 * AbstractVMFlaw subclass from the geometry's section and then its flaw type, logging pairs it
 * does not handle, and then copies the user-defined limit load and SIF flags onto the result.
 * ViewModelFactory drives the full path. It gets the bare view model from FlawFactory, copies the
 * SIF and reference stress choices, tags API579 solutions, and sets solver, flaw data, units and
 * PSFs before calling PostProcessLoadedData. It then fits polynomials to the case's stresses. The
 * private overload instead reconciles flaw data and PSFs in both directions between case and view
 * model.
 */
using Common.Logging;
using JetBrains.Annotations;
using VELVETRO.CYVAVIO.Calculations.Stresses.SecondaryStresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Bar;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Cruciform;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.CurvedShell;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Nozzle;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.FactoryBuilder.Geometry
{
    /// <summary>
    /// This class contains static methods to build geometry view models    
    /// </summary>
    public class GeometryFactory
    {
        /// <summary>
        /// Shared logger; section and flaw pairs that no branch handles are reported at info level
        /// instead of raising an error.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("GeometryFactory");

        /// <summary>
        /// Build a Flaw view model for a given assessment case using IVMFlaw interface
        /// </summary>
        /// <param name="acase"></param>
        /// <returns></returns>
        static IVMFlaw FlawFactory(AssessmentCase acase)
        {
            // Builds the view model for the case's geometry, then reconciles it with the case:
            // whichever side already holds data wins, and a case with none adopts the view model's
            // defaults.
            var vmf = FlawFactory(acase.Geometry);
            // A null GeometryData means the case has no flaw data yet, so it takes the view
            // model's Flaw. Otherwise the stored data replaces the view model's.
            if (acase.GeometryData == null)
            {
                acase.GeometryData = vmf.Flaw;
            }
            else
            {
                vmf.Flaw = acase.GeometryData;
            }
            // PSFs follow the same rule independently of the flaw data, so a case can keep stored
            // geometry data yet adopt default PSFs.
            if (acase.PSFs == null)
            {
                acase.PSFs = vmf.PSFs;
            }
            else
            {
                vmf.PSFs = acase.PSFs;
            }
            return vmf;
        }

        /// <summary>
        /// Factory build on geometry from the geometry mix in object
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        public static AbstractVMFlaw FlawFactory(FlawMixin geometry)
        {
            AbstractVMFlaw vmf = null;
            // Selection is two-level, section first and then flaw type within it, so one FlawType
            // can give different classes: ThroughThickness gives VMThroughThickness on a flat
            // plate but VMSphereThroughThickness on a sphere.
            switch (geometry.Section)
            {
                case GeometryType.FlatPlate:
                    switch (geometry.Flaw)
                    {
                        case FlawType.ThroughThickness:                            
                            vmf = new VMThroughThickness();                            
                            // Mismatch is only ever switched on here; a false flag leaves whatever
                            // value the new view model starts with.
                            if (geometry.UseMismatch)
                            {
                                vmf.UseMismatch = true;
                            }
                            break;

                        case FlawType.Surface:
                            vmf = new VMFlawSurface();                                                                                                                                                
                            break;

                        case FlawType.LongSurface:
                            vmf = new VMFlawLongSurface();
                            break;

                        case FlawType.Embedded:
                            vmf = new VMFlawEmbedded();
                            break;

                        // LongEmbedded shares the edge-flaw view model with Edge.
                        case FlawType.LongEmbedded:
                        case FlawType.Edge:
                            vmf = new VMFlawEdge();
                            break;

                        case FlawType.Corner:
                            vmf = new VMFlawCorner();
                            break;
                        // WeldToe sits beside default, so on a flat plate it is logged as
                        // unexpected; weld toe flaws are built here only for cruciform joints.
                        case FlawType.WeldToe:
                        default:
                            _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);
                            break;
                    }
                    break;

                // Axial and circumferential shells share one branch; only ThroughThickness tells
                // them apart, through the nested check on Section.
                case GeometryType.CurvedShellAxial:
                case GeometryType.CurvedShellCircumferential:
                    switch (geometry.Flaw)
                    {
                        case FlawType.ThroughThickness:
                            if (geometry.Section == GeometryType.CurvedShellAxial)
                            {
                                vmf = new VMCurvedShellAxialThroughThickness();
                            }
                            else
                            {
                                vmf = new VMCurvedShellCircumferentialThroughThickness();
                            }
                            break;

                        // Internal and external surface flaws, in either shell orientation, all
                        // use the circumferential internal-surface view model.
                        case FlawType.InternalSurface:
                        case FlawType.ExternalSurface:
                            vmf = new VMCurvedShellCircumferentialInternalSurface();
                            break;

                        case FlawType.InternalLongSurface:
                        case FlawType.ExternalLongSurface:
                            vmf = new VMCurvedShellCircumferentialInternalLongSurface();
                            break;

                        // Embedded flaws reuse the flat-plate embedded view model, as they also do
                        // for axial and circumferential pipes.
                        case FlawType.Embedded:
                            vmf = new VMFlawEmbedded();
                            break;

                        default:
                            _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);
                            break;
                    }
                    break;

                case GeometryType.PipesCylindersAxial:
                    switch (geometry.Flaw)
                    {
                        case FlawType.ThroughThickness:
                            vmf = new VMPipesCylindersAxialThroughThickness();
                            break;

                        // Axial pipes share one class for internal and external surface flaws,
                        // while the long variants below get separate internal and external
                        // classes.
                        case FlawType.InternalSurface:
                        case FlawType.ExternalSurface:
                            vmf = new VMPipesCylindersAxialInternalSurface();
                            break;

                        case FlawType.InternalLongSurface:
                            vmf = new VMPipesCylindersAxialInternalLongSurface();
                            break;

                        case FlawType.ExternalLongSurface:
                            vmf = new VMPipesCylindersAxialExternalLongSurface();
                            break;

                        case FlawType.Embedded:
                            vmf = new VMFlawEmbedded();
                            break;

                        default:
                            _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);
                            break;
                    }
                    break;
                
                case GeometryType.PipesCylindersCircumferential:
                    switch (geometry.Flaw)
                    {
                        case FlawType.Embedded:
                            vmf = new VMFlawEmbedded();
                            break;

                        case FlawType.ThroughThickness:
                            vmf = new VMPipesCylindersCircumferentialThroughThickness();
                            break;

                        case FlawType.InternalSurface:
                        {
                            vmf = new VMPipesCylindersCircumferentialInternalSurface();
                            break;
                        }

                        // Among pipe flaws, only the long internal surface flaw in a
                        // circumferential pipe picks a mismatch solution here, and it is chosen
                        // from the reference stress solution.
                        case FlawType.InternalLongSurface:
                            vmf = new VMPipesCylindersCircumferentialInternalLongSurface();
                            if (geometry.UseMismatch)
                            {
                                vmf.UseMismatch = true;
                                // Example: RefStress BS7910_P_13_5_4_a gives P68a, while any other
                                // solution, UserDefined included, gives P68bc.
                                if (geometry.RefStress == RefStressSolution.BS7910_P_13_5_3_a ||
                                    geometry.RefStress == RefStressSolution.BS7910_P_13_5_4_a)
                                {
                                    vmf.MismatchSolution = MismatchSolution.P68a;
                                }
                                else
                                {
                                    vmf.MismatchSolution = MismatchSolution.P68bc;
                                }
                            }
                            break;

                        // An external surface flaw in a circumferential pipe reuses the
                        // curved-shell circumferential internal-surface view model.
                        case FlawType.ExternalSurface:
                            vmf = new VMCurvedShellCircumferentialInternalSurface();
                            break;

                        case FlawType.ExternalLongSurface:
                            vmf = new VMPipesCylindersCircumferentialExternalLongSurface();
                            break;

                        default:
                            _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);
                            break;
                    }
                    break;

                case GeometryType.Nozzle:
                    switch (geometry.Flaw)
                    {
                        // Nozzles accept Corner and SymmetricCorner alike, and both build the
                        // symmetric-corner view model.
                        case FlawType.Corner:
                        case FlawType.SymmetricCorner:
                            vmf = new VMNozzleSymmetricCorner();
                            break;

                        default:
                            _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);
                            break;
                    }                    
                    break;

                case GeometryType.Bar:
                    switch (geometry.Flaw)
                    {
                        // Long surface, edge and semicircular surface flaws in a bar share
                        // VMBarSurface. The Bar, Bolt, Cruciform and Sphere switches have no
                        // default, so flaw types they do not list are not logged.
                        case FlawType.LongSurface:
                        case FlawType.Edge:
                        case FlawType.SemiCircularSurface:
                            vmf = new VMBarSurface();
                            break;
                        case FlawType.SemiEllipticalSurface:
                            vmf = new VMBarSemiEllipticalSurface();
                            break;
                    }
                    break;

                case GeometryType.Bolt:
                    switch (geometry.Flaw)
                    {
                        case FlawType.Surface:
                            vmf = new VMBoltSurface();
                            break;
                    }
                    break;

                case GeometryType.CruciformJoints:
                    switch (geometry.Flaw)
                    {
                        case FlawType.ThroughThickness:
                            vmf = new VMCruciformThroughThickness();
                            break;

                        case FlawType.WeldToe:
                            vmf = new VMCruciformWeldToeLoadCarryingAttachment();
                            break;
                    }
                    break;

                case GeometryType.Sphere:
                    switch (geometry.Flaw)
                    {
                        case FlawType.ThroughThickness:
                            vmf = new VMSphereThroughThickness();
                            break;
                    }
                    break;

                // Any section not listed is logged together with its flaw type.
                default:
                    _logger.InfoFormat("Unexpected flawtype requested: {0} {1}", geometry.Section, geometry.Flaw);                    
                    break;
            }
            // These flags are set after the class is chosen, so the view model built here records
            // whether RefStress and SIF are UserDefined, whatever its class.
            vmf.UserDefinedLimitLoad = geometry.RefStress == RefStressSolution.UserDefined;
            vmf.UserDefinedSIF = geometry.SIF == SIFSolution.UserDefined;
            return vmf;
        }

        /// <summary>
        /// Create flaw view model from an assessmentcase
        /// </summary>
        /// <param name="_case"></param>
        /// <returns></returns>
        [NotNull]
        public static AbstractVMFlaw ViewModelFactory(AssessmentCase _case)
        {            
            // Gets the bare view model for the section and flaw type; the rest of the method fills
            // it from the case in a fixed order.
            var vmf = FlawFactory(_case.Geometry);           
            
            // The chosen solutions are copied as they are. The standards below are set only when a
            // solution comes from API579; otherwise they keep the view model's own value.
            vmf.SIF = _case.Geometry.SIF;
            vmf.RefStress = _case.Geometry.RefStress;

            // Example: SIF API579_C_5_1_1_C158 sets SIFStandard to API579, while RefStressStandard
            // is left untouched unless RefStress is D8, D9_10 or D11.
            if (_case.Geometry.SIF == SIFSolution.API579_C_5_1_1_C156 || _case.Geometry.SIF == SIFSolution.API579_C_5_1_1_C158)
            {
                vmf.SIFStandard = CalculationStandard.API579;
            }
            if (_case.Geometry.RefStress == RefStressSolution.API579_D_5_1_1_D8 ||
                _case.Geometry.RefStress == RefStressSolution.API579_D_5_1_1_D9_10 ||
                _case.Geometry.RefStress == RefStressSolution.API579_D_5_1_1_D11)
            {
                vmf.RefStressStandard = CalculationStandard.API579;
            }            
            vmf.SolverType = _case.CalculationSolver;
            // Unlike the private overload, flaw data is taken from the case unconditionally, and
            // nothing is written back to the case.
            vmf.Flaw = _case.GeometryData;
            vmf.UnitScheme = _case.UnitSystem;
            // PSFs are replaced only when the case has some, so a case without them leaves the
            // view model's defaults in place, and the case itself is not updated.
            if (_case.PSFs != null)
            {
                vmf.PSFs = _case.PSFs;
            }
            // Runs after solver, flaw data, units and PSFs are assigned; moving it earlier would
            // let it see the values the view model held before loading.
            vmf.PostProcessLoadedData();
            // The case's secondary and then primary stresses are each passed to the
            // weight-function polynomial fit before the view model is returned.
            WeightFunction.PolynomialFit(_case.SecondaryStresses);
            WeightFunction.PolynomialFit(_case.PrimaryStresses);
          
            return vmf;
        }
    }
}
