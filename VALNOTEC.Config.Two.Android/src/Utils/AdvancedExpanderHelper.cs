/*
 * Wires up a collapsible "advanced" section inside an inflated view. The helper finds the arrow,
 * the content, the up and down icons and the title, sets the title text and starts the section
 * collapsed. A click on the arrow then switches between expanded and collapsed. SlideDown and
 * SlideUp load the expand enter and exit animations and start them on a view, replacing any
 * animation already running on it.
 */
using Android.Content;
using Android.Views.Animations;
using Android.Widget;
using Android.Views;
using CommonResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public static class AdvancedExpanderHelper
    {
        public static void InitAdvancedExpander(Context context, View view)
        {
            var advancedArrowDrawableImage = view.FindViewById<LinearLayout>(Resource.Id.arrowAdvancedDrawable);
            var advancedContentLayout = view.FindViewById<LinearLayout>(Resource.Id.advanced_content_layout);
            var advancedUpImageView = view.FindViewById<ImageView>(Resource.Id.advanced_up);
            var advancedDownImageView = view.FindViewById<ImageView>(Resource.Id.advanced_down);

            // The section title is the view with the TopToolbarTitle id inside the given view.
            var advancedTextView = view.FindViewById<TextView>(Resource.Id.TopToolbarTitle);

            // If any of the five views is missing, the view is left untouched and no click handler
            // is attached, so layouts without this section are safe to pass.
            if (advancedArrowDrawableImage == null || advancedContentLayout == null || advancedUpImageView == null || advancedDownImageView == null || advancedTextView == null)
            {
                return;
            }

            advancedTextView.Text = CommonResource.Advanced;

            advancedArrowDrawableImage.Click += (sender, e) =>
            {
                // IsShown is false whenever the content or any of its ancestors is hidden, so in
                // that case a click expands the section rather than collapsing it.
                if (advancedContentLayout.IsShown)
                {
                    advancedContentLayout.Visibility = ViewStates.Gone;
                    advancedUpImageView.Visibility = ViewStates.Gone;

                    // The down icon marks the collapsed state and the up icon the expanded one.
                    advancedDownImageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    advancedContentLayout.Visibility = ViewStates.Visible;
                    advancedUpImageView.Visibility = ViewStates.Visible;
                    advancedDownImageView.Visibility = ViewStates.Gone;
                }
            };

            // The section starts collapsed, whatever visibility the layout file gave these views.
            advancedContentLayout.Visibility = ViewStates.Gone;
            advancedUpImageView.Visibility = ViewStates.Gone;
            advancedDownImageView.Visibility = ViewStates.Visible;
        }

        private static void SlideDown(Context context, View view)
        {
            var animation = AnimationUtils.LoadAnimation(context, Resource.Animation.expand_z_enter);

            if (animation != null)
            {
                // Resetting first lets the same animation replay from its start. Clearing the
                // view's animation stops one already running before the new one begins.
                animation.Reset();
                view?.ClearAnimation();
                view?.StartAnimation(animation);
            }
        }

        private static void SlideUp(Context context, View view)
        {
            var animation = AnimationUtils.LoadAnimation(context, Resource.Animation.expand_z_exit);

            if (animation != null)
            {
                animation.Reset();
                view?.ClearAnimation();
                view?.StartAnimation(animation);
            }
        }
    }
}
