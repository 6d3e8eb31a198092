/*
 * Assesses a flaw in a pipe wall against a failure assessment diagram. Calculate keeps the
 * caller's data object, derives three geometry ratios from a, B, c and OD, and then runs three
 * steps in order: build the curve from the material inputs, compute the load ratio Lr, and compute
 * the toughness ratio Kr. Result is the curve's check of the point (Lr, Kr). All outputs are
 * written back onto the same input instance.
 */
using System;
using System.Text;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.FADs;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class API1104Option2
    {
        /// <summary>
        /// Replaced by the caller's object on each Calculate call, so the constructor's default
        /// instance only serves until then.
        /// </summary>
        private API1104Option2Data _tk;
        private MaterialProperties baseMaterial;
        private FADProperties fadp;
        private FAD7910Option2A fad;

        private double _eta;
        private double _alpha;
        private double _beta;

        public FAD7910Option2A Fad => fad;

        public API1104Option2()
        {
            _tk = new API1104Option2Data();
            baseMaterial = new MaterialProperties();
            // The curve is sampled at 200 Lr points, and these settings are reused on every call.
            fadp = new FADProperties() { LrPoints = 200 };
        }

        /// <summary>
        /// Calculation Routine
        /// </summary>
        public void Calculate(API1104Option2Data _tkdata)
        {
            _tk = _tkdata;
            // The three ratios are stored as fields because CalculateLr and CalculateKr read them,
            // so they must be set before those steps run. For example, OD 100 and c 50 give beta =
            // 100/(π·100) ≈ 0.318.
            _eta = _tk.a / _tk.B;
            _alpha = _tk.OD / _tk.B;
            _beta = 2 * _tk.c / (Math.PI * _tk.OD);

            GenerateFAD();
            CalculateLr();
            CalculateKr();

            _tk.Result = Fad.CheckPoint(_tk.Lr, _tk.Kr);
        }

        private void GenerateFAD()
        {
            //material
            baseMaterial = new MaterialProperties()
            {
                YieldStrength = _tk.Yield,
                UTS = _tk.UTS,
                ContinuousYielding = true,
                YoungsModulus = _tk.E,
                PoissonsRatio = _tk.v
            };

            //fad
            fad = new FAD7910Option2A(fadp, baseMaterial);
            // The curve points are copied onto the data object so the caller can plot them next to
            // the assessed point.
            fad.Calculate();
            _tk.FADKr = fad.Kr;
            _tk.FADLr = fad.Lr;
        }

        private void CalculateLr()
        {
            double fy = 0;
            double phi = Math.PI;
            // With eta 0.5 and beta 0.2: cos(0.05π) ≈ 0.988, minus 0.5·sin(0.2π)/2 ≈ 0.147, gives
            // l ≈ 0.841·Yield.
            double l = (Math.Cos(_eta * _beta * phi / 2.0d) - _eta * Math.Sin(_beta * phi) / 2.0d) * _tk.Yield;

            // Small eta·beta raises fy above π/4. For example, at 0.01 it adds 385·0.04^2.5 ≈
            // 0.123, so fy ≈ 0.908, and the extra term falls to zero at 0.05.
            if (_eta * _beta < 0.05)
            {
                fy = phi / 4.0d + 385.0d * Math.Pow((0.05d - _eta * _beta), 2.5d);
            }
            else
            {
                fy = phi / 4.0d;
            }

            _tk.Lr = _tk.Pm / (l * fy);
        }

        private void CalculateKr()
        {
            double f = _tk.Yield / _tk.UTS;
            double Sy_temp = _tk.Yield;
            UnitConverter converter = new UnitConverter();
            if (_tk.UnitScheme == Types.UnitSystem.SI)
            {
                // The empirical fits below take yield in ksi, so SI input is converted here. f on
                // the line above stays a unitless ratio.
                Sy_temp = converter.Convert(Sy_temp, "MPa -> ksi");
            }

            if (_tk.EstimateYT == true)
            {
                f = 1.0d / (1.0d + 2.0d * Math.Pow((21.75d / Sy_temp), 2.3d));
            }

            double n = Math.Log((-0.00175 * Sy_temp + 0.22) / 0.005) / Math.Log(1.0 / f);

            double k = 3.69d * Math.Pow((1.0d / n), 2.0d) - 3.19d * (1.0d / n) + 0.882d;

            double alpha = _alpha;
            double beta = _beta;
            double eta = _eta;

            // Caps beta at 80·eta/(π·alpha).
            if (_beta > 80.0d * _eta / (Math.PI * _alpha))
            {
                beta = 80.0d * _eta / (Math.PI * _alpha);
            }

            // Shallow flaws are evaluated as if eta were 0.1, with beta set to 8/(π·alpha), which
            // is the cap above at eta 0.1. This replaces any capped value.
            if (_eta < 0.1)
            {
                beta = 8.0d / (Math.PI * _alpha);
                eta = 0.1;
            }

            double fb0 = FB0(alpha, beta, eta);

            // Uses the unclamped depth a, so only fb0 sees the adjusted eta and beta.
            double k1 = Math.Pow((_tk.Pm * Math.Sqrt(Math.PI * _tk.a) * fb0), 2.0d) / (_tk.E / (1 - Math.Pow(_tk.v, 2.0d)));

            double k1c = k * k1 / _tk.Yield;
            _tk.Kr = Math.Sqrt(k1c / _tk.dMat);
        }

        private double FB0(double alpha, double beta, double eta)
        {
            double fb0 = 0;
            double q = 0;
            double b = 0;

            // q and b are quadratics in eta that feed the last two terms of fb0.
            q = -0.00985 - 0.163 * eta - 0.345 * Math.Pow(eta, 2.0d);
            b = -0.00416 - 2.18 * eta + 0.155 * Math.Pow(eta, 2.0d);
            fb0 = 1.09 + 2.31 * Math.Pow(alpha, 0.791) * Math.Pow(beta, 0.906) * Math.Pow(eta, 0.983) + (q / (alpha * beta)) + Math.Pow(alpha, 0.806) * beta * b;

            return fb0;
        }
    }
}
