/*
 * Holds one point of a cyclic stress history: a cycle count, DPm and DPb values with their Max
 * counterparts, a rise time and a temperature. Each setter ignores an unchanged value and
 * otherwise stores it and raises a property-change notification through DataObject. The
 * constructors write the fields directly, so they raise none. XML and protobuf attributes let the
 * point be serialized, with protobuf field numbers 2400 to 2406.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel;
namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// CyclicStressDataPoint class
    /// </summary>
    [Serializable()]
    [XmlRoot("CyclicStressDataPoint")]
    [ProtoContract()]
    public class CyclicStressDataPoint : DataObject
    {
        double _DPb;
        double _DPm;
        double _Cycles;
        double _temperature;
        double _riseTime;
        double _DPbMax;
        double _DPmMax;

        /// <summary>
        /// Protobuf field numbers identify members in serialized data, so changing or reusing one
        /// stops data already written from being read back into the same property.
        /// </summary>
        [ProtoMember(2400)]
        public double Cycles
        {
            get
            {
                return _Cycles;
            }
            set
            {
                // Exact double comparison; an equal value returns early so listeners are only told
                // of real changes.
                if (_Cycles == value)
                {
                    return;
                }
                _Cycles = value;
                OnPropertyChanged("Cycles");
            }
        }

        [ProtoMember(2401)]
        public double DPm
        {
            get
            {
                return _DPm;
            }
            set
            {
                if (_DPm == value)
                {
                    return;
                }
                _DPm = value;
                OnPropertyChanged("DPm");
            }
        }

        [ProtoMember(2402)]
        public double DPb
        {
            get
            {
                return _DPb;
            }
            set
            {
                if (_DPb == value)
                {
                    return;
                }
                _DPb = value;
                OnPropertyChanged("Dpb");
            }
        }
     
        [ProtoMember(2403)]
        public double DPmMax
        {
            get
            {
                return _DPmMax;
            }
            set
            {
                if (_DPmMax == value)
                {
                    return;
                }
                _DPmMax = value;
                OnPropertyChanged("DPmMax");
            }
        }

        [ProtoMember(2404)]
        public double DPbMax
        {
            get
            {
                return _DPbMax;
            }
            set
            {
                if (_DPbMax == value)
                {
                    return;
                }
                _DPbMax = value;
                OnPropertyChanged("DPbMax");
            }
        }

        [ProtoMember(2405)]
        public double RiseTime
        {
            get
            {
                return _riseTime;
            }
            set
            {
                if (_riseTime == value)
                {
                    return;
                }
                _riseTime = value;
                OnPropertyChanged("RiseTime");
            }
        }

        [ProtoMember(2406)]
        public double Temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                if (_temperature == value)
                {
                    return;
                }
                _temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// The argument order differs from the property order: cycles, DPm, DPmMax, DPb, DPbMax,
        /// then rise time and temperature.
        /// </summary>
        public CyclicStressDataPoint(double cycles, double dPm, double dPmMax, double dPb, double dPbMax, double riseTime, double temperature)
        {
            _Cycles = cycles;
            _DPm = dPm;
            _DPmMax = dPmMax;
            _DPb = dPb;
            _DPbMax = dPbMax;
            _riseTime = riseTime;
            _temperature = temperature;
        }

        /// <summary>
        /// DPmMax, DPbMax, RiseTime and Temperature stay at 0.
        /// </summary>
        public CyclicStressDataPoint(double cycles, double dPm, double dPb)
        {
            _Cycles = cycles;
            _DPm = dPm;
            _DPb = dPb;
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create the object before it fills the
        /// properties.
        /// </summary>
        public CyclicStressDataPoint()
        {
        }
    }
}
