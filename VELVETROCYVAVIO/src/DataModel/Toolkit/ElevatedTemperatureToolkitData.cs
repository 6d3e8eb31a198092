/*
 * Holds inputs and results for two parallel groups of values, one with properties prefixed API and
 * one prefixed DNV, together with a unit scheme and an AlgorithmToUse selection. Both groups are
 * kept side by side, and changing AlgorithmToUse clears neither. Setters store a new value and
 * call OnPropertyChanged with the property name, skipping values equal to the stored one.
 * APIMaterial is the exception and notifies on every assignment. Clone gives a shallow copy of the
 * whole object.
 */
using System;
using System.Xml.Serialization;
using DeployLX.Licensing.v5;
using DeployLX.Licensing.v5.Model;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit {
    [Serializable]
    public class ElevatedTemperatureToolkitData : DataObject { 


        /// <summary>
        /// Changing UnitScheme converts none of the stored temperatures or strengths; they keep
        /// their numeric values.
        /// </summary>
        private UnitSystem _UnitScheme;
        public UnitSystem UnitScheme
        {
            get { return _UnitScheme; }
            set
            {
                if (_UnitScheme == value) return;
                _UnitScheme = value;
                OnPropertyChanged("UnitScheme");
            }
        }


        private ElevatedTemperatureToolkitMethod _AlgorithmToUse;
        public ElevatedTemperatureToolkitMethod AlgorithmToUse {
            get { return _AlgorithmToUse; }
            set {
                // Compared by ==, so selecting the current algorithm again raises nothing.
                if (_AlgorithmToUse == value) return;
                _AlgorithmToUse = value;
                this.OnPropertyChanged("AlgorithmToUse");
            }
        }

        /// <summary>
        /// Material choices are plain int codes, and no range is checked here, so any int, negative
        /// included, is accepted.
        /// </summary>
        private int _APIMaterial;
        public int APIMaterial {
            get { return _APIMaterial; }
            set {
                // With no equality check, assigning the same number still raises OnPropertyChanged
                // each time, whereas DNVMaterial skips equal values.
                _APIMaterial = value;
                this.OnPropertyChanged("APIMaterial");
            }
        }

        private double _APIYieldStrengthAtRoomTemperature;
        public double APIYieldStrengthAtRoomTemperature
        {
            get { return _APIYieldStrengthAtRoomTemperature; }
            set
            {
                if (_APIYieldStrengthAtRoomTemperature == value) return;
                _APIYieldStrengthAtRoomTemperature = value;
                OnPropertyChanged("APIYieldStrengthAtRoomTemperature");
            }
        }

        private double _APIUTSAtRoomTemperature;
        public double APIUTSAtRoomTemperature
        {
            get { return _APIUTSAtRoomTemperature; }
            set
            {
                if (_APIUTSAtRoomTemperature == value) return;
                _APIUTSAtRoomTemperature = value;
                OnPropertyChanged("APIUTSAtRoomTemperature");
            }
        }

        private double _APITemperature;
        public double APITemperature
        {
            get { return _APITemperature; }
            set
            {
                if (_APITemperature == value) return;
                _APITemperature = value;
                OnPropertyChanged("APITemperature");
            }
        }

        /// <summary>
        /// Calculated and de-rated values are ordinary settable properties. This class does not
        /// derive them from the room temperature inputs or the temperature, so they stay as last
        /// assigned even after those inputs change.
        /// </summary>
        private double _APICalculatedYieldStrength;
        public double APICalculatedYieldStrength
        {
            get { return _APICalculatedYieldStrength; }
            set
            {
                if (_APICalculatedYieldStrength == value) return;
                _APICalculatedYieldStrength = value;
                OnPropertyChanged("APICalculatedYieldStrength");
            }
        }

        private double _APICalculatedUTS;
        public double APICalculatedUTS
        {
            get { return _APICalculatedUTS; }
            set
            {
                if (_APICalculatedUTS == value) return;
                _APICalculatedUTS = value;
                OnPropertyChanged("APICalculatedUTS");
            }
        }

        private int _DNVMaterial;
        public int DNVMaterial
        {
            get { return _DNVMaterial; }
            set
            {
                if (_DNVMaterial == value) return;
                _DNVMaterial = value;
                OnPropertyChanged("DNVMaterial");
            }
        }

        /// <summary>
        /// The backing field _DNVYieldStrength serves DNVYieldStrengthAtRoomTemperature, and the
        /// notification carries the property name, not the field name, so bindings must target
        /// DNVYieldStrengthAtRoomTemperature.
        /// </summary>
        private double _DNVYieldStrength;
        public double DNVYieldStrengthAtRoomTemperature
        {
            get { return _DNVYieldStrength; }
            set
            {
                if (_DNVYieldStrength == value) return;
                _DNVYieldStrength = value;
                OnPropertyChanged("DNVYieldStrengthAtRoomTemperature");
            }
        }

        private double _DNVUTSAtRoomTemperature;
        public double DNVUTSAtRoomTemperature
        {
            get { return _DNVUTSAtRoomTemperature; }
            set
            {
                if (_DNVUTSAtRoomTemperature == value) return;
                _DNVUTSAtRoomTemperature = value;
                OnPropertyChanged("DNVUTSAtRoomTemperature");
            }
        }

        private double _DNVTemperature;
        public double DNVTemperature
        {
            get { return _DNVTemperature; }
            set
            {
                if (_DNVTemperature == value) return;
                _DNVTemperature = value;
                OnPropertyChanged("DNVTemperature");
            }
        }

        private double _DNVDeRatedYieldStrength;
        public double DNVDeRatedYieldStrength
        {
            get { return _DNVDeRatedYieldStrength; }
            set
            {
                if (_DNVDeRatedYieldStrength == value) return;
                _DNVDeRatedYieldStrength = value;
                OnPropertyChanged("DNVDeRatedYieldStrength");
            }
        }

        private double _DNVDeRatedUTS;
        public double DNVDeRatedUTS
        {
            get { return _DNVDeRatedUTS; }
            set
            {
                if (_DNVDeRatedUTS == value) return;
                _DNVDeRatedUTS = value;
                OnPropertyChanged("DNVDeRatedUTS");
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field of the API and DNV groups alike without calling
        /// setters, so no notifications fire while copying, and setting a property on the copy
        /// changes only the copy's field.
        /// </summary>
        public ElevatedTemperatureToolkitData Clone()
        {
            return (ElevatedTemperatureToolkitData)this.MemberwiseClone();
        }


    }

}
