/*
 * Diagram item that shows one query column as a fixed entry inside a query container, and turns a
 * dropped column into a join condition. The static constructor disables copy, rotate, delete and
 * resize and enables drop. The nested controller puts the two connection points at the left edge
 * and just right of the text, so connectors attach beside the column name.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class MasterDetailColumnDiagramItem: DiagramContentItem {
        static MasterDetailColumnDiagramItem() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<MasterDetailColumnDiagramItem>.New();
            dependencyPropertyRegistrator.OverrideMetadata(CanCopyProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanRotateProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanDeleteProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(CanResizeProperty, false, null);
            dependencyPropertyRegistrator.OverrideMetadata(AllowDropProperty, true, null);
        }

        protected override DiagramContentItemController CreateContentItemController() {
            return new MasterDetailColumnController(this);
        }

        /// <summary>
        /// Column and Query are null when DataContext or ParentItem is not of the expected type.
        /// </summary>
        public MasterDetailColumn Column { get { return DataContext as MasterDetailColumn; } }

        public MasterDetailQueryDiagramContainer Query { get { return ParentItem as MasterDetailQueryDiagramContainer; } }
        public string ColumnName { get { return Column.With(x => x.Name); } }
        public string QueryName { get { return Query.With(x => x.Name); } }

        protected override void OnPreviewDrop(DragEventArgs e) {
            base.OnPreviewDrop(e);
            // The drop is ignored until the item sits in a container whose diagram has a view to
            // run the command.
            if(Query == null || Query.Diagram == null || Query.Diagram.View == null)
                return;
            // Drag data without a MasterDetailColumn yields null and is ignored.
            var column = (MasterDetailColumn)e.Data.GetData(typeof(MasterDetailColumn));
            if(column == null)
                return;
            // The dragged column is the first query/column pair and this item's column the second:
            // dropping Orders.CustomerID here on Customers.ID passes ("Orders", "CustomerID",
            // "Customers", "ID").
            Query.Diagram.View.AddConditionCommand.Execute(new ConditionInfo(column.Query.Name, column.Name, Column.Query.Name, Column.Name));
        }

        class MasterDetailColumnController: DiagramContentItemController {
            public new MasterDetailColumnDiagramItem Item { get { return (MasterDetailColumnDiagramItem)base.Item; } }

            public MasterDetailColumnController(DiagramContentItem item)
                : base(item) {
            }

            protected override IEnumerable<Point> GetConnectionPointsCore() {
                MasterDetailColumnDiagramItem item = Item;
                var txtBlock = (System.Windows.Controls.TextBlock)item.Content;
                // Offset is the text's left position in the item plus a 2-pixel gap: text at x = 4
                // with width 60 puts the right point at 66.
                double offsetX = txtBlock.TranslatePoint(new Point(), item).X + 2;
                // Both points sit at half the item's height, the left one at x = 0.
                yield return new Point(0.0, item.ActualHeight / 2);
                yield return new Point(txtBlock.ActualWidth + offsetX, item.ActualHeight / 2);
            }
        }
    }
}
