// Stand-in for DevExpress.Xpo (DevExpress's ORM), not served by any registry:
// only the members that the DevExpress.Xpf.DataAccess library calls.
namespace DevExpress.Xpo.DB {
    public enum JoinType { Inner, LeftOuter }
}
