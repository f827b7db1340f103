/*
 * Serves as the view model of the legacy master-detail relation editor. Initialize supplies the
 * presenter that owns the relations. Apply takes the CancelEventArgs of the OK command: it either
 * saves through the presenter or cancels the close. Validation warnings appear in a message box
 * whose caption is the name from LegacyEditorSettings.
 */
using System.ComponentModel;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public interface IMasterDetailEditorViewModel {
        void Initialize(MasterDetailPresenter presenter);
        void Apply(CancelEventArgs e);
        void ShowWarning(string message);
    }

    [POCOViewModel]
    public class MasterDetailViewModel : IMasterDetailEditorViewModel {
        readonly IMessageBoxAccessor messageBoxAccessor;
        readonly LegacyEditorSettings settings;

        public static MasterDetailViewModel Create(IMessageBoxAccessor messageBoxAccessor, LegacyEditorSettings settings) {
            // Built through ViewModelSource, so the POCO framework can add change notification to
            // the virtual Presenter property.
            return ViewModelSource.Create(() => new MasterDetailViewModel(messageBoxAccessor, settings));
        }
        protected MasterDetailViewModel(IMessageBoxAccessor messageBoxAccessor, LegacyEditorSettings settings) {
            this.messageBoxAccessor = messageBoxAccessor;
            this.settings = settings;
        }

        public virtual MasterDetailPresenter Presenter { get; protected set; }

        public void Initialize(MasterDetailPresenter presenter) {
            Presenter = presenter;
        }

        public void Apply(CancelEventArgs e) {
            // Validate reports each problem through ShowWarning. If it fails, nothing is saved and
            // e.Cancel is set so the close is cancelled.
            if(Presenter.Validate(ShowWarning))
                Presenter.Save();
            else
                e.Cancel = true;
        }

        public void ShowWarning(string message) {
            // The caption is the editor name from the settings. The button the user presses is
            // ignored.
            messageBoxAccessor.DoWithService(x => x.Show(message, settings.Name, MessageButton.OK, MessageIcon.Warning));
        }
    }
}
