/*
 * Runs a plain-text query from the request body for an authenticated installation and returns the
 * service's string result. Failures are not surfaced as HTTP errors. They come back as 200 with a
 * marker string, so clients tell outcomes apart by the prefixes defined here.
 */
using Selrifen.DataMover.Api.Authentication;
using Selrifen.DataMover.Api.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.DataMover.Api.Controllers
{

    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [Authorize]
    public class QueryController : ControllerBase
    {

        /// <summary>
        /// Sent in place of a null or empty result.
        /// </summary>
        public const string EmptyQueryResult = "___SQl query result is empty___";
        /// <summary>
        /// Prefixed to the exception message when reading the body or running the query throws.
        /// </summary>
        public const string ErrorQueryResult = "___Error: ";

        private readonly IQueryService _queryService;

        public QueryController(IQueryService queryService)
        {
            _queryService = queryService;
        }

        [HttpPost]
        [Consumes("text/plain")]
        [ProducesResponseType(200, Type = typeof(string))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public async Task<IActionResult> Query()
        {
            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            string queryResult;

            using (StreamReader reader = new StreamReader(Request.Body, System.Text.Encoding.UTF8))
            {
                try
                {
                    // The body read is inside the try, so read failures also turn into an error
                    // string rather than a 500.
                    queryResult = _queryService.RunQuery(await reader.ReadToEndAsync());
                }
                catch (Exception e)
                {
                    queryResult = $"{ErrorQueryResult}{e.Message}";
                }
            }

            // This also runs after the catch, but the error text is never empty, so only a null or
            // empty service result is replaced.
            if (string.IsNullOrEmpty(queryResult))
            {
                queryResult = EmptyQueryResult;
            }

            return Ok(queryResult);
        }
    }
}
