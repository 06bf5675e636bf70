/*
 * Lists the errors a command can report, with None meaning no error. The others cover bad or
 * missing parameters, a missing connector, devices or schemas that are missing, already exist or
 * are denied, authentication and authorization failures, a full buffer queue, an invalid phone,
 * message or source name, and a command that was not executed.
 */
namespace Application.Core.Services.OsmCommandClient
{
    public enum OsmCommandError
    {
        None,
        BadParameterValue,
        ParameterMissing,
        ConnectorDoesNotExist,
        DeviceDoesNotExist,
        DeviceAlreadyExist,
        DeviceAccessDenied,
        SchemaDoesNotExist,
        SchemaAlreadyExist,
        SchemaAccessDenied,
        NotAuthenticated,
        BuffQueueFull,
        InvalidPhone,
        InvalidMsg,
        InvalidSrcName,
        NotAuthorized,
        CommandNotExecuted
    }
}
