/*
 * Holds a single filter expression string and has no logic.
 */
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class FiltersView {
        public string Filter { get; set; }
    }
}
