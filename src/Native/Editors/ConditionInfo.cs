/*
 * Immutable descriptions of a link between a column of a master query and a column of a detail
 * query. Equality and hashing compare the names, so the diagram view can tell which connectors
 * already exist; ConnectorInfo adds the relation name to both.
 */
using System;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class ConditionInfo {
        readonly string masterQuery;
        public string MasterQuery { get { return masterQuery; } }
        readonly string masterColumn;
        public string MasterColumn { get { return masterColumn; } }
        readonly string detailQuery;
        public string DetailQuery { get { return detailQuery; } }
        readonly string detailColumn;
        public string DetailColumn { get { return detailColumn; } }

        public ConditionInfo(string masterQuery, string masterColumn, string detailQuery, string detailColumn) {
            this.masterQuery = masterQuery;
            this.masterColumn = masterColumn;
            this.detailQuery = detailQuery;
            this.detailColumn = detailColumn;
        }

        /// <summary>
        /// Compares all four names with string equality, so two separately built instances naming
        /// the same columns are equal; null or a non-ConditionInfo gives false.
        /// </summary>
        public override bool Equals(object obj) {
            ConditionInfo other = obj as ConditionInfo;
            if(other == null) return false;
            return (MasterQuery == other.MasterQuery && MasterColumn == other.MasterColumn && DetailQuery == other.DetailQuery && DetailColumn == other.DetailColumn);
        }

        /// <summary>
        /// XOR of the four name hashes, so every name must be non-null; swapping the master pair
        /// with the detail pair yields the same hash.
        /// </summary>
        public override int GetHashCode() {
            return MasterQuery.GetHashCode() ^ MasterColumn.GetHashCode()
                ^ DetailQuery.GetHashCode() ^ DetailColumn.GetHashCode();
        }
    }

    public class ConnectorInfo : ConditionInfo 
    {
        readonly string relationName;

        public ConnectorInfo(string relationName, string masterQuery, string masterColumn, string detailQuery, string detailColumn) : base(masterQuery, masterColumn, detailQuery, detailColumn)
        {
            this.relationName = relationName;
        }

        /// <summary>
        /// Concatenates with no separator: query Orders and column Id give OrdersId.
        /// </summary>
        public string MasterName { get { return MasterQuery + MasterColumn; } }
        public string DetailName { get { return DetailQuery + DetailColumn; } }
        public string RelationName { get { return relationName; } }

        public override int GetHashCode() {
            return base.GetHashCode() ^ RelationName.GetHashCode();
        }

        public override bool Equals(object obj) {
            var other = obj as ConnectorInfo;
            if(other == null)
                return false;
            return base.Equals(obj) && RelationName == other.RelationName;
        }
    }
}
