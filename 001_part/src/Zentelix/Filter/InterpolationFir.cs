/*
 * A direct-form FIR filter: each Execute call puts one input into a delay line, sums each
 * coefficient times its delayed input, and scales the sum by rate_.
 */
namespace Zentelix.Filter {

    /// <summary> サンプル間を補間するFIR フィルタ </summary>
    public class InterpolationFir {
        readonly int order_;                // 線形フィルタの次数
        readonly float[] hk_;               // インパルス応答
        readonly double rate_;              // 補間による増幅率
        float[] vn_;                        // フィルタの内部変数(フリップフロップの出力)
        public InterpolationFir(float[] hk, double rate) {
            order_ = hk.Length - 1;
            hk_ = hk;
            rate_ = rate;
            vn_ = new float[hk.Length];
        }
        public double Execute(double xn) {
            vn_[0] = (float)xn; float yn = 0;
            for (int k = 0; k <= order_; k++)
                yn += hk_[k] * vn_[k];
            // The shift comes after the sum, so the next call writes its input into vn_[0] and the
            // oldest value drops out.
            for (int k = order_; k > 0; k--)
                vn_[k] = vn_[k - 1];
            return yn * rate_;
        }
    }
}
