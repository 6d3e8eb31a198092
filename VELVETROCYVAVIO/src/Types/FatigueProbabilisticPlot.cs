/*
 * Holds one point of a probabilistic fatigue plot, with a block count as x and a POF value as y.
 * Its setters only store the value; unlike the DataObject types, it raises no change
 * notifications. The parameterless constructor lets serializers create an empty point.
 */
using System;
using ProtoBuf;
using System.Diagnostics;

namespace VELVETRO.CYVAVIO.Types
{
    [Serializable()]
    [ProtoContract()]
    [DebuggerDisplay("{Blocks} \t{POF}")]
    public class FatigueProbabilisticPlot
    {
        double _Blocks;
        double _POF;
        
        /// <summary>
        /// Blocks as x axis for probabilistic fatigue plot
        /// </summary>
        [ProtoMember(4100)]
        public double Blocks
        {
            get
            {
                return _Blocks;
            }
            set
            {
                _Blocks = value;
            }
        }

        /// <summary>
        /// POF as y axis, should be between 0 and 1
        /// </summary>
        [ProtoMember(4101)]
        public double POF
        {
            get
            {
                return _POF;
            }
            set
            {
                _POF = value;
            }
        }
        public FatigueProbabilisticPlot(double blocks, double pOF)
        {
            _Blocks = blocks;
            _POF = pOF;
        }

        public FatigueProbabilisticPlot()
        {
            
        }
    }
}
