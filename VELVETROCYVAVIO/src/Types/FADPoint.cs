/*
 * Holds one Lr and Kr pair, serialized by protobuf under field numbers 1900 and 1901 and shown as
 * "Lr:… Kr:…" in the debugger.
 */
using System;
using System.Diagnostics;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.Types
{
    [Serializable()]
    [DebuggerDisplay("Lr:{Lr} Kr:{Kr}")]
    [ProtoContract()]
    public class FADPoint
    {
        [ProtoMember(1900)]
        public double Lr { get; set; }
        [ProtoMember(1901)]
        public double Kr { get; set; }

        public FADPoint(double lr, double kr)
        {
            Lr = lr;
            Kr = kr;
        }

        public FADPoint()
        {
        }
    }
}
