/*
 * Holds Mkm, Mkb, Mkmc and Mkbc values at one xOverB position, serialized by protobuf under field
 * numbers 2700 to 2704.
 */
using System;
using System.Diagnostics;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.Types
{
    /// <summary>
    /// The debugger lists all five values, which makes points easy to compare when inspecting a
    /// list.
    /// </summary>
    [Serializable()]
    [DebuggerDisplay("x/B:{xOverB} Mkm:{Mkm} Mkb:{Mkb} Mkmc:{Mkmc} Mkbc:{Mkbc}")]
    [ProtoContract()]
    public class MKPoint
    {
        [ProtoMember(2700)]
        public double xOverB { get; set; }
        [ProtoMember(2701)]
        public double Mkm { get; set; }
        [ProtoMember(2702)]
        public double Mkb { get; set; }
        [ProtoMember(2703)]
        public double Mkmc { get; set; }
        [ProtoMember(2704)]
        public double Mkbc { get; set; }

        public MKPoint(double xOverB, double mkm, double mkb, double mkmc, double mkbc)
        {
            // "this." is needed here because the parameter has the same name as the property.
            this.xOverB = xOverB;
            this.Mkm = mkm;
            this.Mkb = mkb;
            this.Mkmc = mkmc;
            this.Mkbc = mkbc;
        }

        /// <summary>
        /// Mkmc and Mkbc stay at 0.
        /// </summary>
        public MKPoint(double xOverB, double mkm, double mkb)
        {
            this.xOverB = xOverB;
            this.Mkm = mkm;
            this.Mkb = mkb;
        }

        public MKPoint()
        {
        }

    }
}
