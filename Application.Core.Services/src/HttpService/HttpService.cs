/*
 * Wraps a RestSharp client for JSON GET and POST calls against a base address that an environment
 * variable can override. Each public method builds a fresh request, optionally attaches caller
 * headers and runs it synchronously on the one shared client. It then passes the request and
 * response to LogRequest. The typed Get retries when no data comes back; the other methods make a
 * single attempt.
 */
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Net;

namespace Application.Core.Services.HttpService
{
    public class HttpService : IHttpService
    {
        private const string ServerApiUrl = "http://configserver.example/api/";
        /// <summary>
        /// Setting that points the client at another server (e.g. a local stand-in); the code's address stays the default.
        /// </summary>
        public const string ServerApiUrlVariable = "CONFIG_SERVER_API_URL";
        private readonly RestClient _client;
        private readonly Logger _logger;

        public HttpService()
        {
            // The environment value wins whenever the variable is set; only an unset variable
            // falls back to the built-in address. RestSharp reads Timeout in milliseconds, so
            // 50000 is fifty seconds.
            _client = new RestClient(Environment.GetEnvironmentVariable(ServerApiUrlVariable) ?? ServerApiUrl)
            {
                Timeout = 50000
            };
            // SecurityProtocol is process-wide, so constructing this service limits every
            // ServicePointManager connection in the process to TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns the raw response whatever its status. Each header becomes an HttpHeader
        /// parameter, and a non-null body is serialized as the JSON request body.
        /// </summary>
        public IRestResponse Post(string url, object body = null, ICollection<HttpHeader> headers = null)
        {
            var request = new RestRequest(url, Method.POST, DataFormat.Json);

            if (headers != null)
                foreach (var header in headers)
                    request.AddParameter(header.Name, header.Value, ParameterType.HttpHeader);

            if (body != null)
                request.AddBody(body);

            var response = _client.Execute(request);
            LogRequest(request, response);
            return response;
        }

        public TResult Post<TResult>(string url, object body) where TResult : new()
        {
            var request = new RestRequest(url, Method.POST, DataFormat.Json);
            // AddObject adds the body's public properties as request parameters. Only the
            // deserialized Data is returned, with one attempt and no access to the status.
            request.AddObject(body);

            var response = _client.Execute<TResult>(request);
            LogRequest(request, response);
            return response.Data;
        }

        public IRestResponse Get(string url, ICollection<HttpHeader> headers = null)
        {
            var request = new RestRequest(url, Method.GET, DataFormat.Json);

            if (headers != null)
                foreach (var header in headers) request.AddParameter(header.Name, header.Value, ParameterType.HttpHeader);

            var response = _client.Execute(request);
            LogRequest(request, response);
            return response;
        }

        public TResult Get<TResult>(string url, ICollection<HttpHeader> headers = null) where TResult : new()
        {
            var request = new RestRequest(url, Method.GET, DataFormat.Json);

            if (headers != null)
                foreach (var header in headers) request.AddParameter(header.Name, header.Value, ParameterType.HttpHeader);

            IRestResponse<TResult> response = null;

            // Makes up to three attempts, stopping at the first whose Data is non-null. If all
            // three come back empty, the last response's Data is returned and may be null. For a
            // value-type TResult, Data is never null, so only one attempt is made.
            for (int i = 0; i < 3; i++)
            {
                response = _client.Execute<TResult>(request);
                LogRequest(request, response);
                
                if (response.Data != null) break;
            }

            return response.Data;
        }

        private void LogRequest(IRestRequest request, IRestResponse response)
        {
            Func<string> buildLog = () => JsonConvert.SerializeObject(new
            {
                request = new
                {
                    resource = request.Resource,
                    parameters = request.Parameters.Select(parameter => new
                    {
                        name = parameter.Name,
                        value = parameter.Value,
                        type = parameter.Type.ToString()
                    }),
                    method = request.Method.ToString(),
                    uri = _client.BuildUri(request)
                },
                response = new
                {
                    statusCode = response.StatusCode,
                    content = response.Content,
                    headers = response.Headers,
                    responseUri = response.ResponseUri,
                    errorMessage = response.ErrorMessage
                }
            });
        }
    }
}
