/*
 * Edits the column pairs of a join in a modal dialog. JoinEditorItem is one left/right column
 * pair, JoinEditorControl is a templated control that shows the pairs in its PART_Grid DataGrid,
 * and JoinEditorView runs the dialog. The control is registered with the view through
 * EnsureJoinEditorUI, so that pressing OK can first commit a row still being edited in the grid
 * and keep its values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class JoinEditorItem {
        public string LeftColumn { get; set; }
        public string RightColumn { get; set; }
    }

    [System.Windows.TemplatePart(Name = PART_Grid, Type = typeof(DataGrid))]
    public class JoinEditorControl : Control {
        const string PART_Grid = "PART_Grid";

        static JoinEditorControl() {
            DependencyPropertyRegistrator<JoinEditorControl>.New().OverrideDefaultStyleKey();
        }

        /// <summary>
        /// If the template has no DataGrid named PART_Grid, or the template is not applied yet, the
        /// cast gives null and nothing is committed. Otherwise the current row is committed and
        /// edit mode is left (the true argument), so a value typed into a cell is not lost.
        /// </summary>
        internal void CommitEdit() {
            (GetTemplateChild(PART_Grid) as DataGrid).Do(x => x.CommitEdit(DataGridEditingUnit.Row, true));
        }
    }

    public class JoinEditorView {
        readonly IJoinEditorDialogAccessor dialogAccessor;
        readonly JoinType joinType;
        readonly bool allowAddItems;
        readonly bool allowRemoveItems;
        /// <summary>
        /// Stays null until EnsureJoinEditorUI receives a control; while it is null, OK commits
        /// nothing.
        /// </summary>
        Action commitJoinEditorUI;

        public JoinEditorView(IJoinEditorDialogAccessor dialogAccessor, JoinType joinType, bool allowAddItems, bool allowRemoveItems) {
            this.dialogAccessor = dialogAccessor;
            this.joinType = joinType;
            this.allowAddItems = allowAddItems;
            this.allowRemoveItems = allowRemoveItems;
        }

        public JoinType JoinType { get { return joinType; } }
        public bool AllowAddItems { get { return allowAddItems; } }
        public bool AllowRemoveItems { get { return allowRemoveItems; } }

        public void EnsureJoinEditorUI(JoinEditorControl joinEditorUI) {
            // Passing null clears the hook. Passing a control binds the hook to that control's
            // CommitEdit.
            commitJoinEditorUI = joinEditorUI == null ? null : new Action(joinEditorUI.CommitEdit);
        }

        /// <summary>
        /// Returns the view model holding the edited items when the dialog closes with OK, and null
        /// on Cancel. Items is copied into a fresh view model on each call.
        /// </summary>
        public JoinEditorViewModel Run(IEnumerable<JoinEditorItem> items) {
            var viewModel = JoinEditorViewModel.Create(this);
            viewModel.Initialize(items);
            // The OK action commits the grid's pending row edit before the dialog closes, so the
            // returned view model includes that edit.
            bool ok = OkCancelCommandManager.ShowDialog(dialogAccessor, DataAccessUILocalizer.GetString(DataAccessUIStringId.JoinEditorTitle), viewModel,
                args => commitJoinEditorUI.Do(x => x()));
            return ok ? viewModel : null;
        }
    }
}
