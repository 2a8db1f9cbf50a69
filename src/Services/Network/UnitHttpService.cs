/*
 * Reads and changes units on the server through the shared PatriotHttpClient. Most unit operations
 * share Endpoints.Unit and are told apart by an "action" value: data, reg_status, new, update,
 * register or delete, while speed limit, zone, virtual garage and screen have their own endpoints.
 * Reads send the access token and unit id as a query string through Get or Get<T>; writes send
 * them as a form body through Post with a null query. Each method passes the client's Error on
 * unchanged and on success returns the parsed model, one field of it, or a bare Result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Patriot.Constants;
using Patriot.Enums;
using Patriot.Models.Requests;
using Patriot.Models.Responses;
using Patriot.Models.Unit;
using Patriot.ResultHelpers;
using ErrorCode = Patriot.ResultHelpers.ErrorCode;
using Result = Patriot.ResultHelpers.Result;

namespace Patriot.Services.Network
{
    public class UnitHttpService : CommunicationService
    {
        public UnitHttpService(PatriotHttpClient patriotHttpClient) : base(patriotHttpClient)
        {
        }

        /// <summary>
        /// Returns the response's Units list; on failure Data is null.
        /// </summary>
        public async Task<Result<List<Unit>>> GetUnitList(string token)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token }
            };

            var result = await _patriotHttpClient.Get<UnitsResponse>(Endpoints.Units, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<List<Unit>>(result.Error);
            }

            return Result<bool>.Ok<List<Unit>>(result.Data.Units);
        }

        public async Task<Result<Unit>> GetUnitData(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "action", "data" },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<Unit>(Endpoints.Unit, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<Unit>(result.Error);
            }

            // On success the client's Result<Unit> is passed through as is, so Data is the Unit
            // parsed from the response.
            return result;
        }

        public async Task<Result<RegistrationStatus>> GetUnitRegistrationStatus(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "action", "reg_status" },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<UnitRegistationStatusResponse>(Endpoints.Unit, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<RegistrationStatus>(result.Error);
            }

            return Result<bool>.Ok<RegistrationStatus>(result.Data.RegistrationStatus);
        }

        public async Task<Result<Unit>> CreateUnit(UnitRequest unitRequest)
        {
            // Sets Action on the caller's object, so the UnitRequest still holds "new" after this
            // call; it must be set before ToDictionary, whose output becomes the form body.
            unitRequest.Action = "new";
            var request = unitRequest.ToDictionary();

            // Post<Unit> reads the "result" property as a Unit, so the caller gets the unit as the
            // server returned it.
            var result = await _patriotHttpClient.Post<Unit>(Endpoints.Unit, null, request);

            if (result.Failure)
            {
                return Result<bool>.Fail<Unit>(result.Error);
            }

            return result;
        }

        public async Task<Result> UpdateUnit(UnitRequest unitRequest)
        {
            // Like CreateUnit this overwrites the caller's Action, here with "update"; the
            // non-generic Post means the server's reply body is not read.
            unitRequest.Action = "update";
            var request = unitRequest.ToDictionary();

            var result = await _patriotHttpClient.Post(Endpoints.Unit, null, request);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return result;
        }

        /// <summary>
        /// The action value alone selects the operation on Endpoints.Unit, and the outcome depends
        /// only on the status code.
        /// </summary>
        public async Task<Result> RegistrationRestart(string token, long unitId)
        {
            var request = new Dictionary<string, string>
            {
                { "access_token", token },
                { "action", "register" },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Post(Endpoints.Unit, null, request);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return result;
        }

        public async Task<Result> DeleteUnit(string token, long unitId)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token },
                { "action", "delete" },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Post(Endpoints.Unit, null, parameters);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }

        /// <summary>
        /// The value is not checked here, so range rules are left to callers and the server; e.g.
        /// 90 is sent as speed_limit=90.
        /// </summary>
        public async Task<Result> SetSpeedLimit(string token, long unitId, int speedLimit)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() },
                { "speed_limit", speedLimit.ToString() }
            };

            var result = await _patriotHttpClient.Post(Endpoints.SpeedLimit, null, parameters);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }

        public async Task<Result> SetZone(string token, long unitId, Zone zone)
        {
            // Add throws on an existing key, so zone.ToDictionary() must not already contain
            // access_token or unit_id.
            var parameters = zone.ToDictionary();

            parameters.Add("access_token", token);
            parameters.Add("unit_id", unitId.ToString());

            var result = await _patriotHttpClient.Post(Endpoints.Zone, null, parameters);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }

        /// <summary>
        /// Data is nullable and copied from the response as is, so callers must handle a null limit
        /// even when Success is true.
        /// </summary>
        public async Task<Result<int?>> GetSpeedLimit(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<SpeedLimitResponse>(Endpoints.SpeedLimit, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<int?>(result.Error);
            }

            return Result<bool>.Ok<int?>(result.Data.SpeedLimit);
        }
        
        public async Task<Result<Zone>> GetZone(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<Zone>(Endpoints.Zone, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<Zone>(result.Error);
            }

            return Result<bool>.Ok<Zone>(result.Data);
        }

        public async Task<Result<List<VirtualGarageItem>>> GetVirtualGarage(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            // Both garage methods receive a GarageResponse, and only its VirtualGarage list is
            // returned.
            var result = await _patriotHttpClient.Get<GarageResponse>(Endpoints.GetVirtualGarage, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<List<VirtualGarageItem>>(result.Error);
            }

            return Result<bool>.Ok<List<VirtualGarageItem>>(result.Data.VirtualGarage);
        }

        public async Task<Result<List<VirtualGarageItem>>> SetVirtualGarage(GarageRequest request)
        {
            // No token or unit id is added here, so everything the server needs, the access token
            // included, must come from request.ToDictionary().
            var parameters = request.ToDictionary();

            var result = await _patriotHttpClient.Post<GarageResponse>(Endpoints.SetVirtualGarage, null, parameters);

            if (result.Failure)
            {
                return Result<bool>.Fail<List<VirtualGarageItem>>(result.Error);
            }

            // Returns the list from the server's reply rather than the one that was sent.
            return Result<bool>.Ok<List<VirtualGarageItem>>(result.Data.VirtualGarage);
        }

        /// <summary>
        /// The non-generic Get never reads a successful response body, so only success or failure
        /// reaches the caller and no screen data is returned.
        /// </summary>
        public async Task<Result> GetScreenInfo(string token, long unitId, long screenId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() },
                { "screen_id", screenId.ToString() }
            };

            var result = await _patriotHttpClient.Get(Endpoints.Screen, query);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }
    }
}
