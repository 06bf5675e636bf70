namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Reads the detectors list in the text form "CPGETDETECTORS:id:serial,id:serial...". The
    /// list ends in ';' when a second part (sirens, CPGETDETECTORS2) follows; IsSecondPart asks
    /// for that part.
    /// </summary>
    public class StepGetDevicesClassic : OsmCommandClientOperation
    {
        public bool IsSecondPart { get; set; }

        public string Run(OsmCommandClientOperationInterface osmClient)
        {
            var itemName = IsSecondPart ? "Get detectors (second part)" : "Get detectors";
            var command = osmClient.CommandBuilder.CpGetDetectors(IsSecondPart);

            return RunSingleCommand(osmClient, command, itemName);
        }
    }
}
