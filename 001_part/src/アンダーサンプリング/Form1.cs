/*
 * Simulates sampling a continuous signal at 10 kHz and rebuilding it with one of three FIR
 * filters, then plots each stage. A 100 kHz grid models the analog waveform. Generate fills vA_
 * with one or two tones and fills vD_ with every tenth point and zeros between them. Reconstruct
 * feeds vD_ through the chosen InterpolationFir into vR_. The constructor and both radio-button
 * handlers call Generate before Reconstruct, because Reconstruct reads vD_. Invalidate then
 * triggers Paint, which draws a 200-point window of each array.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentelix.Filter;

namespace アンダーサンプリング {
    public partial class Form1 : Form {
        const double FS_ = 10e3;                  // 標本化周波数 [Hz] 
        /// <summary>
        /// Equals FSA_ / FS_: one fine-grid point in 10 is kept as a sample, and each filter
        /// multiplies its output by this factor to make up for the nine zeros between samples.
        /// </summary>
        const double RATE_ = 10;                  // internal interpolation factor
        const double FSA_ = 100e3;                // 隠れた波形の標本化周波数 [Hz] 
        /// <summary>
        /// One fine-grid step is 10 µs, so 100 steps make 1 ms. For f1_ = 2 kHz the cosine phase
        /// advances 2π/50 per step, giving a period of 50 points.
        /// </summary>
        const double TSA_ = 1 / FSA_;             // 隠れた波形の標本化周期   [sec] 
        const double PI2_ = 2 * Math.PI;          // 2 π
        /// <summary>
        /// 2000 points span 20 ms of the fine grid.
        /// </summary>
        const int DATA_N_ = 2000;                 // 総標本数
        /// <summary>
        /// The drawn window is 200 points (2 ms), which is 400 pixels wide at DT_ = 2.
        /// </summary>
        const int DATA_D_ = 200;                  // 描画する標本数
        const float DT_ = 2;                      // 横軸の単位長さ [pixels/sample]  
        /// <summary>
        /// Negative so that positive values rise on screen, where y grows downward; an amplitude of
        /// 1 spans 20 pixels.
        /// </summary>
        const float Y_UNIT_ = -20;                // 縦軸の単位長さ [pixels/sample]
        /// <summary>
        /// START_ is the first index drawn. Because it is a multiple of 10, the drawn sample
        /// markers land on the indices that hold samples. DY0_ is the downward shift to the
        /// sampled-signal row.
        /// </summary>
        const int START_ = 400, DY0_ = 120;
        /// <summary>
        /// Each filter's delay line carries over from its previous Reconstruct run, because nothing
        /// here clears it.
        /// </summary>
        InterpolationFir lpf_, bpf1_, bpf2_;      // Interpolation FIR filters
        /// <summary>
        /// Used by lpf_, which radioButton5 selects.
        /// </summary>
        readonly float[] hkLpf_ = new float[] {   // 低域通過型フィルタのインパルス応答（fcut = 5 kHz）
            1.096511e-18F, -0.0001555668F, -0.0003156618F, -0.000462635F, -0.0005781374F, -0.0006451884F, -0.0006503071F, -0.0005854649F, -0.0004496101F, -0.0002495462F, 
            9.385715e-19F, 0.000277209F, 0.0005548853F, 0.0008029512F, 0.0009915037F, 0.001094145F, 0.001091233F, 0.0009726865F, 0.0007399839F, 0.000407075F, -1.349529e-18F, -0.000444847F, 
            -0.0008837347F, -0.001269669F, -0.00155717F, -0.00170728F, -0.001692291F, -0.001499651F, -0.001134553F, -0.0006208424F, 9.218352e-18F, 0.0006718353F, 0.001328635F, 0.001900669F, 
            0.002321565F, 0.002535551F, 0.002504129F, 0.002211436F, 0.001667624F, 0.0009097638F, -1.309565e-17F, -0.0009790533F, -0.001931387F, -0.002756579F, -0.003359891F, -0.003662491F, -0.003610777F, -0.003183743F, 
            -0.002397519F, -0.001306394F, -5.100441e-18F, 0.001403343F, 0.002766689F, 0.00394714F, 0.004810033F, 0.005243278F, 0.00517042F, 0.00456101F, 0.003437048F, 0.001874587F, -3.083492e-18F, -0.002019078F, 
            -0.003987593F, -0.005700657F, -0.006963384F, -0.007611175F, -0.007528482F, -0.00666411F, -0.005041329F, -0.002761439F, 1.997403e-17F, 0.003004431F, 0.005968501F, 0.008587956F, 0.0105654F, 0.01163955F, 
            0.01161347F, 0.01037901F, 0.00793505F, 0.004397582F, -3.681416e-18F, -0.004916834F, -0.009924594F, -0.01453641F, -0.0182427F, -0.02055129F, -0.02102856F, -0.0193384F, -0.01527541F, -0.008789602F, 
            3.843042e-18F, 0.01080421F, 0.02317564F, 0.03653328F, 0.05019798F, 0.06343654F, 0.07551107F, 0.08572985F, 0.09349587F, 0.09834921F, 0.1F, 0.09834921F, 0.09349587F, 0.08572985F, 
            0.07551107F, 0.06343654F, 0.05019798F, 0.03653328F, 0.02317564F, 0.01080421F, 3.843042e-18F, -0.008789602F, -0.01527541F, -0.0193384F, -0.02102856F, -0.02055129F, -0.0182427F, -0.01453641F, 
            -0.009924594F, -0.004916834F, -3.681416e-18F, 0.004397582F, 0.00793505F, 0.01037901F, 0.01161347F, 0.01163955F, 0.0105654F, 0.008587956F, 0.005968501F, 0.003004431F, 1.997403e-17F, -0.002761439F, 
            -0.005041329F, -0.00666411F, -0.007528482F, -0.007611175F, -0.006963384F, -0.005700657F, -0.003987593F, -0.002019078F, -3.083492e-18F, 0.001874587F, 0.003437048F, 0.00456101F, 0.00517042F, 0.005243278F, 
            0.004810033F, 0.00394714F, 0.002766689F, 0.001403343F, -5.100441e-18F, -0.001306394F, -0.002397519F, -0.003183743F, -0.003610777F, -0.003662491F, -0.003359891F, -0.002756579F, -0.001931387F, -0.0009790533F, 
            -1.309565e-17F, 0.0009097638F, 0.001667624F, 0.002211436F, 0.002504129F, 0.002535551F, 0.002321565F, 0.001900669F, 0.001328635F, 0.0006718353F, 9.218352e-18F, -0.0006208424F, -0.001134553F, -0.001499651F, 
            -0.001692291F, -0.00170728F, -0.00155717F, -0.001269669F, -0.0008837347F, -0.000444847F, -1.349529e-18F, 0.000407075F, 0.0007399839F, 0.0009726865F, 0.001091233F, 0.001094145F, 0.0009915037F, 0.0008029512F, 
            0.0005548853F, 0.000277209F, 9.385715e-19F, -0.0002495462F, -0.0004496101F, -0.0005854649F, -0.0006503071F, -0.0006451884F, -0.0005781374F, -0.000462635F, -0.0003156618F, -0.0001555668F, 1.096511e-18F};
        /// <summary>
        /// Used by bpf1_, which radioButton6 selects.
        /// </summary>
        readonly float[] hkBpf1_ = new float[] {  // 帯域通過型フィルタのインパルス応答（fL = 5 kHz，fU = 10 kHz）
            1.096511e-18F, -0.0001403389F, -0.0001950897F, -8.122506e-05F, 0.0002208289F, 0.0006451884F, 0.001052219F, 0.00127372F, 0.001177094F, 0.0007242114F, -5.841154e-18F, -0.0008044917F, 
            -0.001452709F, -0.001746877F, -0.001604287F, -0.001094145F, -0.000416814F, 0.0001707751F, 0.0004573352F, 0.0003672277F, -1.349529e-18F, -0.0004013023F, -0.0005461781F, -0.0002229165F, 0.000594786F, 0.00170728F, 
            0.002738185F, 0.003262597F, 0.002970298F, 0.001801755F, 2.050726e-18F, -0.001949742F, -0.003478411F, -0.004135039F, -0.00375637F, -0.002535551F, -0.0009564921F, 0.000388263F, 0.001030648F, 0.0008207098F, 
            -1.309565e-17F, -0.0008832167F, -0.001193663F, -0.000483974F, 0.001283364F, 0.003662491F, 0.00584236F, 0.006926458F, 0.006276785F, 0.003791303F, -2.361528e-17F, -0.00407266F, -0.007243285F, -0.008587282F, 
            -0.007782798F, -0.005243278F, -0.001974925F, 0.0008007788F, 0.002124213F, 0.00169109F, -3.083492e-18F, -0.001821437F, -0.002464468F, -0.001000867F, 0.002659776F, 0.007611175F, 0.01218134F, 0.01449824F, 
            0.01319837F, 0.008014009F, -1.026911e-17F, -0.0087192F, -0.01562574F, -0.0186837F, -0.01709517F, -0.01163955F, -0.004435953F, 0.001822247F, 0.004904131F, 0.003967116F, -3.681416e-18F, -0.00443554F, 
            -0.006133736F, -0.002552165F, 0.006968092F, 0.02055129F, 0.03402493F, 0.04207205F, 0.03999155F, 0.02550842F, -1.152913e-17F, -0.03135503F, -0.06067462F, -0.07948073F, -0.08122203F, -0.06343654F, 
            -0.02884266F, 0.01505163F, 0.05778362F, 0.08872211F, 0.1F, 0.08872211F, 0.05778362F, 0.01505163F, -0.02884266F, -0.06343654F, -0.08122203F, -0.07948073F, -0.06067462F, -0.03135503F, 
            -1.152913e-17F, 0.02550842F, 0.03999155F, 0.04207205F, 0.03402493F, 0.02055129F, 0.006968092F, -0.002552165F, -0.006133736F, -0.00443554F, -3.681416e-18F, 0.003967116F, 0.004904131F, 0.001822247F, 
            -0.004435953F, -0.01163955F, -0.01709517F, -0.0186837F, -0.01562574F, -0.0087192F, -1.026911e-17F, 0.008014009F, 0.01319837F, 0.01449824F, 0.01218134F, 0.007611175F, 0.002659776F, -0.001000867F, 
            -0.002464468F, -0.001821437F, -3.083492e-18F, 0.00169109F, 0.002124213F, 0.0008007788F, -0.001974925F, -0.005243278F, -0.007782798F, -0.008587282F, -0.007243285F, -0.00407266F, -2.361528e-17F, 0.003791303F, 
            0.006276785F, 0.006926458F, 0.00584236F, 0.003662491F, 0.001283364F, -0.000483974F, -0.001193663F, -0.0008832167F, -1.309565e-17F, 0.0008207098F, 0.001030648F, 0.000388263F, -0.0009564921F, -0.002535551F, 
            -0.00375637F, -0.004135039F, -0.003478411F, -0.001949742F, 2.050726e-18F, 0.001801755F, 0.002970298F, 0.003262597F, 0.002738185F, 0.00170728F, 0.000594786F, -0.0002229165F, -0.0005461781F, -0.0004013023F, 
            -1.349529e-18F, 0.0003672277F, 0.0004573352F, 0.0001707751F, -0.000416814F, -0.001094145F, -0.001604287F, -0.001746877F, -0.001452709F, -0.0008044917F, -5.841154e-18F, 0.0007242114F, 0.001177094F, 0.00127372F, 
            0.001052219F, 0.0006451884F, 0.0002208289F, -8.122506e-05F, -0.0001950897F, -0.0001403389F, 1.096511e-18F};
        /// <summary>
        /// Used by bpf2_, which radioButton7 selects.
        /// </summary>
        readonly float[] hkBpf2_ = new float[] {  // 帯域通過型フィルタのインパルス応答（fL = 10 kHz，fU = 15 kHz）
            1.096511e-18F, -0.0001113736F, 2.764567e-18F, 0.0003671492F, 0.0007146172F, 0.0006451884F, 2.711981e-18F, -0.000911883F, -0.001454969F, -0.001127986F, 1.667417e-18F, 0.001253025F, 
            0.001795647F, 0.001250626F, -7.437747e-18F, -0.001094145F, -0.001348838F, -0.0007719283F, 6.099652e-18F, 0.0002914336F, -1.349529e-18F, -0.0003184753F, 3.869561e-18F, 0.001007615F, 0.001924768F, 0.00170728F, 
            -1.408354e-18F, -0.002335761F, -0.003671491F, -0.002806299F, 1.638598e-17F, 0.003036794F, 0.004299552F, 0.002960361F, -9.646846e-19F, -0.002535551F, -0.003095274F, -0.001755006F, 6.443023e-18F, 0.000651319F, 
            -1.309565e-17F, -0.0007009248F, -1.37611e-21F, 0.002187634F, 0.004153054F, 0.003662491F, -2.106795e-17F, -0.004958796F, -0.007758533F, -0.005905092F, -2.152242e-18F, 0.006343317F, 0.008953193F, 0.006147815F, 
            -2.606104e-17F, -0.005243278F, -0.00639099F, -0.003619638F, -1.772704e-18F, 0.001342056F, -3.083492e-18F, -0.0014455F, 1.232572e-17F, 0.004524067F, 0.008607216F, 0.007611175F, 9.419694e-18F, -0.01037959F, 
            -0.01631408F, -0.01248211F, 5.021716e-17F, 0.01358047F, 0.01931447F, 0.01337606F, 1.762195e-17F, -0.01163955F, -0.01435504F, -0.008236826F, 2.044043e-17F, 0.003148321F, -3.681416e-18F, -0.003520064F, 
            5.75063e-18F, 0.01153616F, 0.02254922F, 0.02055129F, -1.5334e-17F, -0.03012026F, -0.04943227F, -0.03973029F, 1.921521e-17F, 0.0488366F, 0.07499796F, 0.05690192F, -1.568756e-17F, -0.06343654F, 
            -0.09333681F, -0.06803559F, 6.019392e-18F, 0.07041026F, 0.1F, 0.07041026F, 6.019392e-18F, -0.06803559F, -0.09333681F, -0.06343654F, -1.568756e-17F, 0.05690192F, 0.07499796F, 0.0488366F, 
            1.921521e-17F, -0.03973029F, -0.04943227F, -0.03012026F, -1.5334e-17F, 0.02055129F, 0.02254922F, 0.01153616F, 5.75063e-18F, -0.003520064F, -3.681416e-18F, 0.003148321F, 2.044043e-17F, -0.008236826F, 
            -0.01435504F, -0.01163955F, 1.762195e-17F, 0.01337606F, 0.01931447F, 0.01358047F, 5.021716e-17F, -0.01248211F, -0.01631408F, -0.01037959F, 9.419694e-18F, 0.007611175F, 0.008607216F, 0.004524067F, 
            1.232572e-17F, -0.0014455F, -3.083492e-18F, 0.001342056F, -1.772704e-18F, -0.003619638F, -0.00639099F, -0.005243278F, -2.606104e-17F, 0.006147815F, 0.008953193F, 0.006343317F, -2.152242e-18F, -0.005905092F, 
            -0.007758533F, -0.004958796F, -2.106795e-17F, 0.003662491F, 0.004153054F, 0.002187634F, -1.37611e-21F, -0.0007009248F, -1.309565e-17F, 0.000651319F, 6.443023e-18F, -0.001755006F, -0.003095274F, -0.002535551F, 
            -9.646846e-19F, 0.002960361F, 0.004299552F, 0.003036794F, 1.638598e-17F, -0.002806299F, -0.003671491F, -0.002335761F, -1.408354e-18F, 0.00170728F, 0.001924768F, 0.001007615F, 3.869561e-18F, -0.0003184753F,
            -1.349529e-18F, 0.0002914336F, 6.099652e-18F, -0.0007719283F, -0.001348838F, -0.001094145F, -7.437747e-18F, 0.001250626F, 0.001795647F, 0.001253025F, 1.667417e-18F, -0.001127986F, -0.001454969F, -0.000911883F, 
            2.711981e-18F, 0.0006451884F, 0.0007146172F, 0.0003671492F, 2.764567e-18F, -0.0001113736F, 1.096511e-18F};
        /// <summary>
        /// The fine-grid waveform, rewritten on each Generate call.
        /// </summary>
        readonly double[] vA_ = new double[DATA_N_];    // アナログ信号
        /// <summary>
        /// Zero everywhere except every tenth index, so it holds the samples with zeros between
        /// them, which is the input the filters interpolate.
        /// </summary>
        readonly double[] vD_ = new double[DATA_N_];    // 標本化された信号
        /// <summary>
        /// Filter output, fully overwritten by each Reconstruct call.
        /// </summary>
        readonly double[] vR_ = new double[DATA_N_];    // 再生アナログ信号
        /// <summary>
        /// Starts at 2 kHz with no second tone, matching radioButton1, which the designer checks by
        /// default. With f2_ = 0 the sine term in Generate is zero.
        /// </summary>
        double f1_ = 2e3, f2_ = 0;                // 波形の卓越周波数 [Hz] 
        /// <summary>
        /// Builds the three filters once, then fills all arrays so the first paint has data.
        /// Generate must run before Reconstruct, which reads vD_. The low-pass filter is used
        /// first, matching radioButton5, which is checked by default.
        /// </summary>
        public Form1() {
            InitializeComponent();
            lpf_ = new InterpolationFir(hkLpf_, RATE_);
            bpf1_ = new InterpolationFir(hkBpf1_, RATE_);
            bpf2_ = new InterpolationFir(hkBpf2_, RATE_);
            Generate();
            Reconstruct(lpf_);
        }
        void Form1_Paint(object sender, PaintEventArgs e) { Drawing(e.Graphics); }
        /// <summary>
        /// Translations accumulate on gr. After the initial (120, 50) shift, the sky-blue copy of
        /// vA_ moves down 120 pixels. DrawSamples adds 0, so the sample circles sit on that same
        /// baseline over the light wave. vR_ is drawn a further 100 pixels lower.
        /// </summary>
        void Drawing(Graphics gr) {
            using Pen blackPen = new Pen(Color.Black, 1), bluePen = new Pen(Color.Blue, 1) { LineJoin = System.Drawing.Drawing2D.LineJoin.Round }, skyBluePen = new Pen(Color.SkyBlue, 1) { LineJoin = System.Drawing.Drawing2D.LineJoin.Round };
            gr.TranslateTransform(120, 50);
            DrawWave(gr, vA_, bluePen, "元のアナログ信号");
            // Places the time axis 45 pixels below the first wave's baseline, just past the
            // 20-pixel swing of a unit amplitude.
            int dy0= (int)Math.Abs(Y_UNIT_)+ 25;
            gr.DrawLine(blackPen, 0, dy0, 400, dy0);
            // Puts a tick every 100 points, which is every 1 ms, spaced 200 pixels apart. For t =
            // 0, 100 and 200 the labels read 0, 1 and 2.
            for (int t = 0; t <= DATA_D_; t += 100)
                gr.DrawLine(blackPen, t * DT_, dy0 + 2, t * DT_, dy0 - 2);
            for (int t = 0; t <= DATA_D_; t += 100)
                gr.DrawString((t / 100).ToString(), Font, Brushes.Black, t * DT_ - 5, dy0 + 8);
            gr.DrawString("[ms]", Font, Brushes.Black, 405, dy0 + 8);
            DrawWave(gr, vA_, skyBluePen, "",DY0_);
            DrawSamples(gr, vD_, bluePen, "標本化された信号");
            DrawWave(gr, vR_, bluePen, "再生アナログ信号",100);
        }
        /// <summary>
        /// Shifts the origin down by dy0, and that shift stays in effect for later drawing. It then
        /// draws a 400-pixel baseline and a label, and joins points START_ to START_ + 199 of xn
        /// with straight segments.
        /// </summary>
        void DrawWave(Graphics gr, double[] xn, Pen myPen, string str,int dy0=0) {
            gr.TranslateTransform(0, dy0);
            gr.DrawLine(Pens.Black, 0, 0, 400, 0);
            gr.DrawString(str, Font, Brushes.Black, -110, -5);
            PointF[] points = new PointF[DATA_D_];
            for (int t = 0; t < DATA_D_; t++)
                points[t] = new PointF(DT_ * t, Y_UNIT_ * (float)xn[t + START_]);
            gr.DrawLines(myPen, points);
        }
        /// <summary>
        /// Marks every tenth point of the window, which is each 10 kHz sample, with a 6-pixel
        /// circle centred on its value. The white fill hides the wave underneath.
        /// </summary>
        void DrawSamples(Graphics gr, double[] xn, Pen myPen, string str,int dy0=0) {
            gr.TranslateTransform(0, dy0);
            gr.DrawLine(Pens.Black, 0, 0, 400, 0);
            gr.DrawString(str, Font, Brushes.Black, -110, -5);
            for (int t = 0; t < DATA_D_; t += 10) {
                // The offset of 3 pixels on both axes centres the 6 by 6 ellipse on the point.
                float dx = (float)(DT_ * t - 3), dy = Y_UNIT_ * (float)xn[t + START_] - 3;
                gr.FillEllipse(Brushes.White, dx, dy, 6, 6);
                gr.DrawEllipse(myPen, dx, dy, 6, 6);
            }
        }
        /// <summary>
        /// Shared by the four frequency buttons. f2_ is cleared first so that only radioButton4
        /// adds the 9 kHz term. At the 10 kHz sample points, 8 kHz and 12 kHz give the same values
        /// as 2 kHz: cos(2π·0.8n) and cos(2π·1.2n) both equal cos(2π·0.2n) for integer n.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e) {
            f2_ = 0;
            if (sender == radioButton1) f1_ = 2e3;
            if (sender == radioButton2) f1_ = 8e3;
            if (sender == radioButton3) f1_ = 12e3;
            if (sender == radioButton4) { f1_ = 7e3; f2_ = 9e3; }
            Generate();
            // Refilters the new samples with whichever passband button is checked, so the plot
            // matches both groups.
            if (radioButton5.Checked) Reconstruct(lpf_);
            if (radioButton6.Checked) Reconstruct(bpf1_);
            if (radioButton7.Checked) Reconstruct(bpf2_);
            // Requests a repaint, and Form1_Paint redraws from the updated arrays.
            Invalidate();

        }

        /// <summary>
        /// Shared by the three passband buttons. The signal does not change, so only vR_ is
        /// recomputed.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, EventArgs e) {
            if (sender == radioButton5) Reconstruct(lpf_);
            if (sender == radioButton6) Reconstruct(bpf1_);
            if (sender == radioButton7) Reconstruct(bpf2_);
            Invalidate();
        }

        void Generate() {
            // With f1_ = 7 kHz and f2_ = 9 kHz the waveform is cos + 0.8·sin, so values can exceed
            // 1 in magnitude and the drawn trace can swing past 20 pixels.
            double w1 = PI2_ * f1_, w2 = PI2_ * f2_;
            for (int t = 0; t < DATA_N_; t++)
                vA_[t] = Math.Cos(w1 * TSA_ * t) + 0.8 * Math.Sin(w2 * TSA_ * t);
            // Clearing before copying keeps the points between samples at zero, which the
            // zero-filled filter input relies on.
            for (int t = 0; t < DATA_N_; t++) vD_[t] = 0;
            for (int t = 0; t < DATA_N_; t += 10) vD_[t] = vA_[t];
        }

        /// <summary>
        /// Feeds all 2000 points in order, one Execute call per point, because each call advances
        /// the filter's delay line by one step.
        /// </summary>
        void Reconstruct(InterpolationFir filter) {
            for (int t = 0; t < DATA_N_; t++)
                vR_[t] = filter.Execute(vD_[t]);
        }
    }
}
