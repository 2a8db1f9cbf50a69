/*
 * Deserialized live unit status from the server, plus read-only values derived for display. These
 * are image names chosen by ImageFetchHelper from the raw readings, progress fractions and button
 * opacities.
 */
using Newtonsoft.Json;
using Patriot.Helpers;

namespace Patriot.Models.Unit
{
    public class Status
    {
        [JsonProperty("lat")]
        public double Latitude { get; set; }
        [JsonProperty("lon")]
        public double Longitude { get; set; }
        [JsonProperty("speed")]
        public long Speed { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("update_time")]
        public long UpdateTime { get; set; }
        [JsonProperty("igt")]
        public long Ignition { get; set; }
        [JsonProperty("bat")]
        public double Battery { get; set; }
        [JsonProperty("gsm")]
        public long Gsm { get; set; }
        [JsonProperty("gsmprc")]
        public long GsmPrc { get; set; }
        [JsonProperty("gps")]
        public long Gps { get; set; }
        [JsonProperty("drive_lock")]
        public long DriveLock { get; set; }
        [JsonProperty("int_temp")]
        public long IntTemp { get; set; }
        [JsonProperty("out1")]
        public long Out1 { get; set; }
        [JsonProperty("drive_lock_mode")]
        public long DriveLockMode { get; set; }
        [JsonProperty("out1_icon")]
        public long Out1Icon { get; set; }
        [JsonProperty("time")]
        public long? Time { get; set; }

        /// <summary>
        /// A reading of -200 or lower hides the temperature.
        /// </summary>
        public bool IsTempVisible => IntTemp > -200;
        public string BatteryImage => ImageFetchHelper.GetBatteryImage(Battery);
        public string GsmImage => ImageFetchHelper.GetGsmImage(Gsm);
        public string IgnitionImage => ImageFetchHelper.GetIgnitionImage(Ignition);
        public string DriveLockImage => ImageFetchHelper.GetDriveLockImage(DriveLock);
        public string OutputImage => ImageFetchHelper.GetOutputImage(Out1);
        /// <summary>
        /// Gps is divided by 12 and GsmPrc by 100 without clamping: 6 gives 0.5 and 75 gives 0.75,
        /// but 15 would give 1.25.
        /// </summary>
        public double GpsProgress => Gps / 12.0;
        public double GsmProgress => GsmPrc / 100.0;
        /// <summary>
        /// DriveLock 0 shows the lock button at full opacity and the unlock button at 0.3. Any
        /// other value swaps them, so exactly one of the two buttons is dimmed.
        /// </summary>
        public double DriveLockButtonOpacity
        {
            get
            {
                if (DriveLock == 0)
                {
                    return 1;
                }

                return 0.3;
            }
        }
        public double DriveUnLockButtonOpacity
        {
            get
            {
                if (DriveLock == 0)
                {
                    return 0.3;
                }

                return 1;
            }
        }
        /// <summary>
        /// Speed is clamped to 0..200 before dividing by 200: 50 gives 0.25, 250 gives 1, and -5
        /// gives 0.
        /// </summary>
        public double SpeedProgress
        {
            get
            {
                double result = Speed;
                if (result < 0)
                {
                    result = 0;
                }
                else if (result > 200)
                {
                    result = 200;
                }

                result = result / 200;

                return result;
            }
        }
    }
}
