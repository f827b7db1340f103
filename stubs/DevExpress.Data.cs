// Stand-in for DevExpress.Data (DevExpress's data core), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls.
namespace DevExpress.Data.Controls.ExpressionEditor {
    public class ExpressionEditorContext { }
}

namespace DevExpress.Utils {
    public struct PointFloat {
        public PointFloat(float x, float y) {
            X = x;
            Y = y;
        }
        public float X { get; set; }
        public float Y { get; set; }
        public void Offset(float dx, float dy) {
            X += dx;
            Y += dy;
        }
    }
}
