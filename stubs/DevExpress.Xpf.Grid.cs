// Stand-in for DevExpress.Xpf.Grid (DevExpress's WPF data grid), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls. It shows its rows as a plain
// ItemsControl; it has no cell editing of its own, so nothing raises CellValueChanged here.
using System;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid {
    public class GridControl : ItemsControl {
        public GridViewBase View { get; set; }
    }

    public class GridViewBase {
        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
    }

    public class GridColumn {
        public string FieldName { get; set; }
    }

    public class CellValueChangedEventArgs : EventArgs {
        public GridColumn Column { get; set; }
        public object Value { get; set; }
        public object OldValue { get; set; }
    }
}
