namespace Application.Core.MvvmApp.Models.ListModels
{
    /// <summary>
    /// A checkbox row that also has an icon resource.
    /// </summary>
    public class CheckableWithIconListItemModel : CheckableListItemModel

    {
        public string IconResourceName { get; set; }
        /// <summary>
        ///     If true for IconResourceName path will use to get SVG images
        /// </summary>
        public bool IsSvgImage { get; set; }
    }
}
