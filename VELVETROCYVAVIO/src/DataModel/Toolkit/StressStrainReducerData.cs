/*
 * Holds the stress-strain reducer's inputs, the laboratory points and the reduced points. The four
 * scalars notify through OnPropertyChanged only when their value changes; the two lists start
 * empty and notify nothing. OrderedByStrain returns the laboratory points sorted without changing
 * the list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// Inputs and results of the stress-strain reducer toolkit: laboratory data in, about NumberOfPoints points out.
    /// </summary>
    [Serializable]
    public class StressStrainReducerData : DataObject
    {
        private double _YoungsModulus;
        public double YoungsModulus
        {
            get { return _YoungsModulus; }
            set
            {
                if (_YoungsModulus == value) return;
                _YoungsModulus = value;
                OnPropertyChanged("YoungsModulus");
            }
        }

        private double _YieldStrength;
        public double YieldStrength
        {
            get { return _YieldStrength; }
            set
            {
                if (_YieldStrength == value) return;
                _YieldStrength = value;
                OnPropertyChanged("YieldStrength");
            }
        }

        private double _ScalingYield;
        public double ScalingYield
        {
            get { return _ScalingYield; }
            set
            {
                if (_ScalingYield == value) return;
                _ScalingYield = value;
                OnPropertyChanged("ScalingYield");
            }
        }

        /// <summary>
        /// An int count of points; nothing here keeps it positive.
        /// </summary>
        private int _NumberOfPoints;
        public int NumberOfPoints
        {
            get { return _NumberOfPoints; }
            set
            {
                if (_NumberOfPoints == value) return;
                _NumberOfPoints = value;
                OnPropertyChanged("NumberOfPoints");
            }
        }

        public List<StressStrainPoint> StressStrainDataFromLab { get; set; } = new List<StressStrainPoint>();

        public List<StressStrainPoint> ReducedStressStrainData { get; set; } = new List<StressStrainPoint>();

        /// <summary>
        /// OrderBy is a stable sort run lazily, so it sorts the list as it stands when enumerated
        /// and points of equal strain keep their laboratory order. For example, strains 0.02, 0.01,
        /// 0.02 come out as 0.01 followed by the two 0.02 points in their original order.
        /// </summary>
        public IEnumerable<StressStrainPoint> OrderedByStrain()
        {
            return StressStrainDataFromLab.OrderBy(p => p.Strain);
        }
    }
}
