/*
 * Mirrors a master-detail editor view as diagram items. Each query becomes a container holding one
 * item per column, and each ConnectorInfo becomes a connector between the column items of its
 * master and detail query. Setting View clears Items, rebuilds them, and subscribes to the view's
 * Queries and Connectors collections so that later changes are reflected. Column items start a
 * drag-and-drop operation that carries their column.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class MasterDetailEditorDiagramControl : DiagramControl {
        public static readonly DependencyProperty ViewProperty;

        static MasterDetailEditorDiagramControl() {
            DependencyPropertyRegistrator<MasterDetailEditorDiagramControl>.New()
                .Register(d => d.View, out ViewProperty, null, d => d.OnViewChanged());
        }

        public DiagramMasterDetailEditorView View {
            get { return (DiagramMasterDetailEditorView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        void OnViewChanged() {
            Items.Clear();
            if(View == null)
                return;
            // Only the items that were added are handled here. A query change that adds nothing
            // passes null, which AddQueries ignores.
            View.Queries.CollectionChanged += (s, e) => AddQueries(e.NewItems);
            // Old connectors are removed before new ones are added, so a Replace change swaps the
            // connector in place.
            View.Connectors.CollectionChanged += (s, e) => {
                RemoveConnectors(e.OldItems);
                AddConnectors(e.NewItems);
            };
            // Queries must go in before connectors, because FindColumnItem looks up column items
            // inside the query containers. In the other order, BeginItem and EndItem would be
            // null.
            AddQueries(View.Queries);
            AddConnectors(View.Connectors);
        }

        void AddQueries(IList queries) {
            if(queries == null)
                return;
            foreach(MasterDetailQuery query in queries) {
                // The container's position and width come from the stored layout (Meta) of the
                // presenter's query entry with the same name.
                var meta = View.Presenter.Queries[query.Name].Meta;
                var container = new MasterDetailQueryDiagramContainer { DataContext = query, Position = new Point(meta.Pos.X, meta.Pos.Y), Width = meta.Size.Width };
                foreach(var column in query.Columns)
                    container.Items.Add(CreateColumnItem(column));
                Items.Add(container);
            }
        }

        static MasterDetailColumnDiagramItem CreateColumnItem(MasterDetailColumn column) {
            var item = new MasterDetailColumnDiagramItem { DataContext = column, Content = new TextBlock { Text = column.Name } };
            // Moving the mouse with the left button held starts a Link drag-and-drop. The data is
            // the column, stored under the MasterDetailColumn type, so a drop target can get it
            // back by that type.
            item.PreviewMouseMove += (s, e) => {
                if(e.LeftButton == MouseButtonState.Pressed)
                    DragDrop.DoDragDrop(item, new DataObject(typeof(MasterDetailColumn), column), DragDropEffects.Link);
            };
            return item;
        }

        void AddConnectors(IList connectors) {
            if(connectors == null)
                return;
            foreach(ConnectorInfo info in connectors) {
                // The connector's data context wraps the ConnectorInfo in a Connection. Each end
                // is searched for by query and column name and is null when no column item
                // matches.
                Items.Add(new MasterDetailDiagramConnector {
                    DataContext = new Connection { DataItem = info },
                    BeginItem = FindColumnItem(info.MasterQuery, info.MasterColumn),
                    EndItem = FindColumnItem(info.DetailQuery, info.DetailColumn)
                });
            }
        }

        void RemoveConnectors(IList connectors) {
            if(connectors == null)
                return;
            // The matches are copied into an array before removing them, because removing from
            // Items while enumerating Items would break the enumeration. A connector counts as
            // removed when its Relation is among the old items.
            foreach(var connector in Items.OfType<MasterDetailDiagramConnector>().Where(x => connectors.Contains(x.Relation)).ToArray())
                Items.Remove(connector);
        }

        MasterDetailColumnDiagramItem FindColumnItem(string queryName, string columnName) {
            // Returns the first column item named columnName inside any container whose query name
            // equals queryName, or null if there is none.
            return Items.OfType<MasterDetailQueryDiagramContainer>().Where(x => x.Name == queryName)
                .SelectMany(x => x.Items.OfType<MasterDetailColumnDiagramItem>()).FirstOrDefault(x => x.ColumnName == columnName);
        }
    }

    public class MasterDetailQueryDiagramContainer : DiagramContainer {
        /// <summary>
        /// Hides FrameworkElement.Name with the name of the bound query. This only works while
        /// DataContext is a MasterDetailQuery.
        /// </summary>
        public new string Name { get { return ((MasterDetailQuery)DataContext).Name; } }
        /// <summary>
        /// Null when GetDiagram returns nothing or returns a diagram of another type.
        /// </summary>
        public MasterDetailEditorDiagramControl Diagram { get { return GetDiagram() as MasterDetailEditorDiagramControl; } }
    }
}
