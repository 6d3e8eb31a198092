/*
 * Computes dimensionless factors for misaligned joints from offsets, angles, lengths and
 * thicknesses. Each class handles one misalignment type through a static Calculate that reads a
 * MisalignmentData, stores the factor in its Result and returns it. Every Calculate first checks
 * the data's type: NotSet is replaced by the class's own type, and any other type throws. The
 * formulas divide an offset or angle by thickness and share it between parts by length or by
 * powers of thickness. In the angular cases a tanh(λ)/λ term lowers the factor as the membrane
 * stress Pm grows.
 */
using System;

using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    namespace Misalignment
    {
        public class CruciformAngular
        {
            const MisalignmentType MType = MisalignmentType.Cruciform_Angular;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                // The type is stamped before any arithmetic, so the data is marked with this
                // class's type even if its inputs later give NaN or infinity.
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Cruciform_Angular;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                // alpha is read in degrees and converted here.
                double alpha_rad = BasicUtilities.UnitConversion.ToRadians(_data.alpha);

                // Example: Kappa 1, alpha 1 degree (0.01745 rad), l1 = l2 = 100 and B 10 give
                // 0.01745·100·100/(10·200) ≈ 0.0873. With equal lengths the factor reduces to
                // Kappa·alpha·l1/(2B).
                _data.Result = (_data.Kappa * alpha_rad * _data.l1 * _data.l2) / (_data.B * (_data.l1 + _data.l2));

                return _data.Result;
            }
        }

        public class CruciformRoot
        {
            const MisalignmentType MType = MisalignmentType.Cruciform_Root;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Cruciform_Root;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                // Example: e 2, B 10 and h 10 give 0.1.
                _data.Result = _data.e / (_data.B + _data.h);

                return _data.Result;
            }
        }

        public class CruciformToe
        {
            const MisalignmentType MType = MisalignmentType.Cruciform_Toe;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Cruciform_Toe;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                // Only l1's share of the total length l1 + l2 scales the result; equal lengths
                // give Kappa·e/(2B).
                _data.Result = (_data.Kappa * _data.e * _data.l1) / (_data.B * (_data.l1 + _data.l2));

                return _data.Result;
            }
        }

        public class FlatPlateAngular
        {
            const MisalignmentType MType = MisalignmentType.FlatPlate_Angular;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.FlatPlate_Angular;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                double _l = _data.Two_l / 2;
                // lambda grows with the square root of Pm/E. If Pm is 0, lambda is 0 and
                // tanh(lambda)/lambda is taken as its limit 1. A negative Pm/E gives NaN.
                double _lambda = 2 * _l / _data.B * Math.Sqrt(3 * _data.Pm / _data.E);
                double c_factor = 1;

                // Without pinned ends both the lead factor and λ are halved. Example: y 1, B 10
                // and Pm 0 give 0.6 with pinned ends and 0.3 without.
                if (!_data.PinnedEnds)
                {
                    c_factor *= 2;
                    _lambda /= 2;
                }

                _data.Result = (6 * _data.y) / (c_factor * _data.B) * (_lambda == 0 ? 1 : Math.Tanh(_lambda) / _lambda);

                return _data.Result;
            }
        }

        public class FlatPlateDifferentThickness
        {
            const MisalignmentType MType = MisalignmentType.FlatPlate_DifferentThickness;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.FlatPlate_DifferentThickness;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                double pow_B1_n = Math.Pow(_data.B1, _data.n);

                // Each plate's share is its thickness raised to n. With B1 = B2 the share is one
                // half, so e 1 and B1 10 give 0.3 for any n.
                _data.Result = (6 * _data.e / _data.B1) * (pow_B1_n / (pow_B1_n + Math.Pow(_data.B2, _data.n)));

                return _data.Result;
            }
        }

        public class FlatPlateSameThickness
        {
            const MisalignmentType MType = MisalignmentType.FlatPlate_SameThickness;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.FlatPlate_SameThickness;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                // Same expression as CruciformToe.
                _data.Result = _data.Kappa * (_data.e * _data.l1 / (_data.B * (_data.l1 + _data.l2)));

                return _data.Result;
            }
        }

        public class VesselAngular
        {
            const MisalignmentType MType = MisalignmentType.Vessel_Angular;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Vessel_Angular;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                double _l = _data.Two_l / 2;
                double c_factor = 1;
                // 1 − ν², which is 0.91 for ν 0.3; it enters both λ and the divisor below.
                double NU2 = 1 - Math.Pow(_data.PoissionsRatio, 2);

                if (!_data.PinnedEnds)
                {
                    c_factor *= 2;
                }

                double _lambda = 2 * _l / _data.B * Math.Sqrt(3 * NU2 * _data.Pm / _data.E);
                // λ is halved when ends are not pinned, and so is the lead factor 6/c_factor
                // below. Pm 0 again gives λ 0 and the limit 1.
                _lambda /= c_factor;

                _data.Result = (_data.d * (6 / c_factor)) / (_data.B * NU2) * (_lambda == 0 ? 1 : Math.Tanh(_lambda) / _lambda);

                return _data.Result;
            }
        }

        public class VesselGirthWelds
        {
            const MisalignmentType MType = MisalignmentType.Vessel_GirthWelds;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Vessel_GirthWelds;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                // DNV is checked first, so when both flags are set the DNV branch runs.
                if (_data.DNV)
                {
                    // Example: B2 = B1 gives a denominator of 2 and, with L 0, a result of 3e/B1;
                    // a larger L shrinks it through the exponential.
                    double denominator = 1 + Math.Pow(_data.B2 / _data.B1, 2.5);
                    double power = 1.82 * _data.L / (Math.Sqrt(_data.D * _data.B1) * denominator);

                    _data.Result = (6 * _data.e / (_data.B1 * denominator)) * Math.Exp(-1 * power);
                }
                else if(_data.DNV2012)
                {
                    // The exponent depends on D/B1: a ratio of 10 gives 1.5 − 1 + 3 = 3.5. A ratio
                    // of 1 makes log10 zero and the exponent NaN.
                    double exponent = 1.5 - 1 / (Math.Log10(_data.D / _data.B1)) + 3 / (Math.Pow(Math.Log10(_data.D / _data.B1), 2));
                    double denominator = 1 + Math.Pow(_data.B2 / _data.B1, exponent);
                    double power = 1.82 * _data.L / (Math.Sqrt(_data.D * _data.B1) * denominator);

                    _data.Result = (6 * _data.e / (_data.B1 * denominator)) * Math.Exp(-1 * power);
                }
                else
                {
                    // Example: B2 = B1 and ν 0.3 give f 0.5 and H ≈ 3.30e/B1, so H stays below 1
                    // only while e/B1 is under about 0.303. Above that, the second formula gives
                    // 2.6·0.588·e/B1 ≈ 1.53e/B1.
                    double _f = 1 / (1 + Math.Pow(_data.B2 / _data.B1, 1.5));
                    double _H = 6 * _data.e / (_data.B1 * (1 - Math.Pow(_data.PoissionsRatio, 2))) * _f;

                    if(_H < 1)
                    {
                        _data.Result = _H;
                    }
                    else
                    {
                        _f = 1 / (1 + 0.7 * Math.Pow((_data.B2 / _data.B1), 1.4));
                        _data.Result = 2.6 * _data.e / _data.B1 * _f;
                    }
                }

                return _data.Result;
            }
        }

        public class VesselOvality
        {
            const MisalignmentType MType = MisalignmentType.Vessel_Ovality;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Vessel_Ovality;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                double theta_rad = BasicUtilities.UnitConversion.ToRadians(_data.Theta);
                // Mean diameter, which enters _d cubed relative to B; a pressure of 0 gives _d 0.
                double _b = (_data.DMax + _data.DMin) / 2.0;
                double _d = 0.5 * ((_data.Pressure * (1 - Math.Pow(_data.PoissionsRatio, 2)) / _data.E) * Math.Pow(_b / _data.B, 3));

                // cos(2θ) is 1 at θ 0, 0 at 45 degrees and −1 at 90 degrees, so the factor changes
                // sign with θ. Example: DMax − DMin 2, B 10, θ 0 and pressure 0 give 0.3.
                _data.Result = 1.5 * (_data.DMax - _data.DMin) * Math.Cos(2 * theta_rad) / (_data.B * (1 + _d));

                return _data.Result;
            }
        }

        public class VesselSeamWelds
        {
            const MisalignmentType MType = MisalignmentType.Vessel_SeamWelds;

            public static double Calculate(DataModel.Stresses.Misalignment.MisalignmentData _data)
            {
                if (_data.MisalignmentType == MisalignmentType.NotSet)
                {
                    _data.MisalignmentType = MisalignmentType.Vessel_SeamWelds;
                }
                else if (_data.MisalignmentType != MType)
                {
                    throw new Exception("Incorrect misalignment type specified");
                }

                const double exponent = 0.6;

                double denominator = 1 - Math.Pow(_data.PoissionsRatio, 2);

                // With B1 = B2 and ν 0.3 the factor is 6e/(0.91·B1)/2 ≈ 3.30e/B1.
                _data.Result = (6 * _data.e / (_data.B1 * denominator)) * (1 / (1 + Math.Pow(_data.B2 / _data.B1, exponent)));

                return _data.Result;
            }
        }
    }
}
