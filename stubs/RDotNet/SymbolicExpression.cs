// Stand-in for R.NET's SymbolicExpression and NumericMatrix (RDotNet): a value read back from R
// by the REngine stand-in.
namespace RDotNet
{
    public class SymbolicExpression
    {
        private readonly double[,] _values;

        internal SymbolicExpression(double[,] values)
        {
            _values = values;
        }

        public NumericMatrix AsNumericMatrix()
        {
            return new NumericMatrix(_values);
        }
    }

    public class NumericMatrix
    {
        private readonly double[,] _values;

        internal NumericMatrix(double[,] values)
        {
            _values = values;
        }

        public double[,] ToArray()
        {
            return _values;
        }
    }
}
