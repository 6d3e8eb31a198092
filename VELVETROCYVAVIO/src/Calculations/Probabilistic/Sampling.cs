using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using MathNet.Numerics.LinearAlgebra;



namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    /// <summary>
    /// This class is the abstract definition of the Sampling Engine. The class requires a distribution data source to be passed in, as well as the number of points to be sampled.
    /// It has an abstract method for generating samples that will be overridden by any subclass.
    /// This generates a matrix of points for the distributions required that can be enumerated through to provide all of the sample points.
    /// </summary>
    public abstract class Sampling : IDisposable, ISampling
    {
        public abstract Matrix<double> GenerateSamples(DistributionDataSource dds, int points, out string[] paramlist);

        #region Samples Generator

        /// <summary>
        /// Returns the samples required
        /// </summary>
        /// <param name="dds">DistributionDataSource containing all the required distributions</param>
        /// <param name="points">The number of samples required</param>
        /// <returns>double[]</returns>
        public IEnumerable<double[]> Samples(DistributionDataSource dds, long points)
        {
            // The whole request is one batch, so normally a single GenerateSamples call supplies
            // every row. For example, points = 500 gives one 500-row matrix.
            int batchSize = (int)points;

            string[] paramlist;

            // The first batch is made before the loop. With zero points it is still generated, but
            // the loop and its modulo are never reached.
            Matrix<double> returnMatrix = GenerateSamples(dds, batchSize, out paramlist);


            long count = 0;

            while (count < points)
            {
                if (count % batchSize == 0)
                {
                    // Skips count 0 so the batch generated above is used rather than regenerated.
                    if (count > 0)
                    {
                        returnMatrix = GenerateSamples(dds, batchSize, out paramlist);
                    }
                }

                foreach (var row in returnMatrix.EnumerateRows())
                {
                    yield return row.ToArray(); //process one sample row at a time

                    // Stops part way through the matrix once the requested number of rows has been
                    // yielded, so any extra rows are dropped.
                    if (++count >= points)
                    {
                        break;
                    }
                }
            }
        }


        #endregion


        #region Parallelizing

        /// <summary>
        /// Creates a parallelized version of the sample generator
        /// </summary>
        /// <param name="samples">The samples from the engine</param>
        /// <returns>IEnumerable<double[]></returns>
        public IEnumerable<double[]> GetParallelSamples(IEnumerable<double[]> samples)
        {
            // PLINQ does not keep row order unless the consumer asks for ordering.
            return samples.AsParallel();
        }


        #endregion


        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Sampling()
        {
            Dispose(false);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                //do nothing
            }
        }

        #endregion

    }
}
