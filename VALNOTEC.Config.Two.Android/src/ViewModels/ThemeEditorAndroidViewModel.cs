/*
 * Dialog view model for the theme editor that only supplies its localised title.
 */
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class ThemeEditorAndroidViewModel : BaseDialogViewModel, IThemeEditorViewModel
    {
        #region Properties

        public override string Title => Resource.ThemeEditor;

        #endregion
    }
}
