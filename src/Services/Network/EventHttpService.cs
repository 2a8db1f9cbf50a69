/*
 * Fetches and submits a unit's events through the shared PatriotHttpClient. Reads are GET requests
 * that carry the access token and unit id as parameters. An action is a POST whose action name
 * comes from the EventActionType value. Results come back as Result values, with the client's
 * error passed through on failure.
 */
using Patriot.Constants;
using Patriot.Enums;
using Patriot.Models.Event;
using Patriot.Models.Unit;
using Patriot.ResultHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Patriot.Services.Network
{
    public class EventHttpService : CommunicationService
    {
        public EventHttpService(PatriotHttpClient patriotHttpClient) : base(patriotHttpClient)
        {
        }

        /// <summary>
        /// limit sets how many events the server is asked for and defaults to 100.
        /// </summary>
        public async Task<Result<List<EventData>>> GetEventList(string token, long unitId, int limit = 100)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() },
                { "limit", limit.ToString() }
            };
            var output = await _patriotHttpClient.Get<List<EventData>>(Endpoints.Events, parameters);
            if (output.Failure)
            {
                return Result<List<EventData>>.Fail(output.Error);
            }
            return Result<List<EventData>>.Ok(output.Data);
        }

        public async Task<Result<EventData>> GetEvent(string token, long unitId, long eventId)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() },
                { "event_id", eventId.ToString() }
            };
            var output = await _patriotHttpClient.Get<EventData>(Endpoints.Event, parameters);
            if (output.Failure)
                return Result<EventData>.Fail(output.Error); 
            // On success the client's result is returned as it is, without being rewrapped.
            return output;
        }
        public async Task<Result<EventData>> SubmitEvent(string token,long unitId, EventActionType type, long time = 0)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token },
                {"unit_id", unitId.ToString() },
                {"action", type.ToString().ToLower() },
            };
            // time is sent only for Time_On and is ignored for every other action.
            if (type == EventActionType.Time_On)
                parameters.Add("time", time.ToString());
            var output = await _patriotHttpClient.Post<EventData>(Endpoints.SubmitEvent, null, parameters);
            if (output.Failure)
            {
                return Result<EventData>.Fail(output.Error); 
            }
            return output;
        }
    }
}
