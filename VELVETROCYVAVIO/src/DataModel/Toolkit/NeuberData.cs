/*
 * Holds the Neuber toolkit's nominal stress and strain, their intersection point, two lists of
 * stress-strain points and a misalignment record. The first three members notify through
 * OnPropertyChanged when a different value is set. The lists and the misalignment are plain
 * auto-properties that start as new empty objects and notify nothing when they are replaced or
 * changed.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit
{
    /// <summary>
    /// Inputs and results of the Neuber toolkit: the stress-strain curve, the nominal stress and strain, and the misalignment that raises them.
    /// </summary>
    [Serializable]
    public class NeuberData : DataObject
    {
        private double _NominalStress;
        public double NominalStress
        {
            get { return _NominalStress; }
            set
            {
                if (_NominalStress == value) return;
                _NominalStress = value;
                OnPropertyChanged("NominalStress");
            }
        }

        private double _NominalStrain;
        public double NominalStrain
        {
            get { return _NominalStrain; }
            set
            {
                if (_NominalStrain == value) return;
                _NominalStrain = value;
                OnPropertyChanged("NominalStrain");
            }
        }

        private StressStrainPoint _Intersection;
        public StressStrainPoint Intersection
        {
            get { return _Intersection; }
            set
            {
                if (_Intersection == value) return;
                _Intersection = value;
                OnPropertyChanged("Intersection");
            }
        }

        /// <summary>
        /// Starts as an empty list so points can be added at once, though the setter can still
        /// replace it with null.
        /// </summary>
        public List<StressStrainPoint> UserEnteredStressStrainData { get; set; } = new List<StressStrainPoint>();

        public List<StressStrainPoint> CalculatedStressStrainData { get; set; } = new List<StressStrainPoint>();

        public MisalignmentData Misalignment { get; set; } = new MisalignmentData();
    }
}
