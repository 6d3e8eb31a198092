/*
 * Holds one A and m pair for a given DeltaK. Each setter ignores an unchanged value and otherwise
 * raises a change notification through DataObject. XML and protobuf attributes let the point be
 * saved, with protobuf field numbers 2300 to 2302.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel;
namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// ParisConstantPoint class
    /// </summary>
    [Serializable()]
    [XmlRoot("ParisConstantPoint")]
    [ProtoContract()]
    public class ParisConstantPoint:DataObject
    {
        double _A;
        double _M;
        double _DeltaK;

        /// <summary>
        /// The suppression silences a code-analysis naming rule for this member and has no effect
        /// at run time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double"), ProtoMember(2300)]
        public double DeltaK
        {
            get
            {
                return _DeltaK;
            }
            set
            {
                if (_DeltaK == value)
                {
                    return;
                }
                _DeltaK = value;
                OnPropertyChanged("DeltaK");
            }
        }
        /// <summary>
        /// This lower-case property is backed by _M, and its notification uses the same lower-case
        /// name "m".
        /// </summary>
        [ProtoMember(2301)]
        public double m
        {
            get
            {
                return _M;
            }
            set
            {
                if (_M== value)
                {
                    return;
                }
                _M = value;
                OnPropertyChanged("m");
            }
        }
        
        [ProtoMember(2302)]
        public double A
        {
            get
            {
                return _A;
            }
            set
            {
                if (_A == value)
                {
                    return;
                }
                _A = value;
                OnPropertyChanged("A");
            }
        }

        /// <summary>
        /// The arguments come in the order deltaK, m, A, the reverse of the field declarations;
        /// fields are set directly, so no notification is raised.
        /// </summary>
        public ParisConstantPoint(double deltaK, double m, double A)
        {
            _A = A;
            _M = m;
            _DeltaK = deltaK;
        }

        public ParisConstantPoint() { }
    }
}
