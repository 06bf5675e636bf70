namespace Application.Core.Domain
{
    /// <summary>
    /// Header item of a grouped list: the group it opens and the title shown for it.
    /// </summary>
    public interface IListGroupItem
    {
        long GroupId { get; }

        string GroupTitle { get; }
    }
}
