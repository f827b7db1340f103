// Stand-in for DevExpress.Xpf.Diagram (DevExpress's WPF diagram control), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls. It keeps the items, their
// parents and settings; it draws nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Diagram {
    public class DiagramControl : Control {
        readonly DiagramItemCollection items;
        public DiagramControl() {
            items = new DiagramItemCollection(null, this);
        }
        public DiagramItemCollection Items { get { return items; } }
    }

    public class DiagramItemCollection : Collection<DiagramItem> {
        readonly DiagramItem parentItem;
        readonly DiagramControl diagram;
        internal DiagramItemCollection(DiagramItem parentItem, DiagramControl diagram) {
            this.parentItem = parentItem;
            this.diagram = diagram;
        }
        protected override void InsertItem(int index, DiagramItem item) {
            item.ParentItem = parentItem;
            item.Owner = diagram;
            base.InsertItem(index, item);
        }
    }

    public class DiagramItem : ContentControl {
        public static readonly DependencyProperty CanCopyProperty = RegisterFlag("CanCopy", typeof(DiagramItem));
        public static readonly DependencyProperty CanDeleteProperty = RegisterFlag("CanDelete", typeof(DiagramItem));
        public static readonly DependencyProperty CanMoveProperty = RegisterFlag("CanMove", typeof(DiagramItem));
        public static readonly DependencyProperty CanResizeProperty = RegisterFlag("CanResize", typeof(DiagramItem));
        public static readonly DependencyProperty CanRotateProperty = RegisterFlag("CanRotate", typeof(DiagramItem));

        protected static DependencyProperty RegisterFlag(string name, System.Type ownerType) {
            return DependencyProperty.Register(name, typeof(bool), ownerType, new FrameworkPropertyMetadata(true));
        }

        public Point Position { get; set; }
        public DiagramItem ParentItem { get; internal set; }
        internal DiagramControl Owner { get; set; }
        public DiagramControl GetDiagram() {
            return ParentItem != null ? ParentItem.GetDiagram() : Owner;
        }
    }

    public class DiagramContainer : DiagramItem {
        readonly DiagramItemCollection items;
        public DiagramContainer() {
            items = new DiagramItemCollection(this, null);
        }
        public DiagramItemCollection Items { get { return items; } }
    }

    public class DiagramContentItem : DiagramItem {
        protected virtual DiagramContentItemController CreateContentItemController() {
            return null;
        }
    }

    public abstract class DiagramContentItemController {
        readonly DiagramContentItem item;
        protected DiagramContentItemController(DiagramContentItem item) {
            this.item = item;
        }
        public DiagramContentItem Item { get { return item; } }
        protected abstract IEnumerable<Point> GetConnectionPointsCore();
    }

    public class DiagramConnector : DiagramItem {
        public static readonly DependencyProperty CanDragBeginPointProperty = RegisterFlag("CanDragBeginPoint", typeof(DiagramConnector));
        public static readonly DependencyProperty CanDragEndPointProperty = RegisterFlag("CanDragEndPoint", typeof(DiagramConnector));
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(ConnectorType), typeof(DiagramConnector), new FrameworkPropertyMetadata(ConnectorType.Straight));

        public DiagramItem BeginItem { get; set; }
        public DiagramItem EndItem { get; set; }
    }
}
