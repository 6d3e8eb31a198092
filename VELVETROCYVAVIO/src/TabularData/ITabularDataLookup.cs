/*
 * Interpolation contract mapping named lookup keys to named interpolated values.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    interface ITabularDataLookup
    {
        IDictionary<string, double> InterpolateData(IDictionary<string, double> lookupKeys);
    }
}
