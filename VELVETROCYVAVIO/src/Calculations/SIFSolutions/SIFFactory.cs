/*
 * Chooses and builds the stress intensity factor solution object for an assessment case and links
 * it to the case's stresses. The public SIFSolution entry first checks whether the case asks for a
 * user-defined solution. Otherwise it switches on the geometry section to one private method per
 * geometry, which switches on the flaw type and builds the matching solution from a view model
 * made by GeometryFactory. Any geometry and flaw pair with no matching case leaves the result
 * null, and the entry then returns null without further setup. A built solution gets the
 * limit-load and SIF flags, a two-way link with the primary stress, the case's solver type, and a
 * secondary stress when the case has any.
 */
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.Bar;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.Cruciform;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.Nozzle;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions
{
    public class SIFFactory
    {
        #region Private Methods

        /// <summary>
        /// Maps each of the six flat-plate flaw types to its own solution class. Any other flaw
        /// type, such as the internal and external surface variants used by the shell and pipe
        /// methods, falls through and returns null.
        /// </summary>
        private static BaseSIFSolution FlatPlateSIF(AssessmentCase _case)
        {
            BaseSIFSolution result = null;
            // Each branch asks GeometryFactory for a fresh view model, so the solution owns a view
            // model built from the case as it stands at this call.
            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness ://Through-thickness crack in plate
                    result = new SIFThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Surface ://Semi-ellipse or circle surface crack in plate
                    result = new SIFSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.LongSurface ://Long Surface
                    result = new SIFLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Embedded ://Embedded Ellipse or Circle
                    result = new SIFEmbedded(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Edge ://Edge Crack
                    result = new SIFEdge(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Corner ://Corner Crack
                    result = new SIFCorner(GeometryFactory.ViewModelFactory(_case));
                    break;
            }

            return result;
        }

        /// <summary>
        /// For circumferential flaws in curved shells, internal and external variants share one
        /// class per flaw shape. Any difference between the two sides must therefore come from the
        /// view model, not from the class chosen here.
        /// </summary>
        private static BaseSIFSolution CurvedShellCircumferentialSIF(AssessmentCase _case)
        {
            BaseSIFSolution result = null;
            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFCurvedShellCircumferentialThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalSurface:
                case FlawType.ExternalSurface:
                    result = new SIFCurvedShellCircumferentialSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalLongSurface:
                case FlawType.ExternalLongSurface:
                    result = new SIFCurvedShellCircumferentialLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                // Embedded flaws reuse the same SIFEmbedded class as the flat-plate method, so the
                // section only changes the view model passed in.
                case FlawType.Embedded:
                    result = new SIFEmbedded(GeometryFactory.ViewModelFactory(_case));
                    break;
            }

            return result;
        }

        /// <summary>
        /// For axial flaws in pipes and cylinders, unlike the curved-shell methods, internal and
        /// external surface flaws each get a separate class, as do their long-surface forms. Any
        /// flaw type not listed, such as Edge or Corner, returns null.
        /// </summary>
        private static BaseSIFSolution PipesCylindersAxialSIF(AssessmentCase _case)
        {
            BaseSIFSolution result = null;
            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFPipesCylindersAxialThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalSurface:
                    result = new SIFPipesCylindersAxialInternalSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalLongSurface:
                    result = new SIFPipesCylindersAxialInternalLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.ExternalSurface:
                    result = new SIFPipesCylindersAxialExternalSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.ExternalLongSurface:
                    result = new SIFPipesCylindersAxialExternalLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Embedded:
                    result = new SIFEmbedded(GeometryFactory.ViewModelFactory(_case));
                    break;
            }
            return result;
        }

        /// <summary>
        /// For circumferential flaws in pipes and cylinders, each of the five surface and
        /// through-thickness types selects its own branch, and embedded flaws fall back to the
        /// shared SIFEmbedded class.
        /// </summary>
        private static BaseSIFSolution PipesCylindersCircumferentialSIF(AssessmentCase _case)
        {
            BaseSIFSolution result = null;
            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFPipesCylindersCircumferentialThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;

                case FlawType.InternalSurface:
                    result = new SIFPipesCylindersCircumferentialInternalSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalLongSurface:
                    result = new SIFPipesCylindersCircumferentialInternalLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.ExternalSurface:
                    result = new SIFCurvedShellCircumferentialSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.ExternalLongSurface:
                    result = new SIFPipesCylindersCircumferentialExternalLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Embedded:
                    result = new SIFEmbedded(GeometryFactory.ViewModelFactory(_case));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Mirrors the circumferential curved-shell method: internal and external variants share
        /// one class for surface flaws and one for long-surface flaws.
        /// </summary>
        private static BaseSIFSolution CurvedShellAxialSIF(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFCurvedShellAxialThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalSurface:
                case FlawType.ExternalSurface:
                    result = new SIFCurvedShellAxialSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.InternalLongSurface:
                case FlawType.ExternalLongSurface:
                    result = new SIFCurvedShellAxialLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Embedded:
                    result = new SIFEmbedded(GeometryFactory.ViewModelFactory(_case));
                    break;
            }


            return result;
        }

        /// <summary>
        /// Nozzles accept only Corner and SymmetricCorner flaws; every other flaw type yields null,
        /// which makes the public entry return null.
        /// </summary>
        private static BaseSIFSolution NozzleSIFSolution(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.Corner:
                    result = new SIFNozzleCorner(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.SymmetricCorner:
                    result = new SIFNozzleSymmetricCorner(GeometryFactory.ViewModelFactory(_case));
                    break;
            }


            return result;
        }

        /// <summary>
        /// Bars support four flaw types. Only the semi-elliptical surface flaw also depends on the
        /// SIF solution chosen in the geometry, so the same flaw type can map to several classes.
        /// </summary>
        private static BaseSIFSolution BarSIFSolution(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.SemiCircularSurface:
                    result = new SIFBarSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.SemiEllipticalSurface:
                    // The SIF setting is tested in order against three named solutions. For
                    // example, a case whose SIF is
                    // RajuNewmanRoundBarFractureMechanics17FEAExtended_32489_1 fails the first two
                    // tests and matches the third.
                    if (_case.Geometry.SIF == global::VELVETRO.CYVAVIO.Types.SIFSolution.BS7910_M_10_3_b)
                    {
                        result = new SIFMurakamiRoundBarSemiEllipticalSurface(GeometryFactory.ViewModelFactory(_case));
                    }
                    else if (_case.Geometry.SIF == global::VELVETRO.CYVAVIO.Types.SIFSolution.RajuNewmanRoundBarFractureMechanics17FEAExtended_32489)
                    {
                        result = new SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489(GeometryFactory.ViewModelFactory(_case));
                    }
                    else if (_case.Geometry.SIF == global::VELVETRO.CYVAVIO.Types.SIFSolution.RajuNewmanRoundBarFractureMechanics17FEAExtended_32489_1)
                    {
                        result = new SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1(GeometryFactory.ViewModelFactory(_case));
                    }

                    else
                    {
                        // Any SIF setting not matched above, including UserDefined if it ever
                        // reached here, falls back to this default round-bar class.
                        result = new SIFRajuNewmanRoundBarSemiEllipticalSurface(GeometryFactory.ViewModelFactory(_case));
                    }
                    break;
                case FlawType.LongSurface:
                    result = new SIFBarLongSurface(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.Edge:
                    result = new SIFBarEdge(GeometryFactory.ViewModelFactory(_case));
                    break;
            }


            return result;
        }
        /// <summary>
        /// Bolts have a single supported flaw, Surface; any other flaw type returns null.
        /// </summary>
        private static BaseSIFSolution BoltSIFSolution(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.Surface:
                    result = new SIFBoltSurface(GeometryFactory.ViewModelFactory(_case));
                    break;

            }


            return result;
        }
        /// <summary>
        /// Cruciform joints support a through-thickness flaw and a weld-toe flaw, which always
        /// builds the load-carrying attachment solution.
        /// </summary>
        private static BaseSIFSolution CruciformSIFSolution(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFCruciformThroughThickness(GeometryFactory.ViewModelFactory(_case));
                    break;
                case FlawType.WeldToe:
                    result = new SIFCruciformWeldToeLoadCarryingAttachment(GeometryFactory.ViewModelFactory(_case));
                    break;
            }


            return result;
        }

        /// <summary>
        /// Spheres support only a through-thickness flaw, built as the equatorial-crack solution.
        /// </summary>
        private static BaseSIFSolution SphereSIFSolution(AssessmentCase _case)
        {
            BaseSIFSolution result = null;

            switch (_case.Geometry.Flaw)
            {
                case FlawType.ThroughThickness:
                    result = new SIFThroughThicknessEquatorialCrackInSphere(GeometryFactory.ViewModelFactory(_case));
                    break;
            }


            return result;
        }

        #endregion

        /// <summary>
        /// Callers pass their own primary stress so it can be shared; the overload below builds one
        /// from the case. Callers must handle a null return when the geometry and flaw pair has no
        /// solution.
        /// </summary>
        public static BaseSIFSolution SIFSolution(AssessmentCase CurrentCase, IPrimaryStress PrimaryStress)
        {
            BaseSIFSolution result = null;
            // A user-defined SIF takes precedence over the geometry section, so this path ignores
            // the flaw-type tables entirely.
            if (CurrentCase.Geometry.SIF == global::VELVETRO.CYVAVIO.Types.SIFSolution.UserDefined)
            {
                result = new SIFUserDefined(GeometryFactory.ViewModelFactory(CurrentCase));
                ((SIFUserDefined)result).UserDefinedSIF = CurrentCase.UserDefinedSIF;
                // For tabular data, the XML stored in the case's ToolkitData dictionary under this
                // exact key is read back into a UserDefinedSolutionData. Assigning it to
                // ToolkitData builds the interpolation table that the user-defined K properties
                // query.
                if (CurrentCase.UserDefinedSIF.TabularData)
                {
                    ((SIFUserDefined)result).TabularData = true;
                    ((SIFUserDefined)result).ToolkitData = XmlObjectSerializer<DataModel.Toolkit.UserDefinedSolutionData>.ReadFromXml(CurrentCase.ToolkitData["UserDefinedTabularSolutionToolkit.SIF"]);
                }
            }
            else
            {
                // A section that matches no case here leaves result null, which is caught by the
                // check below.
                switch (CurrentCase.Geometry.Section)
                {
                    case GeometryType.FlatPlate:
                        result = FlatPlateSIF(CurrentCase);
                        break;
                    case GeometryType.CurvedShellAxial:
                        result = CurvedShellAxialSIF(CurrentCase);
                        break;
                    case GeometryType.CurvedShellCircumferential:
                        result = CurvedShellCircumferentialSIF(CurrentCase);
                        break;
                    case GeometryType.PipesCylindersAxial:
                        result = PipesCylindersAxialSIF(CurrentCase);
                        break;
                    case GeometryType.PipesCylindersCircumferential:
                        result = PipesCylindersCircumferentialSIF(CurrentCase);
                        break;
                    case GeometryType.Nozzle:
                        result = NozzleSIFSolution(CurrentCase);
                        break;
                    case GeometryType.Bar:
                        result = BarSIFSolution(CurrentCase);
                        break;
                    case GeometryType.Bolt:
                        result = BoltSIFSolution(CurrentCase);
                        break;
                    case GeometryType.CruciformJoints:
                        result = CruciformSIFSolution(CurrentCase);
                        break;
                    case GeometryType.Sphere:
                        result = SphereSIFSolution(CurrentCase);//Sphere
                        break;
                }
            }

            // Returning early keeps the property assignments below from dereferencing a null
            // solution.
            if (result == null)
            {
                return null;
            }

            // Both flags are recomputed from the geometry settings on every call, so the view
            // model reflects the current case rather than any earlier state.
            result.ViewModel.UserDefinedLimitLoad = CurrentCase.Geometry.RefStress == RefStressSolution.UserDefined;
            result.ViewModel.UserDefinedSIF = CurrentCase.Geometry.SIF == global::VELVETRO.CYVAVIO.Types.SIFSolution.UserDefined;
            if (result != null)
            {
                // The link runs both ways: the primary stress receives the flaw view model and the
                // solution receives the primary stress.
                PrimaryStress.FlawViewModel = result.ViewModel;
                result.PrimaryStress = PrimaryStress;
            }

            // The solver type must be copied before any calculation, because solutions such as
            // SIFUserDefined branch on it inside KI.
            result.CalculationSolver = CurrentCase.CalculationSolver;
            // A secondary stress object is built only when the case has secondary stresses;
            // otherwise the solution's SecondaryStress is not assigned here.
            if(CurrentCase.SecondaryStresses != null)
            {
                result.SecondaryStress = new SecondaryStress(CurrentCase);
            }
            return result;
        }

        /// <summary>
        /// Builds a new PrimaryStress from the same case, then defers all selection and wiring to
        /// the two-argument overload.
        /// </summary>
        public static BaseSIFSolution SIFSolution(AssessmentCase CurrentCase)
        {
            return SIFSolution(CurrentCase, new PrimaryStress(CurrentCase));
        }
    }
}
