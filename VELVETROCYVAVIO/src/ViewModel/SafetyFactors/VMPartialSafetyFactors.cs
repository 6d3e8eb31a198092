/*
 * Looks up partial safety factors for stress, flaw size, toughness and yield from fixed tables. It
 * writes them, together with a target probability of failure, into a PartialSafetyFactors object.
 * The constructor builds the tables once through InitializeValues. Calculate then picks a column
 * from the failure consequence and the redundancy flag, and a row from each coefficient of
 * variation. The object passed to Calculate is kept in PSFs, which the validation members read
 * afterwards, so Calculate or the PSFs setter must run before any validation call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.SafetyFactors
{
    public class VMPartialSafetyFactors : IDataErrorInfo, IViewModel
    {
        /// <summary>
        /// Holds five targets, one per column index used in Calculate; every table below uses this
        /// same column order.
        /// </summary>
        private double[] _TargetPOF;
        /// <summary>
        /// Keyed by the stress coefficient of variation; each array holds one factor per column
        /// index, matching _TargetPOF.
        /// </summary>
        private Dictionary<double, double[]> _PSFStress;
        private Dictionary<double, double[]> _PSFFlaw;
        private Dictionary<double, double[]> _PSFToughness;
        private Dictionary<double, double[]> _PSFYield;
        public PartialSafetyFactors PSFs { get; set; } 
        public VMPartialSafetyFactors()
        {
            InitializeValues();
        }

        private void InitializeValues()
        {
            _TargetPOF = new double[5] {2.3E-1, 1E-3, 7E-5, 1E-5, 1E-7};

            _PSFStress = new Dictionary<double, double[]>();
            _PSFStress.Add(0.1, new double[] { 1.05, 1.2, 1.25, 1.3, 1.4 });
            _PSFStress.Add(0.2, new double[] { 1.1, 1.25, 1.35, 1.4, 1.55 });
            _PSFStress.Add(0.3, new double[] { 1.12, 1.4, 1.5, 1.6, 1.8 });


            _PSFFlaw = new Dictionary<double, double[]>();
            _PSFFlaw.Add(0.1, new double[] { 1, 1.4, 1.5, 1.7, 2.1 });
            _PSFFlaw.Add(0.2, new double[] { 1.05, 1.45, 1.55, 1.8, 2.2 });
            _PSFFlaw.Add(0.3, new double[] { 1.08, 1.5, 1.65, 1.9, 2.3 });
            _PSFFlaw.Add(0.5, new double[] { 1.15, 1.7, 1.85, 2.1, 2.5 });


            _PSFToughness = new Dictionary<double, double[]>();
            _PSFToughness.Add(0.1, new double[] { 1d, 1.3, 1.5, 1.7, 2 });
            _PSFToughness.Add(0.2, new double[] { 1, 1.8, 2.6, 3.2, 5.5 });
            _PSFToughness.Add(0.3, new double[] { 1, 2.85, 0, 0, 0 });


            // Only a 0.1 key exists, so any other YieldCOV throws KeyNotFoundException in
            // Calculate.
            _PSFYield = new Dictionary<double, double[]>();
            _PSFYield.Add(0.1, new double[] { 1, 1.05, 1.1, 1.2, 1.5 });
        }

        public void Calculate(PartialSafetyFactors _psf)
        {
            PSFs = _psf;

            // With factors switched off, every factor becomes 1.0 and the target probability is
            // left unchanged.
            if (!PSFs.UsePartialSafetyFactors)
            {
                PSFs.StressPSF = 1.0;
                PSFs.FlawPSF = 1.0;
                PSFs.ToughnessPSF = 1.0;
                PSFs.YieldPSF = 1.0;
                return;
            }

            // The column is the enum's integer value, shifted one place for a non-redundant
            // structure. For example, a consequence with value 2 and Redundant false gives index 3
            // and a target of 1E-5. The result must stay within 0..4, or the array reads throw.
            int index = (int)PSFs.Consequence;
            if (!PSFs.Redundant)
            {
                index += 1;
            }

            PSFs.TargetProbabilityOfFailure = _TargetPOF[index];

            // For any other source the four factors are not touched here; user-defined values are
            // checked by ValidateUD instead.
            if (PSFs.Source == PartialSafetyFactorSource.BS7910)
            {
                // Each COV value must equal a dictionary key exactly, since the lookups compare
                // doubles by equality; a missing key throws KeyNotFoundException.
                PSFs.StressPSF = _PSFStress[PSFs.StressCOV][index];
                PSFs.FlawPSF = _PSFFlaw[PSFs.FlawCOV][index];
                PSFs.ToughnessPSF = _PSFToughness[PSFs.ToughnessCOV][index];
                PSFs.YieldPSF = _PSFYield[PSFs.YieldCOV][index];
            }
        }

        public void Calculate(AssessmentCase _case)
        {
            PSFs = _case.PSFs;     
            Calculate(_case.PSFs);
        }

        /// <summary>
        /// Returns false, and moves a 0.3 toughness coefficient down to 0.1, when the consequence
        /// is VerySevere or when it is Severe on a non-redundant structure. Otherwise the 0.3
        /// option stays available and the object is not changed.
        /// </summary>
        public bool Tough03Enabled(PartialSafetyFactors _psf)
        {
            if (_psf.Consequence == PartialSafetyFactorFailureConsequence.VerySevere)
            {
                if (_psf.ToughnessCOV == 0.3)
                    _psf.ToughnessCOV = 0.1;

                return false;
            }
            else if (!_psf.Redundant)
            {
                if (_psf.Consequence == PartialSafetyFactorFailureConsequence.Severe)
                {
                    if (_psf.ToughnessCOV == 0.3)
                        _psf.ToughnessCOV = 0.1;

                    return false;
                }
            }
            return true;
        }

        public Dictionary<SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter> SensitivityParameters
        {
            get { return null; }
        }

        public Dictionary<SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter> CriticalityParameters
        {
            get { return null; }
        }

        #region Data Validation
        /// <summary>
        /// Runs GetValidationError for each name in ValidatedProperties and records every non-null
        /// message as an ErrorMessage at Error level.
        /// </summary>
        public ErrorList CheckParameters()
        {
            ErrorList list = new ErrorList();


            foreach (string propertyName in ValidatedProperties)
            {
                string errorMessage = "";

                if ((errorMessage = GetValidationError(propertyName)) != null)
                {
                    list.Add(new ErrorMessage(propertyName, errorMessage, 1, ErrorLevel.Error));                
                }
            }

            return list;
        }

        public bool IsValid
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// These names are the only keys GetValidationError accepts; any other name yields null.
        /// </summary>
        private static readonly string[] ValidatedProperties = new string[] { "UD Tough", "UD Flaw", "UD Stress", "UD Yield"};

        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return GetValidationError(propertyName); }
        }

        public string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                return null;
            }

            string error = null;

            // Each name maps to the matching user-defined factor on PSFs, so PSFs must not be null
            // here.
            switch (propertyName)
            {
                case "UD Tough":
                    error = ValidateUD(PSFs.UserDefinedToughnessPSF);
                    break;
                case "UD Flaw":
                    error = ValidateUD(PSFs.UserDefinedFlawPSF);
                    break;
                case "UD Yield":
                    error = ValidateUD(PSFs.UserDefinedYieldPSF);
                    break;
                case "UD Stress":
                    error = ValidateUD(PSFs.UserDefinedStressPSF);
                    break;
            }
            
            return error;
        }

        /// <summary>
        /// Checks only user-defined sources: a zero or negative value gives a formatted message,
        /// and any positive value passes.
        /// </summary>
        private string ValidateUD(double psf)
        {
            if (PSFs.Source != PartialSafetyFactorSource.UserDefined)
            {
                return null;
            }
            if (psf <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorPSF, psf);
            }

            return null;
        }


        #endregion
    }
}
