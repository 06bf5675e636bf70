namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Client of the OSM relay server for one job: ThreadTask runs the whole exchange on a worker
    /// task, Terminate and ThreadTaskStop end it early.
    /// </summary>
    public interface IOsmCommandClient
    {
        bool AskForOsmData { get; set; }

        void ThreadTask(object state);

        void ThreadTaskStop();

        void Terminate();
    }
}
