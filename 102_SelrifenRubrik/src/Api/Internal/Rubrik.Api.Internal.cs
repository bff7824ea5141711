
/*
 * Wraps the Managed Volume endpoints of a REST API: exporting a snapshot, reading, updating and
 * deleting a volume, beginning and ending a snapshot, and searching snapshots by path. Each async
 * method builds a URL from BaseUrl, an escaped id and an optional query, creates its own
 * HttpClient and request, and calls PrepareRequest twice: once with the URL builder and once with
 * the final string. After the response headers arrive it calls ProcessResponse, then maps the
 * status code to a deserialized result, a default value, or a RubrikException that carries the
 * status, body and headers. Each synchronous method runs its async counterpart on the thread pool
 * and blocks until it finishes. The only shared state is BaseUrl and the JSON settings in
 * _settings, which these methods read but never write.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    #region Clients

    public partial class RubrikInternalApiClient : IRubrikInternalApiClient
    {
        /// <summary>Exports Managed Volume snapshot to the specified host.</summary>
        /// <param name="params">Configurations to export Managed Volume Snapshot.</param>
        /// <returns>Status of the export task.</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<AsyncRequestStatus> ManagedVolumeSnapshotExportByIdPostAsync(string id, ManagedVolumeExportConfig @params, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // A null id is rejected before any URL or client is built, so nothing is sent; id is
            // the only argument checked here.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // TrimEnd('/') strips every trailing slash from BaseUrl so the fixed path, which
            // starts with '/', doesn't produce a double slash; a base of "x/api//" becomes
            // "x/api". A null BaseUrl leaves only the path.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/snapshot/{id}/export");
            // The id is converted with the invariant culture and escaped with Uri.EscapeDataString
            // before it replaces the placeholder. Characters such as '/', '?' or '#' in an id
            // therefore stay inside one path segment and can't change the route; an id "a/b"
            // becomes "a%2Fb".
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            // Each call builds its own HttpClient and disposes it at the end, so no connection or
            // header state carries from one call to the next. Per-client setup can only come from
            // PrepareRequest, which receives this instance.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                // The using block disposes the request after the response's finally has run and
                // before the client is disposed in the outer finally.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The export configuration is serialized with the shared _settings, the same
                    // settings used below to read the reply, so both directions use one JSON
                    // configuration.
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(@params, _settings.Value));
                    // The content type is set to plain "application/json", replacing the
                    // text/plain type that StringContent sets by default.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    // Accept announces that a JSON body is expected back, which matches the
                    // deserialization in the 202 branch.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // The first hook call gets the StringBuilder before it becomes a string, so
                    // any change PrepareRequest makes to the builder ends up in the URL actually
                    // sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets this succeed even when BaseUrl was null and the URL
                    // is only the path.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // The second hook call gets the finished URL string, after RequestUri has been
                    // assigned.
                    PrepareRequest(client_, request_, url_);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers are in and
                    // leaves the body unread; the body is fetched later, only in the branches that
                    // use it. The token cancels the send, and a failure here skips the status
                    // handling but still passes through the outer finally blocks.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // Response headers and content headers are merged into one dictionary that
                        // is only used in exceptions. Content headers are copied second, so when
                        // both sets have the same key the content value wins.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs after the headers are collected but before the
                        // status is checked, so it sees every response, including those that end
                        // in an exception.
                        ProcessResponse(client_, response_);

                        // The status is cast to int so the switch can match the plain codes 202,
                        // 200 and 204.
                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // For the export, 202 is the only status whose body is parsed, into
                            // the returned task status.
                            case 202:
                                {
                                    // The body is read only at this point; if the response has no
                                    // content object the text is null.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    try
                                    {
                                        // Deserialization uses the same _settings as the request
                                        // body.
                                        return Newtonsoft.Json.JsonConvert.DeserializeObject<AsyncRequestStatus>(responseText_, _settings.Value);
                                    }
                                    catch (System.Exception exception)
                                    {
                                        // Any exception thrown by deserialization is wrapped with
                                        // the status code, the raw text and the merged headers,
                                        // and the original is kept as the inner exception. Callers
                                        // therefore see only RubrikException for bad bodies.
                                        throw new RubrikException("Could not deserialize the response body.", (int)response_.StatusCode, responseText_, headers_, exception);
                                    }
                                }
                            // Both 200 and 204 return default(AsyncRequestStatus) without reading
                            // the body, so a 200 that does carry content still yields no status
                            // object here.
                            case 200:
                            case 204:
                                {
                                    return default(AsyncRequestStatus);
                                }
                            // Every other status, such as 400 or 500, is treated as an error.
                            default:
                                {
                                    // The body is read only to attach it to the exception. A 404,
                                    // for example, produces the message "The HTTP status code of
                                    // the response was not expected (404)." with StatusCode 404.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed on every path out of the try, including the
                        // returns and the throws inside the switch.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed last and also when SendAsync or URL building has thrown,
                // because this finally wraps the whole request.
                client_?.Dispose();
            }
        }

        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public ManagedVolumeSummary ManagedVolumeByIdGet(string id)
        {
            // Task.Run moves the async call onto a thread-pool thread, and
            // GetAwaiter().GetResult() blocks the caller until it ends, rethrowing the first
            // exception directly rather than inside an AggregateException. The cast to
            // Func<Task<ManagedVolumeSummary>> selects the Task.Run overload that unwraps the
            // inner task's result. The token is fixed to None, so this form can't be cancelled.
            return System.Threading.Tasks.Task.Run((System.Func<System.Threading.Tasks.Task<ManagedVolumeSummary>>)(async () => await ManagedVolumeByIdGetAsync(id, global::System.Threading.CancellationToken.None))).GetAwaiter().GetResult();
        }

        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<ManagedVolumeSummary> ManagedVolumeByIdGetAsync(string id, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // The id fills the only placeholder in the path, so it is required; null throws before
            // anything is built.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // This path is the same one the PATCH uses; only the HTTP verb and the body tell the
            // two apart.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}");
            // The id is escaped the same way as in the export method, so a reserved character in
            // it can't split or extend the path.
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            // A fresh client is created for this single read and disposed in the outer finally.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The GET carries no content; the Accept header on the next line is its only
                    // request header set here.
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // PrepareRequest still receives the builder first, so it can change the URL
                    // before it is fixed into RequestUri.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // Only the headers are awaited here; the body stays unread until a branch
                    // below needs it.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The merged header map is built on every response, even successful ones,
                        // because the deserialization-failure path needs it as well.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse sees the response before any status decision, whatever
                        // the status turns out to be.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // A 200 is parsed into a ManagedVolumeSummary using the shared
                            // _settings.
                            case 200:
                                {
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    try
                                    {
                                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSummary>(responseText_, _settings.Value);
                                    }
                                    catch (System.Exception exception)
                                    {
                                        // A body that fails to parse becomes a RubrikException
                                        // with the 200 status, the raw text and the headers
                                        // attached.
                                        throw new RubrikException("Could not deserialize the response body.", (int)response_.StatusCode, responseText_, headers_, exception);
                                    }
                                }
                            // A 204 returns default(ManagedVolumeSummary) without touching the
                            // body, so callers must handle a missing summary.
                            case 204:
                                {
                                    return default(ManagedVolumeSummary);
                                }
                            default:
                                {
                                    // Any other status reads the body for the exception message
                                    // data and throws.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed whether the branch returned or threw.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The per-call client is disposed here in every case.
                client_?.Dispose();
            }
        }

        /// <summary>This change will create a new Managed Volume or update an existing one:</summary>
        /// <param name="update">The configuration settings for a Managed Volume</param>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>The configuration for a newly created or updated Managed Volume.</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public ManagedVolumeSummary ManagedVolumeByIdPatch(string id, ManagedVolumeUpdate update)
        {
            // The synchronous PATCH blocks on the async version run on the thread pool, with no
            // cancellation, and exceptions arrive unwrapped.
            return System.Threading.Tasks.Task.Run((System.Func<System.Threading.Tasks.Task<ManagedVolumeSummary>>)(async () => await ManagedVolumeByIdPatchAsync(id, update, global::System.Threading.CancellationToken.None))).GetAwaiter().GetResult();
        }

        /// <summary>This change will create a new Managed Volume or update an existing one:</summary>
        /// <param name="update">The configuration settings for a Managed Volume</param>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>The configuration for a newly created or updated Managed Volume.</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<ManagedVolumeSummary> ManagedVolumeByIdPatchAsync(string id, ManagedVolumeUpdate update, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // Only the id is checked; a null update is not rejected and goes to the serializer as
            // is.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // Same URL as the GET above; the difference lies in the verb and the JSON body.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}");
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The update is serialized with the shared _settings and becomes the request
                    // body.
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(update, _settings.Value));
                    // The content type is replaced with plain "application/json" in place of
                    // StringContent's text default.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // PATCH is built from its name, as the export method does for POST.
                    request_.Method = new global::System.Net.Http.HttpMethod("PATCH");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // The builder goes to PrepareRequest before ToString, so changes made there
                    // reach the URL sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // SendAsync returns after the headers; cancellation through the token ends the
                    // call here with an exception.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The header dictionary is only used if a RubrikException is thrown below.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs on every response before the status switch.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // A 200 returns the created or updated summary parsed from the body.
                            case 200:
                                {
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    try
                                    {
                                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSummary>(responseText_, _settings.Value);
                                    }
                                    catch (System.Exception exception)
                                    {
                                        // A parse failure keeps the original exception as the
                                        // inner one and adds the status, body and headers.
                                        throw new RubrikException("Could not deserialize the response body.", (int)response_.StatusCode, responseText_, headers_, exception);
                                    }
                                }
                            // A 204 gives default(ManagedVolumeSummary) and leaves the body
                            // unread.
                            case 204:
                                {
                                    return default(ManagedVolumeSummary);
                                }
                            default:
                                {
                                    // Any other status reads the body and throws with the numeric
                                    // code in the message.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed on every exit from the try.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed after the request's using block has closed.
                client_?.Dispose();
            }
        }

        /// <summary>This change will delete an existing Managed Volume.</summary>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>No content</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public void ManagedVolumeByIdDelete(string id, bool? preserve_snapshots = default)
        {
            // The lambda returns a Task, so Task.Run resolves to its Func<Task> overload and
            // GetResult waits for the delete itself to finish, not only for it to start.
            // preserve_snapshots passes through unchanged.
            System.Threading.Tasks.Task.Run(async () => await ManagedVolumeByIdDeleteAsync(id, preserve_snapshots, global::System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>This change will delete an existing Managed Volume.</summary>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>No content</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task ManagedVolumeByIdDeleteAsync(string id, bool? preserve_snapshots = default, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // The id check comes before the query is built, so a null id never reaches the URL.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // The '?' is appended up front so each optional parameter can add "name=value&"; the
            // character after the last parameter is cut off below.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}?");
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));
            // preserve_snapshots enters the query only when it has a value; null leaves it out
            // entirely.
            if (preserve_snapshots != null)
            {
                // The bool is turned to text with the invariant culture through ConvertToString
                // and then escaped.
                urlBuilder_.Append("preserve_snapshots=").Append(global::System.Uri.EscapeDataString(ConvertToString(preserve_snapshots, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }

            // Removing the last character drops either the trailing '&' or, when no parameter was
            // added, the '?' itself. With preserve_snapshots null the URL ends in
            // "/managed_volume/<escaped id>"; with a value it ends in
            // "?preserve_snapshots=<value>".
            urlBuilder_.Length--;

            // A dedicated client is used for the delete and disposed in the outer finally.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // DELETE sends no body and no Accept header, since no response body is read
                    // when the call succeeds.
                    request_.Method = new global::System.Net.Http.HttpMethod("DELETE");

                    // PrepareRequest gets the builder after the query has been trimmed, so it sees
                    // the final query text.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // The send waits only for the headers; cancellation stops it here.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The headers are gathered for a possible exception, because the success
                        // cases below discard the response.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs before the status is inspected, for successful and
                        // failed deletes alike.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // Both 204 and 200 count as success and return without reading any
                            // content.
                            case 204:
                                return;
                            case 200:
                                return;
                            default:
                                {
                                    // Any other status reads the body so the exception can carry
                                    // the server's reply text.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed, including after the early returns for 200 and
                        // 204.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed after every delete, whatever the outcome.
                client_?.Dispose();
            }
        }

        /// <summary>Begins snapshot on the Managed Volume</summary>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>No content</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public void ManagedVolumeBeginSnapshotByIdPost(string id)
        {
            // Blocks on the async begin-snapshot call run on the thread pool; the token is None
            // and errors surface unwrapped.
            System.Threading.Tasks.Task.Run(async () => await ManagedVolumeBeginSnapshotByIdPostAsync(id, global::System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>Begins snapshot on the Managed Volume</summary>
        /// <param name="id">Rubrik ID of the Managed Volume</param>
        /// <returns>No content</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task ManagedVolumeBeginSnapshotByIdPostAsync(string id, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // A null id throws before anything is built; there are no other arguments.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // The begin_snapshot sub-path is appended before the placeholder is replaced, so
            // Replace substitutes the escaped id into the full string.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}/begin_snapshot");
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            // Each begin-snapshot call has its own client, disposed in the outer finally.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The POST carries an empty UTF-8 body rather than no content, so a
                    // Content-Type of application/json is still sent. It is the only request here
                    // that gets its type from the StringContent constructor and that has no Accept
                    // header.
                    request_.Content = new global::System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json"); ;
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");

                    // PrepareRequest is called with the builder while the URL can still be
                    // changed.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // Headers-only completion is used even though no success body is read.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The merged headers matter only if the status below is unexpected.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse sees the response before the success check.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        // The success set matches the delete's: 200 or 204 return, and any other
                        // code throws.
                        switch (status_)
                        {
                            case 204:
                                return;
                            case 200:
                                return;
                            default:
                                {
                                    // The body is read only for the error report.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed on both the return and the throw paths.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed after the request's using block, in every case.
                client_?.Dispose();
            }
        }

        /// <summary>Creates the Managed Volume Snapshot</summary>
        /// <param name="params">Configurations to create Managed Volume Snapshot.</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public ManagedVolumeSnapshotSummary ManagedVolumeEndSnapshotByIdPost(string id, ManagedVolumeSnapshotConfig @params = default)
        {
            // The params argument is optional and is forwarded as given; the call blocks on the
            // thread-pool task and can't be cancelled.
            return System.Threading.Tasks.Task.Run((System.Func<System.Threading.Tasks.Task<ManagedVolumeSnapshotSummary>>)(async () => await ManagedVolumeEndSnapshotByIdPostAsync(id, @params, global::System.Threading.CancellationToken.None))).GetAwaiter().GetResult();
        }

        /// <summary>Creates the Managed Volume Snapshot</summary>
        /// <param name="params">Configurations to create Managed Volume Snapshot.</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<ManagedVolumeSnapshotSummary> ManagedVolumeEndSnapshotByIdPostAsync(string id, ManagedVolumeSnapshotConfig @params = default, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // Only the id is required; a null @params is allowed.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            var urlBuilder_ = new System.Text.StringBuilder();
            // end_snapshot shares the "/managed_volume/{id}" prefix with begin_snapshot; the id is
            // escaped the same way.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}/end_snapshot");
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));

            // The client is created per call and disposed in the outer finally.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The config is serialized with _settings; with @params left at its null
                    // default, the body is the JSON text "null".
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(@params, _settings.Value));
                    // The content type is set to plain "application/json", overriding
                    // StringContent's default.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // PrepareRequest gets the builder before the URL is fixed.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // Only the headers are awaited; the snapshot body is read in the 200 branch.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The merged headers go only into exceptions thrown below.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse runs before the status decides between a result and an
                        // exception.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // A 200 body is parsed into the snapshot summary.
                            case 200:
                                {
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    try
                                    {
                                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSnapshotSummary>(responseText_, _settings.Value);
                                    }
                                    catch (System.Exception exception)
                                    {
                                        // A deserialization failure is rethrown as RubrikException
                                        // with status, text, headers and the original as inner
                                        // exception.
                                        throw new RubrikException("Could not deserialize the response body.", (int)response_.StatusCode, responseText_, headers_, exception);
                                    }
                                }
                            // A 204 returns default(ManagedVolumeSnapshotSummary) without reading
                            // content.
                            case 204:
                                {
                                    return default(ManagedVolumeSnapshotSummary);
                                }
                            default:
                                {
                                    // Unexpected statuses read the body and throw, with the code
                                    // in the message.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed on every path out of the switch.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed last, also when an earlier step threw.
                client_?.Dispose();
            }
        }

        /// <summary>Searches the snapshots of managed volume corresponding to given absolute path with a specified timeout and returns the path id, start and end snapshot details.</summary>
        /// <param name="path">Local Path to file or folder for search</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public SearchResponseListResponse ManagedVolumeSearchByIdGet(string id, string path)
        {
            // The search blocks on its async form, run on the thread pool with no cancellation
            // token.
            return System.Threading.Tasks.Task.Run((System.Func<System.Threading.Tasks.Task<SearchResponseListResponse>>)(async () => await ManagedVolumeSearchByIdGetAsync(id, path, global::System.Threading.CancellationToken.None))).GetAwaiter().GetResult();
        }

        /// <summary>Searches the snapshots of managed volume corresponding to given absolute path with a specified timeout and returns the path id, start and end snapshot details.</summary>
        /// <param name="path">Local Path to file or folder for search</param>
        /// <returns>A representation of the requested object</returns>
        /// <exception cref="Selrifen.Rubrik.Api.Internal.RubrikException">A server side error occurred.</exception>
        public async global::System.Threading.Tasks.Task<SearchResponseListResponse> ManagedVolumeSearchByIdGetAsync(string id, string path, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // id and path are both required, unlike the optional query flag on the delete, so each
            // null is rejected with its own parameter name.
            if (id == null)
                throw new global::System.ArgumentNullException("id");

            if (path == null)
                throw new global::System.ArgumentNullException("path");

            var urlBuilder_ = new System.Text.StringBuilder();
            // As with the delete, '?' is appended first so the path parameter can follow with a
            // trailing '&'.
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append("/managed_volume/{id}/search?");
            urlBuilder_.Replace("{id}", global::System.Uri.EscapeDataString(ConvertToString(id, global::System.Globalization.CultureInfo.InvariantCulture)));
            // EscapeDataString percent-encodes characters such as '/', ' ' and '&' in the
            // converted path. A path containing '&' therefore stays one query value and can't
            // split into a second parameter.
            urlBuilder_.Append("path=").Append(global::System.Uri.EscapeDataString(ConvertToString(path, global::System.Globalization.CultureInfo.InvariantCulture))).Append("&");

            // Because path is always present, this removes only the trailing '&', so the URL ends
            // in "/search?path=<escaped path>".
            urlBuilder_.Length--;

            // A new client is built for this search and disposed in the outer finally.
            var client_ = new global::System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The GET carries no body and asks for JSON.
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // PrepareRequest gets the builder after the query is complete.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

                    // SendAsync returns after the headers; the list is read only on 200.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        // The header map is built for a possible RubrikException.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // ProcessResponse sees each search response before the status check.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        switch (status_)
                        {
                            // A 200 is parsed into the list response with the shared _settings.
                            case 200:
                                {
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    try
                                    {
                                        return Newtonsoft.Json.JsonConvert.DeserializeObject<SearchResponseListResponse>(responseText_, _settings.Value);
                                    }
                                    catch (System.Exception exception)
                                    {
                                        // If parsing fails, the raw text, status and headers
                                        // travel in the thrown RubrikException.
                                        throw new RubrikException("Could not deserialize the response body.", (int)response_.StatusCode, responseText_, headers_, exception);
                                    }
                                }
                            // A 204 returns default(SearchResponseListResponse), so callers must
                            // handle having no list.
                            case 204:
                                {
                                    return default(SearchResponseListResponse);
                                }
                            default:
                                {
                                    // Any other status reads the body and throws with that status
                                    // code.
                                    var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null);
                                }
                        }
                    }
                    finally
                    {
                        // The response is disposed on every exit.
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                // The client is disposed after each search, successful or not.
                client_?.Dispose();
            }
        }
    }

    #endregion
}
