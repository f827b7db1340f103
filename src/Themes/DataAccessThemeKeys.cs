/*
 * Declares one theme key and a markup extension for referring to these keys from XAML.
 */
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.DataAccess.Themes {
    public enum DataAccessThemeKeys {
        LegacyMasterDetailEditorDialogServiceTemplate
    }

    public class DataAccessThemeKeyExtension : ThemeKeyExtensionBase<DataAccessThemeKeys> { }
}
