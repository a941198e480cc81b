/*
 * Holds a settings view model and an edit view model side by side, and raises change notifications
 * whenever either one is replaced.
 */
namespace hc_browser_Settings2.ViewModel
{
    public class EmbeddedSplitViewM : ViewModelBase
    {
        private EmbeddedSettingViewM _EmbeddedSettingViewM;
        private EmbeddedEditViewM _EmbeddedEditView;

        public EmbeddedSettingViewM EmbeddedSettingViewM { get => _EmbeddedSettingViewM; set => SetProperty(ref _EmbeddedSettingViewM, value); }
        public EmbeddedEditViewM EmbeddedEditView { get => _EmbeddedEditView; set => SetProperty(ref _EmbeddedEditView, value); }
    }
}
