/*
 * Connector drawn between related query columns and kept fixed: the static constructor disables
 * copying, deleting, moving, resizing and dragging either end, and makes curved the default type.
 * Diagram and Relation give the owning editor control and the relation info carried by the bound
 * Connection.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class MasterDetailDiagramConnector: DiagramConnector {
        static MasterDetailDiagramConnector() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<MasterDetailDiagramConnector>.New();
            dependencyPropertyRegistrator.OverrideMetadata(CanCopyProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanDeleteProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanMoveProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanResizeProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanDragBeginPointProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanDragEndPointProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(TypeProperty, ConnectorType.Curved, null);
        }

        public MasterDetailEditorDiagramControl Diagram { get { return GetDiagram() as MasterDetailEditorDiagramControl; } }
        /// <summary>
        /// Null when DataContext is not a Connection or its DataItem is not a ConnectorInfo.
        /// </summary>
        public ConnectorInfo Relation { get { return (DataContext as Connection).With(x => x.DataItem as ConnectorInfo); } }
    }
}
