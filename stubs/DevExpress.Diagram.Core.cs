// Stand-in for DevExpress.Diagram.Core (DevExpress's diagram engine), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls.
namespace DevExpress.Diagram.Core {
    public enum ConnectorType { Straight, Curved }

    public class Connection {
        public object DataItem { get; set; }
    }
}
