// Stand-in for MvvmCross: platform-neutral visibility (MvvmCross.UI).
namespace MvvmCross.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed,
        Hidden
    }
}
