/*
 * Builds, once per instance, a catalogue of problem setup cases and finds the one that fits a
 * flaw's settings. Each case pairs display labels with four keys: geometry G, flaw F, SIF solution
 * S and reference stress solution R. The list is filled in this order: standard rows, mismatch
 * rows, rows that need a license feature, and then user-defined variants of the earlier rows.
 * MatchingCase walks the list in that order, so row order decides which case a partial match
 * returns. The IDataErrorInfo members report no errors, the parameter dictionaries are null, and
 * CheckParameters and IsValid throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Logging;
using DeployLX.Licensing.v5;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Licensing;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.ProblemSetup
{
    public class VMProblemSetup : IDataErrorInfo, IViewModel
    {
        #region Members
        /// <summary>
        /// Filled only by InitializePossibleCases from the constructor, and never rebuilt, so
        /// entries reflect the license state at construction time.
        /// </summary>
        private List<ProblemSetupCase> _possibleCases;

        public List<ProblemSetupCase> PossibleCases
        {
            get { return _possibleCases; }
        }
        #endregion // Members

        /// <summary>
        /// Used only by MatchingCase, to log when a later geometry-and-flaw match replaces an
        /// earlier one.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger("VMProblemSetup ");
        /// <summary>
        /// The catalogue is built here, so any instance can serve MatchingCase straight away; the
        /// license check inside runs once per instance.
        /// </summary>
        public VMProblemSetup()
        {
            InitializePossibleCases();
        }

        /// <summary>
        /// Generates the possible cases
        /// </summary>
        private void InitializePossibleCases()
        {
            // Order matters: MatchingCase's fallback keeps the last row with the right geometry
            // and flaw, so rows added later win over earlier ones.
            _possibleCases = new List<ProblemSetupCase>();
            // Arguments are the geometry label, flaw label, SIF label and reference stress label
            // (display text), then the G, F, S and R keys; MatchingCase compares only the keys,
            // never the labels.
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Through-thickness", "M.3.1", "P.4.1", GeometryType.FlatPlate, FlawType.ThroughThickness, SIFSolution.BS7910_M_3_1, RefStressSolution.BS7910_P_4_1));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Surface", "M.4.1/M.4.2", "P.5.1", GeometryType.FlatPlate, FlawType.Surface, SIFSolution.BS7910_M_4_1, RefStressSolution.BS7910_P_5_1));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Long Surface", "M.4.3/M.4.4", "P.5.2", GeometryType.FlatPlate, FlawType.LongSurface, SIFSolution.BS7910_M_4_3, RefStressSolution.BS7910_P_5_2));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Embedded/Buried", "M.4.5", "P.5.3", GeometryType.FlatPlate, FlawType.Embedded, SIFSolution.BS7910_M_4_5, RefStressSolution.BS7910_P_5_3));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Edge", "M.3.2", "P.4.2", GeometryType.FlatPlate, FlawType.Edge, SIFSolution.BS7910_M_3_2, RefStressSolution.BS7910_P_4_2));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Corner", "M.5.1", "P.6.1", GeometryType.FlatPlate, FlawType.Corner, SIFSolution.BS7910_M_5_1, RefStressSolution.BS7910_P_6_1));
            // Shares G and F with the row above but uses the test SIF and reference stress
            // solutions; an exact match on S and R is what tells the two apart.
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Corner", "M.5.1.1 (Show multiple solution option)", "P.6.1.1(Show multiple solution option)", GeometryType.FlatPlate, FlawType.Corner, SIFSolution.BS7910_Test, RefStressSolution.BS7910_Test));

            // Every curved shell axial row except the embedded one uses the same SIF solution,
            // M_6, so within this group only R distinguishes the flaw types.
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "Through-thickness", "M.6", "P.8.1", GeometryType.CurvedShellAxial, FlawType.ThroughThickness, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_8_1));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "Internal surface", "M.6", "P.8.2", GeometryType.CurvedShellAxial, FlawType.InternalSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_8_2));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "Long internal surface", "M.6", "P.8.3", GeometryType.CurvedShellAxial, FlawType.InternalLongSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_8_3));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "External surface", "M.6", "P.8.4", GeometryType.CurvedShellAxial, FlawType.ExternalSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_8_4));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "Long external surface", "M.6", "P.8.5", GeometryType.CurvedShellAxial, FlawType.ExternalLongSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_8_5));
            // Embedded rows for each geometry reuse the flat plate embedded pair (M_4_5 with
            // P_5_3); only G changes.
            _possibleCases.Add(new ProblemSetupCase("Curved shell, axial flaw", "Embedded/Buried", "M.4.5", "P.5.3", GeometryType.CurvedShellAxial, FlawType.Embedded, SIFSolution.BS7910_M_4_5, RefStressSolution.BS7910_P_5_3));

            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "M.7.2.1", "P.8.1", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.BS7910_M_7_2_1, RefStressSolution.BS7910_P_8_1));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Internal surface", "M.7.2.2", "P.8.2", GeometryType.PipesCylindersAxial, FlawType.InternalSurface, SIFSolution.BS7910_M_7_2_2, RefStressSolution.BS7910_P_8_2));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Long internal surface", "M.7.2.3", "P.8.3", GeometryType.PipesCylindersAxial, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_2_3, RefStressSolution.BS7910_P_8_3));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "External surface", "M.7.2.4", "P.8.4", GeometryType.PipesCylindersAxial, FlawType.ExternalSurface, SIFSolution.BS7910_M_7_2_4, RefStressSolution.BS7910_P_8_4));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Long external surface", "M.7.2.5", "P.8.5", GeometryType.PipesCylindersAxial, FlawType.ExternalLongSurface, SIFSolution.BS7910_M_7_2_5, RefStressSolution.BS7910_P_8_5));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Embedded/Buried", "M.4.5", "P.5.3", GeometryType.PipesCylindersAxial, FlawType.Embedded, SIFSolution.BS7910_M_4_5, RefStressSolution.BS7910_P_5_3));

            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "Through-thickness", "M.6", "P.9.1", GeometryType.CurvedShellCircumferential, FlawType.ThroughThickness, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_9_1));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "Internal surface", "M.6", "P.9.2", GeometryType.CurvedShellCircumferential, FlawType.InternalSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_9_2));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "Fully circumferential internal surface", "M.6", "P.9.3", GeometryType.CurvedShellCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_9_3));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "External surface", "M.6", "P.9.4", GeometryType.CurvedShellCircumferential, FlawType.ExternalSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_9_4));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "Fully circumferential external surface", "M.6", "P.9.5", GeometryType.CurvedShellCircumferential, FlawType.ExternalLongSurface, SIFSolution.BS7910_M_6, RefStressSolution.BS7910_P_9_5));
            _possibleCases.Add(new ProblemSetupCase("Curved shell, circumferential flaw", "Embedded/Buried", "M.4.5", "P.5.3", GeometryType.CurvedShellCircumferential, FlawType.Embedded, SIFSolution.BS7910_M_4_5, RefStressSolution.BS7910_P_5_3));

            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Through-thickness", "M.7.3.1", "P.9.1", GeometryType.PipesCylindersCircumferential, FlawType.ThroughThickness, SIFSolution.BS7910_M_7_3_1, RefStressSolution.BS7910_P_9_1));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Internal surface", "M.7.3.2", "P.9.2", GeometryType.PipesCylindersCircumferential, FlawType.InternalSurface, SIFSolution.BS7910_M_7_3_2, RefStressSolution.BS7910_P_9_2));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential internal surface", "M.7.3.3", "P.9.3", GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_3_3, RefStressSolution.BS7910_P_9_3));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "External surface", "M.7.3.4", "P.9.4", GeometryType.PipesCylindersCircumferential, FlawType.ExternalSurface, SIFSolution.BS7910_M_7_3_4, RefStressSolution.BS7910_P_9_4));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential external surface", "M.7.3.5", "P.9.5", GeometryType.PipesCylindersCircumferential, FlawType.ExternalLongSurface, SIFSolution.BS7910_M_7_3_5, RefStressSolution.BS7910_P_9_5));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Embedded/Buried", "M.4.5", "P.5.3", GeometryType.PipesCylindersCircumferential, FlawType.Embedded, SIFSolution.BS7910_M_4_5, RefStressSolution.BS7910_P_5_3));

            _possibleCases.Add(new ProblemSetupCase("Sphere", "Through-thickness", "M.8", "P.11", GeometryType.Sphere, FlawType.ThroughThickness, SIFSolution.BS7910_M_8, RefStressSolution.BS7910_P_11));

            _possibleCases.Add(new ProblemSetupCase("Nozzle", "Corner", "M.5.3", "P.6.3", GeometryType.Nozzle, FlawType.Corner, SIFSolution.BS7910_M_5_3, RefStressSolution.BS7910_P_6_3));
            _possibleCases.Add(new ProblemSetupCase("Nozzle", "Symmetric-corner", "M.5.2", "P.6.2", GeometryType.Nozzle, FlawType.SymmetricCorner, SIFSolution.BS7910_M_5_2, RefStressSolution.BS7910_P_6_2));

            _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-circular surface", "M.10.2", "P.12.1", GeometryType.Bar, FlawType.SemiCircularSurface, SIFSolution.BS7910_M_10_2, RefStressSolution.BS7910_P_12_1));
            _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-elliptical surface", "M.10.3", "P.12.1", GeometryType.Bar, FlawType.SemiEllipticalSurface, SIFSolution.BS7910_M_10_3, RefStressSolution.BS7910_P_12_1));
            _possibleCases.Add(new ProblemSetupCase("Bar", "Long surface", "M.10.5", "P.12.2", GeometryType.Bar, FlawType.LongSurface, SIFSolution.BS7910_M_10_5, RefStressSolution.BS7910_P_12_2));
            _possibleCases.Add(new ProblemSetupCase("Bar", "Edge", "M.10.1", "P.12.1", GeometryType.Bar, FlawType.Edge, SIFSolution.BS7910_M_10_1, RefStressSolution.BS7910_P_12_1));

            _possibleCases.Add(new ProblemSetupCase("Bolt", "Surface", "M.10.4.1", "P.12.1", GeometryType.Bolt, FlawType.Surface, SIFSolution.BS7910_M_10_4_1, RefStressSolution.BS7910_P_12_1));

            _possibleCases.Add(new ProblemSetupCase("Cruciform joints", "Through-thickness", "M.11.2", "P.4.1", GeometryType.CruciformJoints, FlawType.ThroughThickness, SIFSolution.BS7910_M_11_2, RefStressSolution.BS7910_P_4_1));
            _possibleCases.Add(new ProblemSetupCase("Cruciform joints", "Weld toe, load carrying attachment", "M.11.1/M.4.1", "P.5.1", GeometryType.CruciformJoints, FlawType.WeldToe, SIFSolution.BS7910_M_11_1, RefStressSolution.BS7910_P_5_1));



            // These rows also pass a mismatch flaw location and mismatch solution. They share G, F
            // and S with the first flat plate row, so MatchingCase can only pick among them by R;
            // the mismatch fields are never compared.
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Through-thickness", "M.3.1", "P.13.2.2.1", GeometryType.FlatPlate, FlawType.ThroughThickness, SIFSolution.BS7910_M_3_1, RefStressSolution.BS7910_P_13_2_2_1, MismatchFlawLocation.WeldCentreLine, MismatchSolution.PlaneStress));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Through-thickness", "M.3.1", "P.13.2.2.2", GeometryType.FlatPlate, FlawType.ThroughThickness, SIFSolution.BS7910_M_3_1, RefStressSolution.BS7910_P_13_2_2_2, MismatchFlawLocation.WeldCentreLine, MismatchSolution.PlaneStrain));

            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Through-thickness", "M.3.1", "P.13.2.3.1", GeometryType.FlatPlate, FlawType.ThroughThickness, SIFSolution.BS7910_M_3_1, RefStressSolution.BS7910_P_13_2_3_1, MismatchFlawLocation.InterfaceBetweenWeldMaterialAndParentMaterial, MismatchSolution.PlaneStress));
            _possibleCases.Add(new ProblemSetupCase("Flat Plate", "Through-thickness", "M.3.1", "P.13.2.3.2", GeometryType.FlatPlate, FlawType.ThroughThickness, SIFSolution.BS7910_M_3_1, RefStressSolution.BS7910_P_13_2_3_2, MismatchFlawLocation.InterfaceBetweenWeldMaterialAndParentMaterial, MismatchSolution.PlaneStrain));

            // These four pipe rows share G, F and S and differ in R and flaw location; their
            // mismatch solution is NotUsed.
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential internal surface", "M.7.3.3", "P.13.5.3 (P.68a)", GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_3_3, RefStressSolution.BS7910_P_13_5_3_a, MismatchFlawLocation.WeldCentreLine, MismatchSolution.NotUsed));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential internal surface", "M.7.3.3", "P.13.5.4 (P.68a)", GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_3_3, RefStressSolution.BS7910_P_13_5_4_a, MismatchFlawLocation.InterfaceBetweenWeldMaterialAndParentMaterial, MismatchSolution.NotUsed));

            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential internal surface", "M.7.3.3", "P.13.5.3 (P.68b/c)", GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_3_3, RefStressSolution.BS7910_P_13_5_3_b, MismatchFlawLocation.WeldCentreLine, MismatchSolution.NotUsed));
            _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, circumferential flaw", "Fully circumferential internal surface", "M.7.3.3", "P.13.5.4 (P.68b/c)", GeometryType.PipesCylindersCircumferential, FlawType.InternalLongSurface, SIFSolution.BS7910_M_7_3_3, RefStressSolution.BS7910_P_13_5_4_b, MismatchFlawLocation.InterfaceBetweenWeldMaterialAndParentMaterial, MismatchSolution.NotUsed));


            // Variants are collected in a separate list and appended only at the end, so the loop
            // does not iterate over rows it is adding. It also sees only rows added so far, which
            // excludes the license-gated rows below.
            var customsol = new List<ProblemSetupCase>();
            foreach (var pc in _possibleCases)
            {
                // Rows flagged LimitLoadCase get no user-defined variants; all other rows get
                // three each.
                if (!pc.LimitLoadCase)
                {
                    // Keeps the source row's reference stress label and R, swapping in a
                    // user-defined SIF. The eight-argument constructor is used, so no mismatch
                    // location or mismatch solution is carried over.
                    customsol.Add(new ProblemSetupCase(pc.Geometry, pc.Flaw, "User Defined", pc.RefStress, pc.G, pc.F, SIFSolution.UserDefined, pc.R));
                    // Mirror of the previous line: keeps the source SIF and makes the reference
                    // stress user-defined.
                    customsol.Add(new ProblemSetupCase(pc.Geometry, pc.Flaw, pc.SIF, "User Defined", pc.G, pc.F, pc.S, RefStressSolution.UserDefined));
                    // Added once per source row, so a geometry and flaw with several eligible rows
                    // gets several entries with identical keys. For example, flat plate corner
                    // (two rows above) would get two UserDefined/UserDefined entries, and an exact
                    // match returns the first.
                    customsol.Add(new ProblemSetupCase(pc.Geometry, pc.Flaw, "User Defined", "User Defined", pc.G, pc.F, SIFSolution.UserDefined, RefStressSolution.UserDefined));
                }
            }

            // Checked once while building; without the feature these rows are simply absent, and
            // MatchingCase falls back to the other rows for the same geometry and flaw.
            if (LicenseHelper.Instance.HasFeature(LicenseFeatures.VELVETRO_Specific))
            {
                #region VELVETRO Specific solutions
                // These rows are added after the variant loop, so none of them gets automatic
                // user-defined variants.
                _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-elliptical surface", "Murakami. VELVETRO Only", "P.13.1", GeometryType.Bar, FlawType.SemiEllipticalSurface, SIFSolution.BS7910_M_10_3_b, RefStressSolution.BS7910_P_12_1));
                _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-elliptical surface", "Raju Newman Fracture mechanics 17th vol. EXTENDED AND SPECIFIC FOR 32489 VELVETRO Only", "P.13.1", GeometryType.Bar, FlawType.SemiEllipticalSurface, SIFSolution.RajuNewmanRoundBarFractureMechanics17FEAExtended_32489, RefStressSolution.BS7910_P_12_1));
                _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-elliptical surface", "Raju Newman Fracture mechanics 17th vol. EXTENDED AND SPECIFIC FOR 32489 VELVETRO Only V2", "P.13.1", GeometryType.Bar, FlawType.SemiEllipticalSurface, SIFSolution.RajuNewmanRoundBarFractureMechanics17FEAExtended_32489_1, RefStressSolution.BS7910_P_12_1));
                // Supplies the user-defined reference stress pairing explicitly, because the loop
                // above never saw the Murakami row.
                _possibleCases.Add(new ProblemSetupCase("Bar", "Semi-elliptical surface", "Murakami. VELVETRO Only", "User Defined", GeometryType.Bar, FlawType.SemiEllipticalSurface, SIFSolution.BS7910_M_10_3_b, RefStressSolution.UserDefined));

                // Six rows pair two SIF solutions (C156, C158) with three reference stress
                // solutions (D8, D9/D10, D11), all for through-thickness axial pipe flaws.
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.156) VELVETRO Only", "API D.5.1 (D.8) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C156, RefStressSolution.API579_D_5_1_1_D8));
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.156) VELVETRO Only", "API D.5.1 (D.9/D.10) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C156, RefStressSolution.API579_D_5_1_1_D9_10));
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.156) VELVETRO Only", "API D.5.1 (D.11) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C156, RefStressSolution.API579_D_5_1_1_D11));
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.158) VELVETRO Only", "API D.5.1 (D.8) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C158, RefStressSolution.API579_D_5_1_1_D8));
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.158) VELVETRO Only", "API D.5.1 (D.9/D.10) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C158, RefStressSolution.API579_D_5_1_1_D9_10));
                _possibleCases.Add(new ProblemSetupCase("Pipe/cylinder, axial flaw", "Through-thickness", "API C.5.1.1 (C.158) VELVETRO Only", "API D.5.1 (D.11) VELVETRO Only", GeometryType.PipesCylindersAxial, FlawType.ThroughThickness, SIFSolution.API579_C_5_1_1_C158, RefStressSolution.API579_D_5_1_1_D11));
                #endregion  // VELVETRO Specific solutions
            }

            // Appended last, so when no exact match exists, MatchingCase's fallback lands on a
            // user-defined variant whenever the geometry and flaw have one.
            _possibleCases.AddRange(customsol);
        }


        #region Implmentation of  IDataErrorInfo
        /// <summary>
        /// Empty, so GetValidationError returns null for every property name.
        /// </summary>
        static readonly string[] ValidatedProperties = { };
        /// <summary>
        /// Always null: the view model reports no object-level error.
        /// </summary>
        string IDataErrorInfo.Error { get { return null; } }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return GetValidationError(propertyName); }
        }

        /// <summary>
        /// Array.IndexOf on the empty ValidatedProperties array returns -1 for any name, including
        /// null, so the method returns null at the guard.
        /// </summary>
        public string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;
            return error;
        }
        #endregion //IDataErrorInfo Members

        /// <summary>
        /// Both dictionaries are null rather than empty, so IViewModel callers must null-check
        /// before enumerating.
        /// </summary>
        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters { get { return null; } }
        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters { get { return null; } }
        /// <summary>
        /// Throws NotSupportedException every time; callers working through IViewModel must not
        /// call this on a VMProblemSetup.
        /// </summary>
        public ErrorList CheckParameters()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reading this property throws NotSupportedException every time, like CheckParameters.
        /// </summary>
        public bool IsValid
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// One pass over the catalogue. It returns at once the first row whose G, F, R and S all
        /// equal the flaw's Section, Flaw, RefStress and SIF. Otherwise it returns the last row
        /// sharing only Section and Flaw, or null if no row does. Labels, LimitLoadCase and
        /// mismatch fields are not compared.
        /// </summary>
        public ProblemSetupCase MatchingCase(FlawMixin flaw)
        {
            ProblemSetupCase pcase = null;
            foreach (var possible in _possibleCases)
            {
                // An exact match wins even after earlier partial matches were recorded, and the
                // first of several identical-key rows is the one returned.
                if (possible.G == flaw.Section && possible.F == flaw.Flaw && possible.R == flaw.RefStress && possible.S == flaw.SIF)
                {
                    return possible;
                }

                // Rows that match on all four keys also pass this test, but they returned above;
                // only partial matches reach here.
                if (possible.G == flaw.Section && possible.F == flaw.Flaw)
                {
                    // Logs only when a partial match replaces an earlier one. The message shows
                    // the replacing row's labels and the flaw's values, in the order Flaw,
                    // Section, RefStress, SIF.
                    if (pcase != null)
                    {
                        _logger.Info(string.Format("Problem setup case best matched to PC: {0} {1} {2} {3} input FLAW: {4} {5} {6} {7}", possible.Geometry, possible.Flaw, possible.RefStress, possible.SIF, flaw.Flaw, flaw.Section, flaw.RefStress, flaw.SIF));
                    }
                    // The latest partial match overwrites the earlier one, which is why catalogue
                    // order decides the fallback.
                    pcase = possible;
                }
            }

            // Null when no row has this geometry and flaw. For example, a Sphere with a Corner
            // flaw has no row, and user-defined variants only copy existing pairs, so callers must
            // handle null.
            return pcase;
        }
    }
}
