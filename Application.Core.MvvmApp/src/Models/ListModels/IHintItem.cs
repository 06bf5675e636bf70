/*
 * Contract for list items exposing hint text through two string properties.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
    public interface IHintItem
    {
        string HintObservable { get; set; }

        string Hint { get; set; }
    }
}
