/*
 * Maps data values to pixel coordinates on logarithmic axes and draws tick marks and function
 * graphs on the supplied Graphics. Each axis is described by a Values holding its pixel origin,
 * its data range and the pixel length of one decade. The axis methods walk a range through
 * DrawScale, while the graph methods sample the function at geometrically spaced x values through
 * DrawGraph. Without a y Values, the vertical axis is linear and the function's result is used
 * directly as a pixel y.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Zentelix.GraphicsLib
{
	public class LogScale
	{
		private readonly Values x_;
		private readonly Values y_;
		private readonly Graphics gr_;
		private readonly Mode mode_;
		private readonly double eps_;

		public LogScale(Graphics gr, Values u, Values? v = null)
		{
			gr_ = gr;
			x_ = u;
			y_ = v.GetValueOrDefault();
			mode_ = v == null ? Mode.Linear : Mode.Log;
			if (v != null) eps_ = 1.0E-4 * y_.min;
		}

		public float X(double x)
		{
			return x_.org + x_.dec * (float)Math.Log10(x / x_.min);
		}

		public float ToFrq(double x)
		{
			// Inverse of X: turns a pixel x back into its data value.
			return x_.min * (float)Math.Pow(10, (x - x_.org) / x_.dec);
		}

		public float Y(double y)
		{
			// Clamping keeps zero or negative inputs from reaching Log10.
			if (y < eps_) y = eps_;
			// Subtracted because screen y grows downward.
			return y_.org - y_.dec * (float)Math.Log10(y / y_.min);
		}

		public void DrawAxisX(Pen aPen, float y0, float h1, float h2 = 0)
		{
			if (h2 == 0) h2 = h1;
			DrawScale(x_, x => gr_.DrawLine(aPen, X(x), y0, X(x), y0 - (PowersOf10(x) ? h1 : h2)));
		}

		public void DrawAxisY(Pen aPen, float x0, float w1, float w2 = 0)
		{
			if (w2 == 0) w2 = w1;
			DrawScale(y_, y => gr_.DrawLine(aPen, x0, Y(y), x0 + (PowersOf10(y) ? w1 : w2), Y(y)));
		}

		public void DrawLines(Func<double, double> y, int nPoints, Pen aPen, float y0 = 0, float size = 0, SmoothingMode mode = SmoothingMode.AntiAlias)
		{
			DrawGraph(y, nPoints, aPen, gr_.DrawLines, y0, size, mode);
		}

		public void DrawCurve(Func<double, double> y, int nPoints, Pen aPen, float y0 = 0, float size = 0, SmoothingMode mode = SmoothingMode.AntiAlias)
		{
			DrawGraph(y, nPoints, aPen, gr_.DrawCurve, y0, size, mode);
		}

		private void DrawGraph(Func<double, double> y, int nPoints, Pen aPen, Action<Pen, PointF[]> Draw, float y0, float size, SmoothingMode mode)
		{
			// Example: min 10, max 1000, 3 points gives ratio 10, so samples fall at 10, 100 and
			// 1000.
			var ratio = Math.Pow(x_.max / x_.min, 1.0 / (nPoints - 1));
			var Y = new Func<double, float>(u => mode_ == Mode.Linear ? (float)y(u) : this.Y(y(u)));
			var x = (double)x_.min;
			var points = new PointF[nPoints];
			for (var i = 0; i < nPoints - 1; i++) {
				points[i] = new PointF(X(x), Y(x));
				x *= ratio;
			}
			// The last point is set to max directly, so rounding in the repeated multiplication
			// cannot miss the range end.
			points[nPoints - 1] = new PointF(X(x_.max), Y(x_.max));
			if (size != 0) gr_.SetClip(new RectangleF(x_.org, y0, X(x_.max) - X(x_.min), size));
			aPen.LineJoin = LineJoin.Round;
			gr_.SmoothingMode = mode;
			Draw(aPen, points);
			gr_.SmoothingMode = SmoothingMode.Default;
			// Resetting the clip to infinite lifts clipping for later drawing.
			gr_.ResetClip();
		}

		private void DrawScale(Values value, Action<float> DrawLine)
		{
			// Example: min 20, max 2000 draws ticks at 20, 30 to 90, 100 to 900, 1000 and 2000.
			var iDec0 = (int)Math.Floor(Math.Log10(value.min));
			var iDecN = (int)Math.Floor(Math.Log10(value.max)) - iDec0;
			DrawLine(value.min);
			var Δ = (float)Math.Pow(10, iDec0);
			var x = (float)(Math.Floor(value.min / Δ) + 1) * Δ;
			for (var i = 0; i <= iDecN; i++) {
				var xL = Math.Min(10 * Δ, value.max);
				// The 0.99 factor stops float drift from adding a tick just below xL, which starts
				// the next decade.
				for (; x < xL * 0.99f; x += Δ) {
					DrawLine(x);
				}
				Δ = (float)xL;
				x = Δ;
			}
			DrawLine(value.max);
		}

		/// <summary>
		/// Decides which values get the longer tick.
		/// </summary>
		private Func<float, bool> PowersOf10 = x => Math.Abs(Math.Log10(x) - Math.Round(Math.Log10(x))) < 1.0E-2;

		[Conditional("DEBUG")]
		private void Test(Mode mode, string str)
		{
			if (mode_ != mode) return;
			MessageBox.Show(str);
			Environment.Exit(0);
		}

		private enum Mode
		{
			Log, Linear
		}

		public struct Values
		{
			public readonly float org;
			public readonly float min;
			public readonly float max;
			public readonly float dec;
			public Values(double u0, double uMin, double uMax, double uDec)
			{
				org = (float)u0;
				min = (float)uMin;
				max = (float)uMax;
				dec = (float)uDec;
			}
		}
	}
}
