/*
 * Data objects behind the diagram: a query holds its name and an observable list of columns, and
 * each column keeps a back-reference to its query. Linking is two-step, since the caller passes
 * the query to the column's constructor and also adds the column to Columns.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class MasterDetailColumn: INotifyPropertyChanged {
        readonly MasterDetailQuery query;
        readonly string name;
        bool shadowed;

        public MasterDetailColumn(MasterDetailQuery query, string name) {
            this.query = query;
            this.name = name;
        }

        public MasterDetailQuery Query { get { return query; } }
        public string Name { get { return name; } }

        public bool Shadowed {
            get {
                return shadowed;
            }
            set {
                shadowed = value;
                // PropertyChanged fires on every set, even when the value is unchanged, and the
                // property name is taken from the lambda.
                OnPropertyChanged(ExpressionHelper.GetPropertyName(() => Shadowed));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class MasterDetailQuery {
        readonly string name;
        /// <summary>
        /// Being observable, the list lets bound views pick up added or removed columns.
        /// </summary>
        readonly ObservableCollection<MasterDetailColumn> columns;

        public MasterDetailQuery(string name) {
            this.name = name;
            columns = new ObservableCollection<MasterDetailColumn>();
        }

        public string Name { get { return name; } }

        public ObservableCollection<MasterDetailColumn> Columns { get { return columns; } }
    }
}
