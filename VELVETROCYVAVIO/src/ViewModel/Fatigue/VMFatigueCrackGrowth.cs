/*
 * Holds one ParisLawConstants object and works on it in three ways. It tells a bound view which
 * inputs apply for the chosen data source, environment, material and weld setting. It validates
 * those inputs through IDataErrorInfo, CheckParameters and IsValid. On UpdateParisConstants it
 * rebuilds ParisLawData from built-in tables of DeltaK, m and A points. Every check and rebuild
 * reads the shared object's current fields, and the Selectable properties gate validation, so a
 * modulus is only checked when its Selectable property is true. UpdateParisConstants first writes
 * the table in base units and only then converts it for US units; UserDefined data is neither
 * rebuilt nor converted.
 */
namespace VELVETRO.CYVAVIO.ViewModel.Fatigue
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Types;

    using DataModel.Stresses.Fatigue;

    /// <summary>
    /// Class <c>VMFatigueCrackGrowth</c> defines a ViewModel for Fatigue Crack Growth.
    /// </summary>
    public class VMFatigueCrackGrowth : INotifyPropertyChanged, IDataErrorInfo, IViewModel
    {
        /// <summary>
        /// The one object that all members read and write. Rebuilding ParisLawData here changes the
        /// caller's constants directly, because this field refers to the same object that was
        /// passed to the constructor.
        /// </summary>
        private readonly ParisLawConstants _parisConstants;

        /// <summary>
        /// Declared for INotifyPropertyChanged, but no member of this class raises it. Bindings are
        /// therefore not told when IsDirty, RequiresCalculation or the derived Selectable values
        /// change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Names accepted by GetValidationError; any other name yields no error. CheckParameters
        /// and IsValid walk this array in order, so this order is also the order of reported
        /// errors.
        /// </summary>
        private static readonly string[] ValidatedProperties =
        {
            "StressRatio",
            "ESteel",
            "E20C",
            "EElevT",
            "EMaterial",
            "parisConstants",
        };

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public VMFatigueCrackGrowth(ParisLawConstants _paris)
        {
            // The argument is not checked for null, so a null value only fails later, on the first
            // member that reads _parisConstants.
            this._parisConstants = _paris;
        }

        /// <summary>
        /// Gets or sets is Dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return this.m_IsDirty;
            }

            set
            {
                // An equal value returns early. The setter only stores the flag and raises no
                // PropertyChanged.
                if (m_IsDirty == value)
                {
                    return;
                }

                m_IsDirty = value;
            }
        }
        private bool m_IsDirty;

        /// <summary>
        /// Gets or sets is RequiresCalculation.
        /// </summary>
        public bool RequiresCalculation
        {
            get
            {
                return this.m_RequiresCalculation;
            }

            set
            {
                // Same pattern as IsDirty: an unchanged value returns early, and nothing is
                // notified.
                if (m_RequiresCalculation == value)
                {
                    return;
                }

                m_RequiresCalculation = value;
            }
        }
        private bool m_RequiresCalculation;

        /// <summary>
        /// The object-level error is always null; errors are reported per property through the
        /// indexer.
        /// </summary>
        string IDataErrorInfo.Error => null;

        /// <summary>
        /// Bindings query this indexer by property name, and it passes the name straight to
        /// GetValidationError.
        /// </summary>
        string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

        private string GetValidationError(string propertyName)
        {
            // Test whether the property name field in the object is valid.
            // This method returns an error message if the property name is not valid.
            // If the property name is valid, null is returned.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                return null; // Unhandle Error
            }

            string error = null;

            switch (propertyName)
            {
                // These case labels must match the entries of ValidatedProperties. "parisConstants"
                // names no property and stands for the whole ParisLawData list.
                case "StressRatio":
                    error = ValidateStressRatio();
                    break;
                case "ESteel":
                    error = ValidateESteel();
                    break;
                case "E20C":
                    error = ValidateE20C();
                    break;
                case "EElevT":
                    error = ValidateEElevT();
                    break;
                case "EMaterial":
                    error = ValidateEMaterial();
                    break;
                case "parisConstants":
                    error = ValidateParisConstants();
                    break;
            }
            return error;
        }

        private string ValidateStressRatio()
        {
            if (!ReliabilitySelectable)
            {
                return null;
            }

            return null;
        }

        private string ValidateESteel()
        {
            // A modulus that is not selectable for the current data source and environment is not
            // checked at all, so a zero or negative stored value passes.
            if (!ESteelSelectable)
            {
                return null;
            }
            // Zero is rejected as well as negatives, because SimplifiedParisConstants divides by
            // both ESteel and EMaterial.
            if (_parisConstants.ESteel <= 0.0)
            {
                return string.Format(CommonStrings.STR_ErrorESteel, _parisConstants.ESteel);
            }
            return null;
        }

        private string ValidateE20C()
        {
            if (!E20CSelectable)
            {
                return null;
            }
            // Must be positive; E20C and EElevatedTemperature form the ratio that
            // SimplifiedParisConstants cubes in its HighTemperature case.
            if (_parisConstants.E20C <= 0.0)
            {
                return string.Format(CommonStrings.STR_ErrorE20C, _parisConstants.E20C);
            }
            return null;
        }

        private string ValidateEElevT()
        {
            // EElecTSelectable mirrors E20CSelectable, so both high temperature moduli are checked
            // under the same condition.
            if (!EElecTSelectable)
            {
                return null;
            }
            if (_parisConstants.EElevatedTemperature <= 0.0)
            {
                return string.Format(CommonStrings.STR_ErrorEElevated, _parisConstants.EElevatedTemperature);
            }
            return null;
        }

        private string ValidateEMaterial()
        {
            // EMaterialSelectable mirrors ESteelSelectable, so this check and ValidateESteel
            // always run together.
            if (!EMaterialSelectable)
            {
                return null;
            }
            if (_parisConstants.EMaterial <= 0.0)
            {
                return string.Format(CommonStrings.STR_ErrorEMaterial, _parisConstants.EMaterial);
            }
            return null;
        }

        private string ValidateParisConstants()
        {
            // Runs for every data source, so even UserDefined data must hold at least one point. A
            // null list and an empty list give the same message.
            if (_parisConstants.ParisLawData == null || _parisConstants.ParisLawData.Count <= 0)
            {
                return CommonStrings.STR_ErrorParisConstantsShouldExist;
            }

            // Returns on the first point with a negative DeltaK, so at most one message is
            // produced. A DeltaK of zero passes, as used by the FreeCorrosion tables, whose first
            // point is 0.0. A and m are not checked.
            foreach (ParisConstantPoint _p in _parisConstants.ParisLawData)
            {
                if (_p.DeltaK < 0.0)
                {
                    return string.Format(CommonStrings.STR_ErrorParisdK, _p.DeltaK);
                }
            }
            return null;
        }

        /// <summary>
        /// Method that checks the parameters entered.
        /// </summary>
        public ErrorList CheckParameters()
        {
            // Each validated name whose message is non-empty becomes one ErrorMessage carrying
            // that name, the value 1 and ErrorLevel.Error. When every check passes, the list is
            // empty.
            ErrorList rlist = new ErrorList();
            string msg = "";

            // Check model parameters
            Array.ForEach(ValidatedProperties, property =>
            {
                msg = GetValidationError(property);
                // Uses IsNullOrEmpty, so an empty message adds no entry. IsValid tests only for
                // null, so the two can disagree on an empty message.
                if (!string.IsNullOrEmpty(msg))
                {
                    rlist.Add(new ErrorMessage(property, msg, 1, ErrorLevel.Error));
                }
            });

            return rlist;
        }

        /// <summary>
        /// Gets if it's valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Stops at the first failing name and does not report which check failed.
                foreach (string property in ValidatedProperties)
                {
                    if (GetValidationError(property) != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the Sensitivity parameters. Not implemented.
        /// </summary>
        public Dictionary<SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter> SensitivityParameters
        {
            // Always null, like CriticalityParameters, so callers must accept a null dictionary.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the Criticality parameters. Not implemented.
        /// </summary>
        public Dictionary<SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter> CriticalityParameters
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets whether the Youngs Modulus for the owner object is editablle.
        /// </summary>
        public bool YoungsModulusEnabled
        {
            get
            {
                // Gives the same result as ESteelSelectable || E20CSelectable: true for
                // BS7910Simplified with either Air and a NonFerrous or Aluminium material, or the
                // HighTemperature environment.
                return (_parisConstants.DataSource == ParisDataSource.BS7910Simplified && ((_parisConstants.Environment == ParisEnvironment.Air && (_parisConstants.MaterialType == ParisMaterialType.NonFerrous || _parisConstants.MaterialType == ParisMaterialType.Aluminium)) || _parisConstants.Environment == ParisEnvironment.HighTemperature));
            }
        }

        /// <summary>
        /// Gets whether the High Temperature Environment for the owner object is selectable.
        /// </summary>
        public bool HighTemperatureEnvironmentSelectable
        {
            get
            {
                // HighTemperature is offered only for BS7910Simplified. Neither Recommended
                // builder has a HighTemperature branch.
                return (_parisConstants.DataSource == ParisDataSource.BS7910Simplified);
            }
        }

        /// <summary>
        /// Gets whether the material type for the owner object is selectable.
        /// </summary>
        public bool MaterialTypeSelectable
        {
            get
            {
                // MaterialType is read only by the Air branch of SimplifiedParisConstants, so it
                // is offered only in that case.
                return (_parisConstants.DataSource == ParisDataSource.BS7910Simplified && _parisConstants.Environment == ParisEnvironment.Air);
            }
        }

        /// <summary>
        /// Gets whether the environment for the owner object is selectable.
        /// </summary>
        public bool EnvironmentSelectable
        {
            get
            {
                // True for every data source except UserDefined, whose points UpdateParisConstants
                // leaves untouched.
                return (_parisConstants.DataSource != ParisDataSource.UserDefined);
            }
        }

        /// <summary>
        /// Gets whether the steel's young modulus for the owner object is selectable.
        /// </summary>
        public bool ESteelSelectable
        {
            get
            {
                // Builds on MaterialTypeSelectable. Steel and Austenitic materials, other
                // environments and non-Simplified sources therefore leave both moduli unchecked.
                return (MaterialTypeSelectable && (_parisConstants.MaterialType == ParisMaterialType.NonFerrous || _parisConstants.MaterialType == ParisMaterialType.Aluminium));
            }
        }

        /// <summary>
        /// Gets whether the E material for the owner object is selectable.
        /// </summary>
        public bool EMaterialSelectable
        {
            get
            {
                // Both moduli enter the Aluminium and NonFerrous scaling, so they are enabled
                // together.
                return ESteelSelectable;
            }
        }

        /// <summary>
        /// Gets whether the E20C for the owner object is selectable.
        /// </summary>
        public bool E20CSelectable
        {
            get
            {
                // E20C and EElevatedTemperature are used only by the HighTemperature branch of
                // SimplifiedParisConstants.
                return (_parisConstants.DataSource == ParisDataSource.BS7910Simplified && _parisConstants.Environment == ParisEnvironment.HighTemperature);
            }
        }

        /// <summary>
        /// Gets whether the E at elevated temperature for the owner object is selectable.
        /// </summary>
        public bool EElecTSelectable
        {
            get
            {
                return E20CSelectable;
            }
        }

        /// <summary>
        /// Gets whether the marine environment for the owner object is selectable.
        /// </summary>
        public bool MarineEnvironmentSelectable
        {
            get
            {
                // Requires Environment to already be Marine, not just a non-UserDefined source.
                // MarineEnvironment picks the sub-table in both the Simplified and Recommended
                // builders.
                return (_parisConstants.Environment == ParisEnvironment.Marine && EnvironmentSelectable);
            }
        }

        /// <summary>
        /// Gets whether the reliability for the owner object is selectable.
        /// </summary>
        public bool ReliabilitySelectable
        {
            get
            {
                // Reliability is read only by RecommendedParisConstantsWithoutWeld. The welded
                // tables ignore it, so it is disabled when Weld is set.
                return StressRatioSelectable && !_parisConstants.Weld;
            }
        }

        /// <summary>
        /// Gets whether the stress ratio for the owner object is selectable.
        /// </summary>
        public bool StressRatioSelectable
        {
            get
            {
                // StressRatio is read only by RecommendedParisConstantsWithoutWeld and dk(), yet
                // it stays selectable when Weld is set.
                return (_parisConstants.DataSource == ParisDataSource.BS7910Recommended);
            }
        }

        /// <summary>
        /// Method that updates the constants depending on the data source and the units.
        /// </summary>
        public void UpdateParisConstants(UnitSystem _scheme)
        {
            // Each builder replaces ParisLawData with a new list in base units. A value that a
            // builder's switch does not match leaves the previous list in place.
            if (_parisConstants.DataSource == ParisDataSource.BS7910Simplified)
            {
                // The Simplified tables do not read Weld, Reliability or StressRatio.
                SimplifiedParisConstants();
            }
            else if (_parisConstants.DataSource == ParisDataSource.BS7910Recommended)
            {
                // Weld chooses the builder; only the non-welded builder reads Reliability and
                // StressRatio.
                if (_parisConstants.Weld)
                {
                    RecommendedParisConstantsWithWeld();
                }
                else
                {
                    RecommendedParisConstantsWithoutWeld();
                }
            }

            // UserDefined returns before conversion, so a change of unit system never alters
            // user-supplied points.
            if (_parisConstants.DataSource == ParisDataSource.UserDefined)
            {
                return;
            }

            // Conversion runs after the rebuild. A repeated call for a matched case therefore
            // starts again from base values rather than converting twice.
            if (_scheme == UnitSystem.US)
            {
                ConvertConstantsToUSUnits();
            }
        }

        private void ConvertConstantsToUSUnits()
        {
            // The converted points go into a new list. m is copied unchanged because only DeltaK
            // and A are rescaled.
            List<ParisConstantPoint> pc_US = new List<ParisConstantPoint>();

            foreach (ParisConstantPoint _p in _parisConstants.ParisLawData)
            {
                pc_US.Add(new ParisConstantPoint(dkToUSUnits(_p), _p.m, AtoUSUnits(_p)));
            }

            // Clearing empties the old list instance for any other holder of it before the new
            // list takes its place.
            _parisConstants.ParisLawData.Clear();
            _parisConstants.ParisLawData = pc_US;
        }

        /// <summary>
        /// Each case installs two points, given in DeltaK, m, A order, with DeltaK rising from the
        /// first point to the second. The code branches on Environment, then on MarineEnvironment
        /// for Marine, then on Reliability, then on StressRatio (below 0.5, or 0.5 and above). In
        /// every branch, Mean keeps the MeanPlus2 exponents but uses smaller A values and a higher
        /// second DeltaK.
        /// </summary>
        private void RecommendedParisConstantsWithoutWeld()
        {
            switch (_parisConstants.Environment)
            {
                case ParisEnvironment.Air:
                    switch (_parisConstants.Reliability)
                    {
                        case ParisReliability.MeanPlus2:
                            // Below 0.5, the first point's DeltaK comes from dk() and so varies
                            // with StressRatio. At 0.5 and above it is fixed at 63.0.
                            if (_parisConstants.StressRatio < 0.5)
                            {
                                // Example: a StressRatio of 0.25 gives a first point of (116.5,
                                // 8.16, 4.37E-26) and a second of (315.0, 2.88, 6.77E-13).
                                _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                {
                                    new ParisConstantPoint(dk(), 8.16, 4.37E-26),
                                    new ParisConstantPoint(315.0, 2.88, 6.77E-13)
                                };
                            }
                            else
                            {
                                _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                {
                                    new ParisConstantPoint(63.0, 5.10, 2.1E-17),
                                    new ParisConstantPoint(144.0, 2.88, 1.29E-12)
                                };
                            }
                            break;
                        case ParisReliability.Mean:
                            if (_parisConstants.StressRatio < 0.5)
                            {
                                _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                {
                                    new ParisConstantPoint(dk(), 8.16, 1.21E-26),
                                    new ParisConstantPoint(363.0, 2.88, 3.98E-13)
                                };
                            }
                            else
                            {
                                _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                {
                                    new ParisConstantPoint(63.0, 5.10, 4.8E-18),
                                    new ParisConstantPoint(196.0, 2.88, 5.86E-13)
                                };
                            }
                            break;
                    }
                    break;
                // A MarineEnvironment value outside the three cases leaves ParisLawData unchanged.
                case ParisEnvironment.Marine:
                    switch (_parisConstants.MarineEnvironment)
                    {
                        case ParisMarineEnvironment.FreeCorrosion:
                            switch (_parisConstants.Reliability)
                            {
                                case ParisReliability.MeanPlus2:
                                    // FreeCorrosion starts at DeltaK 0.0 in every branch instead
                                    // of using dk(), so StressRatio only chooses between the two
                                    // pairs of exponents and A values.
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(0.0, 3.42, 8.55E-14),
                                            new ParisConstantPoint(993.0, 1.30, 1.93E-07)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(0.0, 3.42, 1.72E-13),
                                            new ParisConstantPoint(748.0, 1.11, 7.48E-07)
                                        };
                                    }
                                    break;
                                case ParisReliability.Mean:
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(0.0, 3.42, 3.00E-14),
                                            new ParisConstantPoint(1336.0, 1.30, 1.27E-07)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(0.0, 3.42, 5.37E-14),
                                            new ParisConstantPoint(1098.0, 1.11, 5.67E-07)
                                        };
                                    }
                                    break;
                            }
                            break;
                        // The cathodic protection tables reuse the Air first points (dk() with
                        // 8.16, or 63.0 with 5.10) and differ only in their second point.
                        case ParisMarineEnvironment.CathodicProtection850:
                            switch (_parisConstants.Reliability)
                            {
                                case ParisReliability.MeanPlus2:
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(dk(), 8.16, 4.37E-26),
                                            new ParisConstantPoint(434.0, 2.67, 1.32E-11)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(63.0, 5.10, 2.1E-17),
                                            new ParisConstantPoint(290.0, 2.67, 2.02E-11)
                                        };
                                    }
                                    break;
                                case ParisReliability.Mean:
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(dk(), 8.16, 1.21E-26),
                                            new ParisConstantPoint(462.0, 2.67, 5.16E-12)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(63.0, 5.10, 4.8E-18),
                                            new ParisConstantPoint(323.0, 2.67, 6.00E-12)
                                        };
                                    }
                                    break;
                            }
                            break;
                        // Same first points as CathodicProtection850; every second point here uses
                        // exponent 1.40.
                        case ParisMarineEnvironment.CathodicProtection1100:
                            switch (_parisConstants.Reliability)
                            {
                                case ParisReliability.MeanPlus2:
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(dk(), 8.16, 4.37E-26),
                                            new ParisConstantPoint(514.0, 1.40, 9.24E-08)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(63.0, 5.10, 2.1E-17),
                                            new ParisConstantPoint(415.0, 1.40, 1.02E-07)
                                        };
                                    }
                                    break;
                                case ParisReliability.Mean:
                                    if (_parisConstants.StressRatio < 0.5)
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(dk(), 8.16, 1.21E-26),
                                            new ParisConstantPoint(576.0, 1.40, 5.51E-08)
                                        };
                                    }
                                    else
                                    {
                                        _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                                        {
                                            new ParisConstantPoint(63.0, 5.10, 4.8E-18),
                                            new ParisConstantPoint(517.0, 1.40, 5.25E-08)
                                        };
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Weld ignores Reliability and StressRatio. Each table here equals the MeanPlus2 list for
        /// a StressRatio of 0.5 or more in RecommendedParisConstantsWithoutWeld.
        /// </summary>
        private void RecommendedParisConstantsWithWeld()
        {
            switch (_parisConstants.Environment)
            {
                case ParisEnvironment.Air:
                    _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                    {
                        new ParisConstantPoint(63.0, 5.10, 2.1E-17),
                        new ParisConstantPoint(144.0, 2.88, 1.29E-12)
                    };

                    break;
                case ParisEnvironment.Marine:
                    switch (_parisConstants.MarineEnvironment)
                    {
                        case ParisMarineEnvironment.FreeCorrosion:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(0.0, 3.42, 1.72E-13),
                                new ParisConstantPoint(748.0, 1.11, 7.48E-07)
                            };
                            break;
                        case ParisMarineEnvironment.CathodicProtection850:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0, 5.10, 2.10E-17),
                                new ParisConstantPoint(290.0, 2.67, 2.02E-11)
                            };
                            break;
                        case ParisMarineEnvironment.CathodicProtection1100:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0, 5.10, 2.1E-17),
                                new ParisConstantPoint(415.0, 1.4, 1.02E-07)
                            };
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Every Simplified table holds a single point with exponent 3.00.
        /// </summary>
        private void SimplifiedParisConstants()
        {
            switch (_parisConstants.Environment)
            {
                case ParisEnvironment.Air:
                    switch (_parisConstants.MaterialType)
                    {
                        case ParisMaterialType.Steel:
                        case ParisMaterialType.Austenitic:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0, 3.00, 5.21E-13)
                            };
                            break;
                        case ParisMaterialType.Aluminium:
                        case ParisMaterialType.NonFerrous:
                            // The steel point is rescaled by the modulus ratio: DeltaK by
                            // EMaterial/ESteel and A by its inverse cubed, so A·ΔK³ at the scaled
                            // DeltaK equals the steel value at 63.0. Example: ESteel 210000 and
                            // EMaterial 70000 give DeltaK 21.0 and A = 5.21E-13 × 27 = 1.4067E-11.
                            // Both moduli must be positive; ValidateESteel and ValidateEMaterial
                            // check this, but this method does not.
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0 * (_parisConstants.EMaterial / _parisConstants.ESteel), 3.00, 5.21E-13 * Math.Pow(_parisConstants.ESteel / _parisConstants.EMaterial, 3))
                            };
                            break;
                    }
                    break;
                case ParisEnvironment.Marine:
                    switch (_parisConstants.MarineEnvironment)
                    {
                        // FreeCorrosion again starts at DeltaK 0.0, while both cathodic protection
                        // cases use the same point starting at 63.0.
                        case ParisMarineEnvironment.FreeCorrosion:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(0.0, 3.00, 2.30E-12)
                            };
                            break;
                        case ParisMarineEnvironment.CathodicProtection850:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0, 3.00, 2.30E-12)
                            };
                            break;
                        case ParisMarineEnvironment.CathodicProtection1100:
                            _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                            {
                                new ParisConstantPoint(63.0, 3.00, 2.30E-12)
                            };
                            break;
                    }
                    break;
                case ParisEnvironment.HighTemperature:
                    // Only A is rescaled here, by (E20C/EElevatedTemperature)³; DeltaK stays 63.0.
                    // Example: a ratio of 1.25 gives 5.21E-13 × 1.953125 ≈ 1.018E-12.
                    _parisConstants.ParisLawData = new List<ParisConstantPoint>()
                    {
                        new ParisConstantPoint(63.0, 3.00, 5.21E-13 * Math.Pow(_parisConstants.E20C / _parisConstants.EElevatedTemperature, 3))
                    };
                    break;
            }
        }

        /// <summary>
        /// Piecewise in StressRatio: 170.0 for negative ratios, a linear fall below 0.5, and 63.0
        /// from 0.5 up. The line reaches 63.0 exactly at 0.5 (170 − 214 × 0.5 = 63), so the first
        /// DeltaK is continuous across the switch the tables make. Example: 0.25 gives 170 − 53.5 =
        /// 116.5.
        /// </summary>
        private double dk()
        {
            if (_parisConstants.StressRatio < 0.0)
            {
                return 170.0;
            }
            if (_parisConstants.StressRatio < 0.5)
            {
                return 170.0 - 214.0 * _parisConstants.StressRatio;
            }
            return 63.0;
        }

        private static double dkToUSUnits(ParisConstantPoint _p)
        {
            // Only DeltaK is divided here. Example: 63.0 / 34.7485 ≈ 1.813, while a first point of
            // 0.0 stays 0.0.
            return _p.DeltaK / 34.7485;
        }

        /// <summary>
        /// ΔK is divided by the factor, so A is multiplied by the factor to the power m. A·ΔK^m in
        /// the new units then equals the original rate divided by 25.4. Example: A = 5.21E-13 and m
        /// = 3 give 5.21E-13 × 34.7485³ / 25.4 ≈ 5.21E-13 × 41957 / 25.4 ≈ 8.606E-10.
        /// </summary>
        private static double AtoUSUnits(ParisConstantPoint _p)
        {
            // Applied per point, so each point scales A by the factor raised to its own m. A point
            // with m 8.16 therefore changes far more than one with m 2.88.
            return _p.A * Math.Pow(34.7485, _p.m) / 25.4;
        }
    }
}
