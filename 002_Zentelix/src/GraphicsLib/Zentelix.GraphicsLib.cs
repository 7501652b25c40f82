/*
 * Draws graphs on logarithmic axes with System.Drawing, with all coordinates relative to the
 * Graphics origin. LogScaleX maps a value to a horizontal offset of dec units per decade above
 * min, draws ticks and gridlines, and plots a function sampled at geometrically spaced points.
 * LogScaleXY adds a logarithmic vertical axis and plugs its Y mapping into the shared plotting
 * path through ToFloat. Vertical offsets are negated, so larger values are drawn upward.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zentelix.GraphicsLib
{
    //===========================================================================
    //                            LogScaleX
    //===========================================================================

    public class LogScaleX
    {
        public float Width { get; private set; }

        private const string ASSERT_MSG = "0 以下です．";
        protected readonly Graphics gr_;
        /// <summary>
        /// Turns a sampled function value into a vertical coordinate for DrawGraph; LogScaleXY
        /// replaces it with Y.
        /// </summary>
        protected Func<double, float> ToFloat = x => (float)x;

        private readonly Values x_;

        public readonly struct Values
        {
            public readonly float min, max, dec;

            public Values(double uMin, double uMax, double uDec)
            {
                min = (float)uMin;
                max = (float)uMax;
                dec = (float)uDec;
            }
        }

        public LogScaleX(Graphics gr, Values u)
        {
            gr_ = gr;
            x_ = u;
            // Width is dec times the number of decades, e.g. min 20, max 20000 and dec 100 give
            // 300.
            Width = X(x_.max) - X(x_.min);
        }

        public float X(double x)
        {
            // X(min) is 0 and X(10 * min) is dec; ToFrq inverts this mapping.
            return x_.dec * (float)(Math.Log10(x / x_.min));
        }

        public float ToFrq(double x)
        {
            return x_.min * (float)Math.Pow(10, x / x_.dec);
        }

        public void DrawAxisX(Pen aPen, float h1, float h2 = 0f)
        {
            if (h2 == 0f) h2 = h1;

            DrawScale(x_, x =>
            {
                // Ticks point upward; decade values get length h1 and the others h2.
                gr_.DrawLine(aPen, X(x), 0, X(x), -(IsPow10(x) ? h1 : h2));
            });
        }

        protected void DrawScale(Values value, Action<float> DrawLine)
        {
            // The 0.001 keeps a log10 that lands just under an integer, such as 2.9999 for 1000,
            // in its own decade.
            int iDec0 = (int)Math.Floor(Math.Log10(value.min) + 0.001),
                numDec = (int)Math.Floor(Math.Log10(value.max) + 0.001) - iDec0;
            // dx is the step within the lowest decade, and x is the first multiple of it above
            // min.
            float dx = (float)Math.Pow(10, iDec0),
                  x = ((float)Math.Floor(value.min / dx) + 1) * dx;

            DrawLine(value.min);

            // For min 20 and max 20000, iDec0 is 1 and numDec is 3, giving ticks 30..90, 100..900,
            // 1000..9000 and then 10000, with the last step capped at max.
            for (int i = 0; i <= numDec; i++)
            {
                var nextDx = (float)Math.Min(10 * dx, value.max);

                // Stopping at 0.99 of nextDx leaves that value to the next pass, so float drift
                // does not draw it twice.
                for (var _x = x; _x < nextDx * 0.99f; _x += dx) DrawLine(_x);

                dx = nextDx;
                x = dx;
            }

            DrawLine(value.max);
        }

        public void DrawAxisYLinear(Pen aPen, float dy, int num, float w0 = 0f)
        {
            if (w0 == 0f) w0 = Width;

            for (int i = 0; i < num; i++)
                gr_.DrawLine(aPen, 0f, -i * dy, w0, -i * dy);
        }

        public void DrawLines(Func<double, double> y, int nPoints, Pen aPen,
                              float y0 = 0f, float size = 0f, SmoothingMode mode = SmoothingMode.AntiAlias)
        {
            DrawGraph(y, nPoints, aPen, gr_.DrawLines, y0, size, mode);
        }

        public void DrawCurve(Func<double, double> y, int nPoints, Pen aPen,
                              float y0 = 0f, float size = 0f, SmoothingMode mode = SmoothingMode.AntiAlias)
        {
            DrawGraph(y, nPoints, aPen, gr_.DrawCurve, y0, size, mode);
        }

        private void DrawGraph(Func<double, double> y, int nPoints, Pen aPen, Action<Pen, PointF[]> Draw,
                              float y0, float size, SmoothingMode mode)
        {
            // Each sample is mag times the previous one, so the points are evenly spaced along the
            // log axis.
            var mag = (float)Math.Pow(x_.max / x_.min, 1.0 / (nPoints - 1));
            var x = (double)x_.min;
            // The last point lands on max; nPoints must be at least 2 or the exponent divides by
            // zero.
            var points = new PointF[nPoints];

            for (int i = 0; i < nPoints; i++)
            {
                points[i] = new PointF(X(x), ToFloat(y(x)));
                x *= mag;
            }

            // Clips to a band of height size starting at y0; a size of 0 leaves drawing unclipped.
            if (size != 0f) gr_.SetClip(new RectangleF(0f, y0, Width, size));

            gr_.SmoothingMode = mode;
            Draw(aPen, points);
            gr_.SmoothingMode = SmoothingMode.Default;
            // Resetting the clip to infinite keeps later drawing from being cut off.
            gr_.ResetClip();
        }

        protected bool IsPow10(float x)
        {
            // True when log10(x) is within 0.01 of an integer.
            return Math.Abs(Math.Log10(x) - Math.Round(Math.Log10(x))) < 0.01;
        }
    }

    //===========================================================================
    //                            LogScaleXY
    //===========================================================================

    public class LogScaleXY : LogScaleX
    {
        private readonly Values y_;
        private readonly double eps_;

        public LogScaleXY(Graphics gr, Values u, Values v) : base(gr, u)
        {
            y_ = v;
            // Inputs to Y are floored at four decades below min, so log10 never sees zero or a
            // negative value.
            eps_ = 0.0001 * y_.min;
            ToFloat = x => Y(x);
        }

        public float Y(double y)
        {
            return -y_.dec * (float)Math.Log10((y < eps_ ? eps_ : y) / y_.min);
        }

        public void DrawAxisY(Pen aPen, float w1, float w2 = 0f)
        {
            if (w2 == 0f) w2 = w1;

            DrawScale(y_, y =>
            {
                gr_.DrawLine(aPen, 0f, Y(y), IsPow10(y) ? w1 : w2, Y(y));
            });
        }

        public void DrawAxisYdB(Pen aPen, float db, float w0 = 0)
        {
            // num counts the db steps across the range; e.g. min 0.001, max 1 and db 20 give 3,
            // which draws four lines from Y(min) up to Y(max).
            int num = (int)(Math.Round(20 * Math.Log10(y_.max / y_.min) / db));
            float dy = (Y(y_.max) - Y(y_.min)) / num;

            if (w0 == 0f) w0 = Width;

            for (int i = 0; i <= num; i++)
                gr_.DrawLine(aPen, 0f, Y(y_.min) + i * dy, w0, Y(y_.min) + i * dy);
        }
    }
}
