/*
 * A single step of a progress display, plus helpers that build and advance a list of steps. Each
 * step keeps done and failed mutually exclusive, exposes IsCurrentAndNotFailed for the view, and
 * can be hidden per device through an optional predicate. ToProgressSteps turns ConnectionSteps
 * into steps, and SetCurrentStep marks earlier steps done and the chosen one current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Utils;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models
{
    public class ProgressStep : MvxNotifyPropertyChanged
    {
        #region Properties
        
        private UniversalValue _type;

        public UniversalValue Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }


        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        private bool _isDone;

        public bool IsDone
        {
            get => _isDone;
            set
            {
                SetProperty(ref _isDone, value);
                // Setting done clears failed, and setting failed below clears done. Setting either
                // one to false leaves the other as it is.
                if (_isDone)
                    IsFailed = false;
            }
        }


        private bool _isFailed;

        public bool IsFailed
        {
            get => _isFailed;
            set
            {
                SetProperty(ref _isFailed, value);
                if (_isFailed)
                    IsDone = false;

                RaisePropertyChanged(() => IsCurrentAndNotFailed);
            }
        }


        private bool _isCurrent;

        public bool IsCurrent
        {
            get => _isCurrent;
            set
            {
                SetProperty(ref _isCurrent, value);
                RaisePropertyChanged(() => IsCurrentAndNotFailed);
            }
        }

        public bool IsCurrentAndNotFailed => IsCurrent && !IsFailed;

        private string _text = string.Empty;

        public string Text
        {
            get
            {
                // A hidden step reads as a single space instead of its text.
                if (!_isVisible)
                    return " ";

                return _text;
            }
            set => SetProperty(ref _text, value);
        }


        private bool _isEnable;

        public bool IsEnable
        {
            get => _isEnable;
            set => SetProperty(ref _isEnable, value);
        }

        public Func<IDevice, bool> IsVisibleForDevice;

        #endregion
        
        public ProgressStep(UniversalValue type, Func<IDevice, bool> visibilityFunc = null)
        {
            // New steps are enabled and visible, and a null visibilityFunc makes the step visible
            // for every device.
            Type = type;
            IsEnable = true;
            IsVisible = true;
            IsVisibleForDevice = visibilityFunc;
        }

        public void SetVisibilityForDevice(IDevice device)
        {
            if (device == null)
            {
                // With no device, only a step without a visibility predicate is visible.
                IsVisible = IsVisibleForDevice != null ? false : true;
            }
            else
            {
                IsVisible = IsVisibleForDevice == null || IsVisibleForDevice(device);
            }
            // Text depends on IsVisible, so its change notice is raised here as well.
            RaisePropertyChanged(() => Text);
        }

        public override string ToString()
        {
            return $"{_isDone}: {Text}";
        }

        public override bool Equals(object obj)
        {
            // Two steps are equal when their Type values match, whatever their text or state.
            return obj is ProgressStep other && other.Type == Type;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class ProgressStepExtensions
    {
        public static IList<ProgressStep> ToProgressSteps(this ConnectionSteps steps)
        {
            return steps.Select(step => new ProgressStep(step.Step)
            {
                Text = step.Step.EnumDescriptionToString(),
                IsVisibleForDevice = step.Visible
            }).ToList();
        }

        public static void SetCurrentStep(this IList<ProgressStep> steps, UniversalValue newStep)
        {
            if (steps == null || steps.Count == 0)
                return;

            // An empty list, or a step type that is not in the list, leaves all steps unchanged.
            // With duplicate types the first match is used.
            if (!steps.Any(s => s.Type == newStep))
                return;

            var step = steps.First(s => s.Type == newStep);
            var newStepIndex = steps.IndexOf(step);

            // Example: with four steps and the third chosen (index 2), indexes 0 and 1 are done,
            // index 2 is current and not done, and index 3 is neither.
            for (var i = 0; i < steps.Count; i++)
            {
                steps[i].IsCurrent = i == newStepIndex;

                steps[i].IsDone = i < newStepIndex;
            }
        }
    }
}
