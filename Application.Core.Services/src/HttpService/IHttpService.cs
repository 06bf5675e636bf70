using System.Collections.Generic;
using RestSharp;

namespace Application.Core.Services.HttpService
{
    /// <summary>
    /// Provides easy way to make http GET and POST requests.
    /// </summary>
    public interface IHttpService
    {
        /// <summary>
        /// Creates HTTP POST.
        /// </summary>
        /// <param name="url">Url of HTTP</param>
        /// <param name="body">Object of the body of request</param>
        /// <param name="headerCollection">The headers of the request.</param>
        /// <returns></returns>
        IRestResponse Post(string url, object body = null, ICollection<HttpHeader> headerCollection = null);

        /// <summary>
        /// Post typed request.
        /// </summary>
        /// <typeparam name="TResult">The result relpy from http method</typeparam>
        /// <param name="url">Url of HTTP</param>
        /// <param name="body">Object of the body of request</param>
        /// <returns></returns>
        TResult Post<TResult>(string url, object body) where TResult : new();

        /// <summary>
        /// Creates HTTP GET
        /// </summary>
        /// <param name="url">Url of HTTP</param>
        /// <param name="headers">Headers of the request</param>
        /// <returns></returns>
        IRestResponse Get(string url, ICollection<HttpHeader> headers = null);

        /// <summary>
        /// Gets typed request.
        /// </summary>
        /// <typeparam name="TResult">The result relpy from http method</typeparam>
        /// <param name="url">Url of HTTP</param>
        /// <param name="headers">Headers of the request</param>
        /// <returns></returns>
        TResult Get<TResult>(string url, ICollection<HttpHeader> headers = null) where TResult : new();
    }
}
