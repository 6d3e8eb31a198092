/*
 * Holds an X position and a Stress value, and raises a property-change notification through
 * DataObject when either setter changes the stored value.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel;


namespace VELVETRO.CYVAVIO.Types
{
    [Serializable()]
    [XmlRoot("PolynomialDataPoint")]
    [ProtoContract()]
    public class PolynomialDataPoint : DataObject
    {
        double _Stress;
        double _X;

        public double X
        {
            get
            {
                return _X;
            }
            set
            {
                if (_X == value)
                {
                    return;
                }
                _X = value;
                OnPropertyChanged("X");
            }
        }

        public double Stress
        {
            get
            {
                return _Stress;
            }
            set
            {
                if (_Stress == value)
                {
                    return;
                }
                _Stress = value;
                OnPropertyChanged("Stress");
            }
        }

        /// <summary>
        /// Stress comes first in the arguments even though X is declared first, so swapping the
        /// arguments silently exchanges the values.
        /// </summary>
        public PolynomialDataPoint(double stress, double x)
        {
            _Stress = stress;
            _X = x;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the point before it sets X
        /// and Stress.
        /// </summary>
        public PolynomialDataPoint()
        {
        }
    }
}
