// Stand-in for DevExpress.DataAccess (the data source wizard's core), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls. The master-detail presenter
// does the real work on the model it is given: it lists the queries and columns, checks the
// relations, adds conditions and writes the edited relations back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.DataAccess.Native.ParametersGrid;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Utils;

namespace DevExpress.DataAccess.Wizard.Services {
    public interface IParameterService {
        object CreateParameter(string name);
    }
}

namespace DevExpress.DataAccess.Native.ParametersGrid {
    public interface IPropertyGridView {
        object Run(string parameterName);
    }

    public interface IExpressionEditorView {
        string Run(string expression, ExpressionEditorContext context);
    }
}

namespace DevExpress.DataAccess.UI {
    public interface IParameterViewModel {
        string Name { get; set; }
    }

    public interface IParametersGridViewModel {
        IParameterService ParameterService { get; }
        IEnumerable<IParameterViewModel> Parameters { get; }
        void OnCreateExternalParameter(Func<IPropertyGridView> createView, IParameterViewModel parameter);
        void OnExpressionEdit(Func<string, IExpressionEditorView> createView, Func<ExpressionEditorContext> createContext, IParameterViewModel parameter);
        string GetDisplayName(IParameterViewModel parameter);
    }

    public static class ExpressionEditorContextHelper {
        public static ExpressionEditorContext GetContext(bool showAggregates, bool showColumns, bool showParameters, IParameterService parameterService) {
            return new ExpressionEditorContext();
        }
    }
}

namespace DevExpress.DataAccess.UI.Localization {
    public enum DataAccessUIStringId { MasterDetailEditorEditQueryRelations, JoinEditorTitle }

    /// <summary>
    /// These texts are fixed English strings that cannot be replaced. DevExpress localizers instead
    /// return strings from the active localizer, which can be swapped to translate them.
    /// </summary>
    public static class DataAccessUILocalizer {
        static readonly Dictionary<DataAccessUIStringId, string> texts = new Dictionary<DataAccessUIStringId, string> {
            { DataAccessUIStringId.MasterDetailEditorEditQueryRelations, "Master-Detail Relation Editor - {0}" },
            { DataAccessUIStringId.JoinEditorTitle, "Join Editor" }
        };
        public static string GetString(DataAccessUIStringId id) {
            return texts[id];
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    public class TableMetaInfo {
        public PointFloat Pos { get; set; }
        public SizeF Size { get; set; }
        public bool IsEmpty { get { return Size.IsEmpty; } }
    }

    public class RelationColumnInfo {
        public RelationColumnInfo(string parentKeyColumn, string nestedKeyColumn) {
            ParentKeyColumn = parentKeyColumn;
            NestedKeyColumn = nestedKeyColumn;
        }
        public string ParentKeyColumn { get; private set; }
        public string NestedKeyColumn { get; private set; }
    }

    public class MasterDetailInfo {
        public MasterDetailInfo(string name, string masterQueryName, string detailQueryName, IEnumerable<RelationColumnInfo> keyColumns) {
            Name = name;
            MasterQueryName = masterQueryName;
            DetailQueryName = detailQueryName;
            KeyColumns = new List<RelationColumnInfo>(keyColumns);
        }
        public string Name { get; private set; }
        public string MasterQueryName { get; private set; }
        public string DetailQueryName { get; private set; }
        public List<RelationColumnInfo> KeyColumns { get; private set; }
    }
}

namespace DevExpress.DataAccess.Native.Sql.MasterDetail {
    public interface IMasterDetailRunner {
        bool Run(MasterDetailModel model, MasterDetailRunnerContext context);
    }

    public class MasterDetailRunnerContext { }

    public class MasterDetailQueryInfo {
        public MasterDetailQueryInfo(params string[] columns) {
            Columns = columns;
        }
        public string[] Columns { get; private set; }
        public TableMetaInfo Meta { get; set; }
    }

    public class MasterDetailModel {
        public MasterDetailModel() {
            Queries = new Dictionary<string, MasterDetailQueryInfo>();
            Relations = new List<MasterDetailInfo>();
        }
        public Dictionary<string, MasterDetailQueryInfo> Queries { get; private set; }
        public List<MasterDetailInfo> Relations { get; private set; }
    }

    public class MasterDetailPresenter {
        readonly MasterDetailModel model;
        readonly List<MasterDetailInfo> relations;

        public MasterDetailPresenter(MasterDetailModel model, MasterDetailRunnerContext context, Action<MasterDetailInfo> editRelation) {
            this.model = model;
            relations = model.Relations.Select(Copy).ToList();
        }

        public event EventHandler DataChanged;
        public Dictionary<string, MasterDetailQueryInfo> Queries { get { return model.Queries; } }
        public Dictionary<string, string[]> ObjectNames { get { return model.Queries.ToDictionary(x => x.Key, x => x.Value.Columns); } }
        public IEnumerable<MasterDetailInfo> Relations { get { return relations; } }
        public IEnumerable<MasterDetailInfo> ValidRelations { get { return relations.Where(IsValid); } }

        public void AddCondition(string masterQuery, string masterColumn, string detailQuery, string detailColumn, Action<string> showWarning) {
            if(masterQuery == detailQuery) {
                showWarning(string.Format("The query '{0}' cannot be related to itself.", masterQuery));
                return;
            }
            var relation = relations.FirstOrDefault(x => x.MasterQueryName == masterQuery && x.DetailQueryName == detailQuery);
            if(relation == null) {
                relation = new MasterDetailInfo(masterQuery + detailQuery, masterQuery, detailQuery, new RelationColumnInfo[0]);
                relations.Add(relation);
            } else if(relation.KeyColumns.Any(x => x.ParentKeyColumn == masterColumn && x.NestedKeyColumn == detailColumn)) {
                showWarning(string.Format("The relation '{0}' already joins {1} and {2}.", relation.Name, masterColumn, detailColumn));
                return;
            }
            relation.KeyColumns.Add(new RelationColumnInfo(masterColumn, detailColumn));
            if(DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        public bool Validate(Action<string> showWarning) {
            var invalid = relations.FirstOrDefault(x => !IsValid(x));
            if(invalid != null)
                showWarning(string.Format("The relation '{0}' refers to a query or column that does not exist.", invalid.Name));
            return invalid == null;
        }

        public void Save() {
            model.Relations.Clear();
            model.Relations.AddRange(relations.Select(Copy));
        }

        bool IsValid(MasterDetailInfo relation) {
            return HasColumns(relation.MasterQueryName, relation.KeyColumns.Select(x => x.ParentKeyColumn))
                && HasColumns(relation.DetailQueryName, relation.KeyColumns.Select(x => x.NestedKeyColumn));
        }

        bool HasColumns(string queryName, IEnumerable<string> columns) {
            MasterDetailQueryInfo query;
            return model.Queries.TryGetValue(queryName, out query) && columns.All(query.Columns.Contains);
        }

        static MasterDetailInfo Copy(MasterDetailInfo relation) {
            return new MasterDetailInfo(relation.Name, relation.MasterQueryName, relation.DetailQueryName, relation.KeyColumns);
        }
    }
}
