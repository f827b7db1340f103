/*
 * Shows a modal dialog for editing the relations of a master-detail model, with the application's
 * active window as owner. Run builds the view model and wires the OK/Cancel commands to Apply. It
 * then hands a callback to DoWithLegacyMasterDetailDialogService, which loads the dialog service
 * from a theme template and attaches it to the owner window only while the callback runs. Run
 * returns true only when the dialog closes with the OK command.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.DataAccess.Themes;
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    public class LegacyMasterDetailRunner: IMasterDetailRunner {
        readonly LegacyEditorSettings settings;
        readonly IMessageBoxAccessor messageBoxAccessor;
        
        public LegacyMasterDetailRunner(LegacyEditorSettings settings, IMessageBoxAccessor messageBoxAccessor) {
            this.settings = settings;
            this.messageBoxAccessor = messageBoxAccessor;
        }

        bool IMasterDetailRunner.Run(MasterDetailModel model, MasterDetailRunnerContext context) {
            IMasterDetailEditorViewModel viewModel = MasterDetailViewModel.Create(messageBoxAccessor, settings);
            // The presenter's third argument throws NotSupportedException if the presenter ever
            // invokes it from this runner.
            viewModel.Initialize(new MasterDetailPresenter(model, context, _ => { throw new NotSupportedException(); }));
            // Both commands pass their arguments to Apply, and Do skips the call when viewModel is
            // null.
            var commands = new OkCancelCommandManager().GenerateCommands(args => viewModel.Do(x => x.Apply(args)), null);
            // Stays false when the template is missing or no active window is found, because the
            // callback then never runs.
            bool result = false;
            // The command the dialog returns is compared with the single OK command, and Single
            // throws unless exactly one generated command has the OK id.
            DoWithLegacyMasterDetailDialogService(dialog => result = dialog.ShowDialog(commands, string.Format(DataAccessUILocalizer.GetString(DataAccessUIStringId.MasterDetailEditorEditQueryRelations), settings.Name), viewModel) ==
                                                                      commands.Single(x=> Equals(x.Id, MessageResult.OK)));
            return result;
        }

        void DoWithLegacyMasterDetailDialogService(Action<IDialogService> action) {
            // A detached element is used only to run the themed resource lookup.
            var fe = new FrameworkElement();
            var dataTemplate = (DataTemplate) fe.TryFindResource(new DataAccessThemeKeyExtension {
                ResourceKey = DataAccessThemeKeys.LegacyMasterDetailEditorDialogServiceTemplate
            });
            if(dataTemplate == null)
                return;
            var legacyMasterDetailEditorDialogService = TemplateHelper.LoadFromTemplate<IDialogService>(dataTemplate);
            // With no owner window, Do skips the block, so the dialog is not shown at all.
            GetOwner().Do(window => {
                var service = legacyMasterDetailEditorDialogService as DevExpress.Mvvm.UI.Interactivity.AttachableObjectBase;
                service.Do(x => x.Attach(window));
                action(legacyMasterDetailEditorDialogService);
                service.Do(x => x.Detach());
            });
        }

        Window GetOwner() {
            // CheckAccess keeps the window lookup on the UI thread. SingleOrDefault gives null
            // when no window is active and throws if more than one is.
            if(Application.Current != null && Application.Current.Dispatcher.CheckAccess())
                return Application.Current.With(app => app.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive));
            return null;
        }
    }
}
