/*
 * Builds the form fields for a garage request: access token, unit id and up to seven numbered
 * start/stop time pairs, indexed 0 to 6. Pairs are written only whole, so setting just one side of
 * a pair sends neither of its keys.
 */
using System.Collections.Generic;

namespace Patriot.Models.Requests
{
    public class GarageRequest
    {
        public string AccessToken { get; set; }
        public long UnitId { get; set; }
        public long? TimeStart0 { get; set; }
        public long? TimeStop0 { get; set; }
        public long? TimeStart1 { get; set; }
        public long? TimeStop1 { get; set; }
        public long? TimeStart2 { get; set; }
        public long? TimeStop2 { get; set; }
        public long? TimeStart3 { get; set; }
        public long? TimeStop3 { get; set; }
        public long? TimeStart4 { get; set; }
        public long? TimeStop4 { get; set; }
        public long? TimeStart5 { get; set; }
        public long? TimeStop5 { get; set; }
        public long? TimeStart6 { get; set; }
        public long? TimeStop6 { get; set; }

        /// <summary>
        /// access_token and unit_id are always present; a null AccessToken goes in as a null value,
        /// since Dictionary accepts null values.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            var formContent = new Dictionary<string, string>
            {
                { "access_token", AccessToken },
                { "unit_id", UnitId.ToString() }
            };

            // Example: TimeStart0 = 100 and TimeStop0 = 200 add time_start0 = "100" and time_stop0
            // = "200"; with TimeStop0 null, neither key is added.
            if (TimeStart0 != null && TimeStop0 != null)
            {
                formContent.Add("time_start0", TimeStart0.Value.ToString());
                formContent.Add("time_stop0", TimeStop0.Value.ToString());
            }

            // Each later pair follows the same both-or-nothing rule on its own, so gaps are
            // allowed: pairs 0 and 2 can be sent without pair 1.
            if (TimeStart1 != null && TimeStop1 != null)
            {
                formContent.Add("time_start1", TimeStart1.Value.ToString());
                formContent.Add("time_stop1", TimeStop1.Value.ToString());
            }

            if (TimeStart2 != null && TimeStop2 != null)
            {
                formContent.Add("time_start2", TimeStart2.Value.ToString());
                formContent.Add("time_stop2", TimeStop2.Value.ToString());
            }

            if (TimeStart3 != null && TimeStop3 != null)
            {
                formContent.Add("time_start3", TimeStart3.Value.ToString());
                formContent.Add("time_stop3", TimeStop3.Value.ToString());
            }

            if (TimeStart4 != null && TimeStop4 != null)
            {
                formContent.Add("time_start4", TimeStart4.Value.ToString());
                formContent.Add("time_stop4", TimeStop4.Value.ToString());
            }

            if (TimeStart5 != null && TimeStop5 != null)
            {
                formContent.Add("time_start5", TimeStart5.Value.ToString());
                formContent.Add("time_stop5", TimeStop5.Value.ToString());
            }

            if (TimeStart6 != null && TimeStop6 != null)
            {
                formContent.Add("time_start6", TimeStart6.Value.ToString());
                formContent.Add("time_stop6", TimeStop6.Value.ToString());
            }

            return formContent;
        }
    }
}
