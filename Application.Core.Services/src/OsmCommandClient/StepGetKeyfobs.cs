namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Reads the keyfobs (remote controllers) list in the text form
    /// "CPGETKEYFOBS:id:serial,id:serial...", or "CPGETKEYFOBS:EEMPTY".
    /// </summary>
    public class StepGetKeyfobs : OsmCommandClientOperation
    {
        public string Run(OsmCommandClientOperationInterface osmClient)
        {
            var command = osmClient.CommandBuilder.CpGetKeyfobs();

            return RunSingleCommand(osmClient, command, "Get keyfobs");
        }
    }
}
