/*
 * Sends account-level requests to the server: push registration, notification counts and view
 * data, user rights, and reading and setting a Vop flag. Each method builds a string dictionary
 * with the access token and, where needed, the unit id, and hands it to the shared
 * PatriotHttpClient, as a query string for Get and as a form body for Post. On failure the
 * client's Error is passed on unchanged; on success the parsed model is returned whole or reduced
 * to one field, or a bare Result is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Patriot.Constants;
using Patriot.Helpers;
using Patriot.Models.Misc;
using Patriot.Models.Responses;
using Patriot.Models.Unit;
using Patriot.ResultHelpers;
using Xamarin.Essentials;
using ErrorCode = Patriot.ResultHelpers.ErrorCode;
using Result = Patriot.ResultHelpers.Result;

namespace Patriot.Services.Network
{
    public class MiscHttpService : CommunicationService
    {
        public MiscHttpService(PatriotHttpClient patriotHttpClient) : base(patriotHttpClient)
        {
        }

        /// <summary>
        /// The query is null, so all five values, the access token included, travel in the form
        /// body, and the client masks the token when it logs a failed call.
        /// </summary>
        public async Task<Result> PushRegister(string accessToken, string deviceToken)
        {
            // lang is TwoLetterISOLanguageName of the UI culture, e.g. "en" for en-US or "de" for
            // de-AT.
            var parameters = new Dictionary<string, string>
            {
                { "access_token", accessToken },
                { "device_token", deviceToken },
                { "lang", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName },
                { "platform", DeviceHelper.GetDeviceOsString() },
                { "app_id", AppInfo.PackageName }
            };

            var result = await _patriotHttpClient.Post(Endpoints.PushRegister, null, parameters);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }

        /// <summary>
        /// Only the Notifications field of the response is kept; a failure carries the client's
        /// Error with Data left at 0.
        /// </summary>
        public async Task<Result<long>> GetNotificationCount(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<NotificationCountResponse>(Endpoints.NotificationCounter, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<long>(result.Error);
            }

            return Result<bool>.Ok<long>(result.Data.Notifications);
        }

        public async Task<Result<UserRights>> GetUserRights(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<UserRights>(Endpoints.UserRights, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<UserRights>(result.Error);
            }

            return Result<bool>.Ok(result.Data);
        }

        public async Task<Result<NotificationViewData>> GetNotificationViewData(string token, long unitId)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token },
                { "unit_id", unitId.ToString() }
            };

            var result = await _patriotHttpClient.Get<NotificationViewData>(Endpoints.NotificationViewData, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<NotificationViewData>(result.Error);
            }

            // The model is returned whole, as parsed from the response's "result" property.
            return Result<bool>.Ok<NotificationViewData>(result.Data);
        }

        /// <summary>
        /// Data holds VopConfirmed only when the call worked; on failure Data is also false, so
        /// callers must check Success before reading it as an unconfirmed flag.
        /// </summary>
        public async Task<Result<bool>> GetVopStatus(string token)
        {
            var query = new Dictionary<string, string>
            {
                { "access_token", token }
            };

            var result = await _patriotHttpClient.Get<VopStatusResponse>(Endpoints.VopStatus, query);

            if (result.Failure)
            {
                return Result<bool>.Fail<bool>(result.Error);
            }

            return Result<bool>.Ok<bool>(result.Data.VopConfirmed);
        }

        /// <summary>
        /// The token is sent as a form field, because Post's query argument is null.
        /// </summary>
        public async Task<Result> SetVop(string token)
        {
            var parameters = new Dictionary<string, string>
            {
                { "access_token", token }
            };

            var result = await _patriotHttpClient.Post(Endpoints.Vop, null, parameters);

            if (result.Failure)
            {
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }
    }
}
