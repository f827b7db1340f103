/*
 * WPF control that shows master-detail queries as diagram tables and keeps a connector collection
 * in step with the presenter's valid relations. When a view model with a presenter arrives, it
 * places tables that have no stored position and fills Queries with a query object, and its
 * columns, for each name. It also subscribes to DataChanged, so each later change reruns
 * UpdateConnectors. New conditions come from the UI through AddConditionCommand and are passed to
 * the presenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpo.DB;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using Point = DevExpress.Utils.PointFloat;
using DevExpress.DataAccess.Native.Sql;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class DiagramMasterDetailEditorView : MasterDetailEditorViewBase {
        public static readonly DependencyProperty QueriesProperty;
        static readonly DependencyPropertyKey QueriesPropertyKey;
        public static readonly DependencyProperty ConnectorsProperty;
        static readonly DependencyPropertyKey ConnectorsPropertyKey;

        static DiagramMasterDetailEditorView() {
            DependencyPropertyRegistrator<DiagramMasterDetailEditorView>.New()
                .RegisterReadOnly(d => d.Queries, out QueriesPropertyKey, out QueriesProperty, null)
                .RegisterReadOnly(d => d.Connectors, out ConnectorsPropertyKey, out ConnectorsProperty, null)
                .OverrideDefaultStyleKey();
        }

        public DiagramMasterDetailEditorView() {
            Queries = new ObservableCollection<MasterDetailQuery>();
            Connectors = new ObservableCollection<ConnectorInfo>();
            addConditionCommand = DelegateCommandFactory.Create<ConditionInfo>(AddCondition);
        }

        readonly DevExpress.Mvvm.ICommand<ConditionInfo> addConditionCommand;
        public DevExpress.Mvvm.ICommand<ConditionInfo> AddConditionCommand { get { return addConditionCommand; } }

        /// <summary>
        /// Null when the view model is not a MasterDetailViewModel or has no presenter.
        /// </summary>
        internal MasterDetailPresenter Presenter { get { return (ViewModel as MasterDetailViewModel).With(x => x.Presenter); } }

        public ObservableCollection<MasterDetailQuery> Queries {
            get { return (ObservableCollection<MasterDetailQuery>)GetValue(QueriesProperty); }
            private set { SetValue(QueriesPropertyKey, value); }
        }
        public ObservableCollection<ConnectorInfo> Connectors {
            get { return (ObservableCollection<ConnectorInfo>)GetValue(ConnectorsProperty); }
            private set { SetValue(ConnectorsPropertyKey, value); }
        }

        protected override void OnViewModelChanged() {
            base.OnViewModelChanged();
            if((ViewModel == null) || (Presenter == null)) return;
            Presenter.DataChanged += (s, e) => { UpdateConnectors(); };

            // Right edge of the rightmost positioned table; the extra 0 keeps Max from throwing
            // when no table has layout data, so unplaced tables then start at x 20.
            var maxXPos = Presenter.Queries.Values
                .Select(q => q.Meta)
                .Where(meta => meta != null && !meta.IsEmpty)
                .Select(meta => meta.Pos.X + meta.Size.Width).Union(new[] { 0f }).Max();
            // Unplaced tables start 20 units right of that edge, at y 20: a table at x 50 with
            // width 100 gives a start of x 170.
            var currPos = new Point(maxXPos + 20, 20);
            foreach(var query in Presenter.ObjectNames) {
                var queryName = query.Key;
                var meta = Presenter.Queries[queryName].Meta ?? new TableMetaInfo();
                // Each unplaced table gets width 100 and the next one moves 120 along, leaving a
                // 20-unit gap; the meta is written back so the presenter keeps the position.
                if(meta.IsEmpty) {
                    meta.Size = new SizeF(100, 0);
                    meta.Pos = currPos;
                    currPos.Offset(120, 0);
                    Presenter.Queries[queryName].Meta = meta;
                }
                var queryObject = new MasterDetailQuery(query.Key);
                foreach(var column in query.Value) {
                    queryObject.Columns.Add(new MasterDetailColumn(queryObject, column));
                }
                Queries.Add(queryObject);
            }
            UpdateConnectors();
        }

        /// <summary>
        /// Expands each valid relation into one connector per key column pair, then edits
        /// Connectors in place, adding missing ones and removing stale ones, so unchanged items
        /// keep their identity in the bound UI.
        /// </summary>
        void UpdateConnectors() {
            var newConnectors = Presenter.ValidRelations.SelectMany(detail => detail.KeyColumns,
                (d, c) => new ConnectorInfo(d.Name, d.MasterQueryName, c.ParentKeyColumn, d.DetailQueryName, c.NestedKeyColumn)).ToArray();
            foreach(var info in newConnectors) {
                if(!Connectors.Any(x => x.Equals(info)))
                    Connectors.Add(info);
            }
            // Iterates a copy because items are removed from Connectors inside the loop.
            foreach(var info in Connectors.ToArray()) {
                if(!newConnectors.Any(x => x.Equals(info)))
                    Connectors.Remove(info);
            }
        }

        void AddCondition(ConditionInfo info) {
            ((MasterDetailViewModel)ViewModel).Presenter.AddCondition(info.MasterQuery, info.MasterColumn, info.DetailQuery, info.DetailColumn, ViewModel.ShowWarning);
        }
    }
}
