/*
 * Sends GET and POST requests to paths under one base URL and turns every outcome into a Result
 * instead of an exception. Each request method first waits for internet access, then joins base
 * URL, endpoint and an encoded query string, sends the request and maps the outcome to
 * NoConnection, ServerCommunicationIssue for a non-success status, or ServerCommunicationFailure
 * for a thrown exception. The generic variants read the JSON body's "result" property into T,
 * while the others ignore the body on success. Failures are logged with the access token masked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Autofac;
using Newtonsoft.Json.Linq;
using Patriot.ResultHelpers;
using Xamarin.Essentials;

namespace Patriot.Services.Network
{
    public class PatriotHttpClient
    {
        private string _baseUrl { get; set; }
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The 15 s timeout covers every request through this instance; an injected client must not
        /// have sent a request yet, because HttpClient throws when Timeout is changed after its
        /// first request.
        /// </summary>
        public PatriotHttpClient(string baseUrl, HttpClient httpClient = null)
        {
            _baseUrl = baseUrl;
            _httpClient = httpClient ?? new HttpClient();
            _httpClient.Timeout = TimeSpan.FromSeconds(15);
        }

        /// <summary>
        /// Checks the platform network state up to three times: now, after 0.5 s and after a
        /// further 5 s, so a lost connection costs about 5.5 s before the caller sees false.
        /// </summary>
        public async Task<bool> CheckConnectivity()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }

            // Thread.Sleep inside Task.Run blocks a thread-pool thread rather than the caller's
            // thread while waiting.
            await Task.Run(() =>
            {
                Thread.Sleep(500);
            });

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }

            await Task.Run(() =>
            {
                Thread.Sleep(5000);
            });

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used on error paths so that a body that cannot be read still lets the status be logged;
        /// any read failure yields an empty string.
        /// </summary>
        public async Task<string> TryReadContent(HttpResponseMessage response)
        {
            try
            {
                return await response.Content.ReadAsStringAsync();
            }
            catch
            {
                Console.WriteLine("Error reading content.");
                return String.Empty;
            }
        }

        /// <summary>
        /// Builds the query part with its leading '?', e.g. {access_token: "a b", unit_id: "5"}
        /// gives "?access_token=a+b&amp;unit_id=5"; null or empty input gives "", so base URL and
        /// endpoint are used alone. Keys and values are URL-encoded and pair order follows the
        /// dictionary's enumeration.
        /// </summary>
        public string CreateSafeQuery(IDictionary<string, string> parameters)
        {
            if (parameters is null) return "";

            var sb = new StringBuilder();
            var first = true;

            foreach (var kvp in parameters)
            {
                if (first)
                {
                    sb.Append('?');
                    first = false;
                }
                else
                {
                    sb.Append('&');
                }

                sb.Append(HttpUtility.UrlEncode(kvp.Key));
                sb.Append('=');
                sb.Append(HttpUtility.UrlEncode(kvp.Value));
            }

            return sb.ToString();
        }

        /// <summary>
        /// A null dictionary becomes an empty form body, so a POST always carries content.
        /// </summary>
        public FormUrlEncodedContent CreateSafeParams(IDictionary<string, string> parameters)
        {
            if (parameters is null)
            {
                parameters = new Dictionary<string, string>();
            }

            return new FormUrlEncodedContent(parameters);
        }

        /// <summary>
        /// Returns the same instance when there is nothing to mask; otherwise a copy with
        /// access_token set to "***", leaving the caller's dictionary unchanged.
        /// </summary>
        private static IDictionary<string, string> HideSecrets(IDictionary<string, string> values)
        {
            if (values is null || !values.ContainsKey("access_token")) return values;

            var copy = new Dictionary<string, string>(values);
            copy["access_token"] = "***";
            return copy;
        }

        /// <summary>
        /// Success here depends only on the status code; the response body is not read.
        /// </summary>
        public async Task<Result> Get(string endpoint, IDictionary<string, string> query)
        {
            if (!await CheckConnectivity())
            {
                return Result.Fail(ErrorCode.NoConnection, ErrorCode.NoConnection.ToString());
            }

            try
            {
                var url = _baseUrl + endpoint + CreateSafeQuery(query);
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                var response = await _httpClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    return Result.Ok();
                }

                var content = await TryReadContent(response); // for debug purposes

                // The log gets status code, reason phrase and raw body, while the caller gets only
                // the reason phrase as Details.
                App.LogError(response.StatusCode + " " + response.ReasonPhrase + " " + content, endpoint, HideSecrets(query));
                return Result.Fail(ErrorCode.ServerCommunicationIssue, ErrorCode.ServerCommunicationIssue.ToString(), response.ReasonPhrase);
            }
            catch (Exception e)
            {
                // Catches send errors, the 15 s timeout and any other exception in the block;
                // e.Message goes into Details and the exception itself into Error.Exception.
                App.LogCrash(e, endpoint, HideSecrets(query));
                return Result.Fail(ErrorCode.ServerCommunicationFailure, ErrorCode.ServerCommunicationFailure.ToString(), e.Message, e);
            }
        }

        public async Task<Result<T>> Get<T>(string endpoint, IDictionary<string, string> query)
        {
            if (!await CheckConnectivity())
            {
                return Result<bool>.Fail<T>(ErrorCode.NoConnection, ErrorCode.NoConnection.ToString());
            }

            try
            {
                var url = _baseUrl + endpoint + CreateSafeQuery(query);
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                var response = await _httpClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // Expects a JSON object whose "result" property holds the payload, e.g.
                    // {"result": {...}}; a body that is not an object makes JObject.Parse throw,
                    // which the catch below turns into ServerCommunicationFailure.
                    var content = await response.Content.ReadAsStringAsync();
                    var result = JObject.Parse(content)["result"];

                    return Result<T>.Ok(result.ToObject<T>());
                }

                var errorContent = await TryReadContent(response); // for debug purposes
                App.LogError(response.StatusCode + " " + response.ReasonPhrase + " " + errorContent, endpoint, HideSecrets(query));
                return Result<bool>.Fail<T>(ErrorCode.ServerCommunicationIssue, ErrorCode.ServerCommunicationIssue.ToString(), response.ReasonPhrase);
            }
            catch (Exception e)
            {
                App.LogCrash(e, endpoint, HideSecrets(query));
                return Result<bool>.Fail<T>(ErrorCode.ServerCommunicationFailure, ErrorCode.ServerCommunicationFailure.ToString(), e.Message, e);
            }
        }

        /// <summary>
        /// Same flow as Get, but parameters travel as an application/x-www-form-urlencoded body and
        /// any query is still appended to the URL.
        /// </summary>
        public async Task<Result> Post(string endpoint, IDictionary<string, string> query, IDictionary<string, string> parameters)
        {
            if (!await CheckConnectivity())
            {
                return Result.Fail(ErrorCode.NoConnection, ErrorCode.NoConnection.ToString());
            }

            try
            {
                var url = _baseUrl + endpoint + CreateSafeQuery(query);
                var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = CreateSafeParams(parameters)
                };

                var response = await _httpClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    return Result.Ok();
                }

                var content = await TryReadContent(response); // for debug purposes
                // Masks parameters rather than query, since the services send the token in the
                // form body with a null query.
                App.LogError(response.StatusCode + " " + response.ReasonPhrase + " " + content, endpoint, HideSecrets(parameters));
                return Result.Fail(ErrorCode.ServerCommunicationIssue, ErrorCode.ServerCommunicationIssue.ToString(), response.ReasonPhrase);
            }
            catch (Exception e)
            {
                App.LogCrash(e, endpoint, HideSecrets(parameters));
                return Result.Fail(ErrorCode.ServerCommunicationFailure, ErrorCode.ServerCommunicationFailure.ToString(), e.Message, e);
            }
        }

        /// <summary>
        /// Combines Post's form body with Get&lt;T&gt;'s parsing of the "result" property into T.
        /// </summary>
        public async Task<Result<T>> Post<T>(string endpoint, IDictionary<string, string> query, IDictionary<string, string> parameters)
        {
            if (!await CheckConnectivity())
            {
                return Result<bool>.Fail<T>(ErrorCode.NoConnection, ErrorCode.NoConnection.ToString());
            }

            try
            {
                var url = _baseUrl + endpoint + CreateSafeQuery(query);
                var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = CreateSafeParams(parameters)
                };

                var response = await _httpClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var result = JObject.Parse(content)["result"];

                    return Result<T>.Ok(result.ToObject<T>());
                }

                var errorContent = await TryReadContent(response); // for debug purposes
                App.LogError(response.StatusCode + " " + response.ReasonPhrase + " " + errorContent, endpoint, HideSecrets(parameters));
                return Result<bool>.Fail<T>(ErrorCode.ServerCommunicationIssue, ErrorCode.ServerCommunicationIssue.ToString(), response.ReasonPhrase);
            }
            catch (Exception e)
            {
                App.LogCrash(e, endpoint, HideSecrets(parameters));
                return Result<bool>.Fail<T>(ErrorCode.ServerCommunicationFailure, ErrorCode.ServerCommunicationFailure.ToString(), e.Message, e);
            }
        }
    }
}
