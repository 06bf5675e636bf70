/*
 * Models one radio button whose exclusivity rests on OthersRadioButtons: checking it unchecks
 * every button in that collection. Checked reads false while the row is hidden. ChangeStateAction
 * fires only when the stored state actually changes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class RadioButtonItemModel : ListItemModel
	{
		bool _checked;
		public bool Checked
		{
			get
			{
				//set invisible completely.
				return IsVisible && _checked;
			}
			set
			{
				// Compared before storing, because after SetProperty the two values would be
				// equal.
				var changed = !(_checked == value);
				SetProperty(ref _checked, value);
				// Unchecking the others passes false, so their setters do not recurse further.
				if (value)
				{
					//we've been checked - deselect rest.
					foreach (var radio in OthersRadioButtons)
						radio.Checked = false;
				}
				if (changed)
					ChangeStateAction?.Invoke();
			}
		}

        public override bool IsVisible
        {
            get => base.IsVisible;
            set
            {
				base.IsVisible = value;
				// Checked depends on visibility, so it is re-announced here.
				RaisePropertyChanged(() => Checked);
            }
        }

        /// <summary>
        /// The other radio buttons in the group.
        /// </summary>
        public ICollection<RadioButtonItemModel> OthersRadioButtons { get; set; }

		public ICommand CheckedCommand { get; }

		public RadioButtonItemModel()
		{
			OthersRadioButtons = new List<RadioButtonItemModel>();

			// Binding the command to a tap checks this button and, through the setter, unchecks
			// the others.
			CheckedCommand = new MvxCommand(() => Checked = true);
		}
	}
}
