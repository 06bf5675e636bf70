/*
 * Pairs a first-level title with the view model shown as its content.
 */
using Application.Core.MvvmApp.ViewModels;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class Step
    {
        public string FirstLevelTitle { get; set; }

        public BaseViewModel Content { get; set; }
    }
}
