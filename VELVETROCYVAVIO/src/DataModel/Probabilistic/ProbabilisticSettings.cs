/*
 * Holds the settings of a probabilistic run as properties that raise change notifications. Every
 * setter compares the new value with the stored one, by value for numbers, flags and the enum and
 * by reference for the list and the sensitivity object. Only when they differ does it store the
 * value and call OnPropertyChanged from DataObject. ProtoMember tags 3700 to 3710 fix each
 * property's protobuf field number, so renumbering a tag changes which stored field it reads.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Probabilistic
{
    [Serializable]
    [ProtoContract]
    public class ProbabilisticSettings : DataObject
    {
        private bool _LimitSySuRatio = false;
        /// <summary>
        /// UpperBound starts at 0.95 and LowerBound at 0.65; neither setter checks one against the
        /// other, so keeping them in order is left to callers.
        /// </summary>
        private double _upperBound = 0.95;
        private double _lowerBound = 0.65;
        private bool _UseFatigueSensitivity;

        private SensitivityCriticalityParameter _FatigueSensitivitySetting;
        private ProbabilisticMethod _CalculationMethod;
        /// <summary>
        /// HistogramBins starts at 20 and Parallelism at -1; their setters accept any int, zero and
        /// negatives included.
        /// </summary>
        private int _HistogramBins = 20;
        private int _Parallelism = -1;
        private double _FatigueCheckInterval;
        private long _Iterations = 10000;
        private List<Distribution> _Distributions;

        /// <summary>
        /// Sets Monte Carlo as the method, a zero FatigueCheckInterval, 10000 iterations and an
        /// empty distribution list, then builds the sensitivity setting so it targets the Blocks
        /// value of an assessment case.
        /// </summary>
        public ProbabilisticSettings()
        {
            _CalculationMethod = ProbabilisticMethod.MonteCarlo;

            _FatigueCheckInterval = 0;
            _Iterations = 10000;
            _Distributions = new List<Distribution>();
            // The first lambda reads and the second writes c.CyclicStressSettings.Blocks, giving
            // the sensitivity parameter access to that value on whatever AssessmentCase it is
            // called with.
            _FatigueSensitivitySetting = new SensitivityCriticalityParameter(
                    SensitiveCriticalParameter.Blocks,
                    "",
                    (VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase c) => { return c.CyclicStressSettings.Blocks; },
                    (VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase c, double x) => { c.CyclicStressSettings.Blocks = x; });
        }

        #region Public Properties

        [ProtoMember(3700)]
        public List<Distribution> Distributions
        {
            get { return _Distributions; }
            set
            {
                // Reference check only: a different list with the same items still raises a
                // notification, while adding to or removing from the current list raises none
                // here.
                if (ReferenceEquals(_Distributions, value))
                    return;
                _Distributions = value;
                OnPropertyChanged(nameof(Distributions));
            }
        }

        [ProtoMember(3701)]
        public long Iterations
        {
            get { return _Iterations; }
            set
            {
                if (_Iterations == value)
                    return;

                _Iterations = value;
                OnPropertyChanged(nameof(Iterations));
            }
        }

        [ProtoMember(3702)]
        public double FatigueCheckInterval
        {
            get { return _FatigueCheckInterval; }
            set
            {
                // Doubles compare exactly; NaN never equals itself, so assigning NaN raises a
                // notification each time, even when the field already holds NaN.
                if (_FatigueCheckInterval == value)
                    return;

                _FatigueCheckInterval = value;
                OnPropertyChanged(nameof(FatigueCheckInterval));
            }
        }

        [ProtoMember(3703)]
        public ProbabilisticMethod CalculationMethod
        {
            get { return _CalculationMethod; }
            set
            {
                if (_CalculationMethod == value)
                    return;

                _CalculationMethod = value;
                OnPropertyChanged(nameof(CalculationMethod));
            }
        }

        [ProtoMember(3704)]
        public int Parallelism
        {
            get { return _Parallelism; }
            set
            {
                if (_Parallelism == value)
                    return;

                _Parallelism = value;
                OnPropertyChanged(nameof(Parallelism));
            }
        }
        
        [ProtoMember(3705)]
        public SensitivityCriticalityParameter FatigueSensitivitySetting
        {
            get { return _FatigueSensitivitySetting; }
            set
            {
                // As with Distributions, a new object equal in content to the current one still
                // counts as a change.
                if (ReferenceEquals(_FatigueSensitivitySetting, value)) return;

                _FatigueSensitivitySetting = value;

                OnPropertyChanged(nameof(FatigueSensitivitySetting));
            }
        }

        [ProtoMember(3706)]
        public bool UseFatigueSensitivity
        {
            get { return _UseFatigueSensitivity; }
            set
            {
                if (_UseFatigueSensitivity == value) return;

                _UseFatigueSensitivity = value;

                OnPropertyChanged(nameof(UseFatigueSensitivity));
            }
        }

        [ProtoMember(3707)]
        public int HistogramBins
        {
            get { return _HistogramBins; }
            set
            {
                if (_HistogramBins == value)
                    return;

                _HistogramBins = value;
                OnPropertyChanged(nameof(HistogramBins));
            }
        }

        [ProtoMember(3708)]
        public bool LimitSySuRatio
        {
            get { return _LimitSySuRatio; }
            set
            {
                if (_LimitSySuRatio == value) return;
                _LimitSySuRatio = value;
                OnPropertyChanged(nameof(LimitSySuRatio));
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the same Distributions list and
        /// FatigueSensitivitySetting object with the original, so adding a distribution through one
        /// shows in the other, and no setter or notification runs during the copy.
        /// </summary>
        public ProbabilisticSettings Clone()
        {
            return (ProbabilisticSettings)this.MemberwiseClone();
        }

        [ProtoMember(3709)]
        public double LowerBound
        {
            get => _lowerBound; set
            {
                if (_lowerBound == value) return;
                _lowerBound = value;
                OnPropertyChanged(nameof(LowerBound));
            }
        }


        [ProtoMember(3710)]
        public double UpperBound
        {
            get => _upperBound; set
            {
                if (_upperBound == value) return;
                _upperBound = value;
                OnPropertyChanged(nameof(UpperBound));
            }
        }
        #endregion Public Properties
    }
}
