/*
 * Holds one test specimen of the master curve toolkit as bindable properties: its temperature,
 * toughness, dimensions, crack depth, stable crack extension, SigmaY and CleavageFracture. Each
 * setter stores the value and calls OnPropertyChanged with the property name only when the value
 * differs from the stored one. A calculation object rides along with the specimen but is neither
 * notified nor written to XML.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Toolkit.BS7710MML;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML
{
    /// <summary>
    /// One test specimen of the master curve toolkit.
    /// </summary>
    [Serializable]
    public class BS7910MMLSpecimen : DataObject
    {
        private double _Temperature;
        public double Temperature
        {
            get { return _Temperature; }
            set
            {
                // An equal value returns before OnPropertyChanged, so assigning 20 twice in a row
                // makes one call.
                if (_Temperature == value) return;
                _Temperature = value;
                // The literal must match the property name; the same holds for every setter in
                // this class.
                OnPropertyChanged("Temperature");
            }
        }

        private double _Toughness;
        public double Toughness
        {
            get { return _Toughness; }
            set
            {
                if (_Toughness == value) return;
                _Toughness = value;
                OnPropertyChanged("Toughness");
            }
        }

        private double _Thickness;
        public double Thickness
        {
            get { return _Thickness; }
            set
            {
                if (_Thickness == value) return;
                _Thickness = value;
                OnPropertyChanged("Thickness");
            }
        }

        private double _Width;
        public double Width
        {
            get { return _Width; }
            set
            {
                if (_Width == value) return;
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        private double _CrackDepth;
        public double CrackDepth
        {
            get { return _CrackDepth; }
            set
            {
                if (_CrackDepth == value) return;
                _CrackDepth = value;
                OnPropertyChanged("CrackDepth");
            }
        }

        private double _StableCrackExtension;
        public double StableCrackExtension
        {
            get { return _StableCrackExtension; }
            set
            {
                if (_StableCrackExtension == value) return;
                _StableCrackExtension = value;
                OnPropertyChanged("StableCrackExtension");
            }
        }

        private double _SigmaY;
        public double SigmaY
        {
            get { return _SigmaY; }
            set
            {
                if (_SigmaY == value) return;
                _SigmaY = value;
                OnPropertyChanged("SigmaY");
            }
        }

        /// <summary>
        /// This is an int, not a bool, and nothing here limits which values it takes.
        /// </summary>
        private int _CleavageFracture;
        public int CleavageFracture
        {
            get { return _CleavageFracture; }
            set
            {
                if (_CleavageFracture == value) return;
                _CleavageFracture = value;
                OnPropertyChanged("CleavageFracture");
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing or reading this member, so after an XML round
        /// trip it is null until set again. Unlike the other members, it has no change call.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public SingleTemperatureSpecimenCalculation Calculation { get; set; }
    }
}
