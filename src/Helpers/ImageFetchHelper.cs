/*
 * Picks the file names of status icons from raw device values and contact flags. Each method walks
 * its thresholds in order and returns on the first match, so the boundaries below decide which
 * picture a value gets; nothing here loads or checks the files. Ignition and output treat zero or
 * below as off and anything positive as on.
 */
namespace Patriot.Helpers
{
    public static class ImageFetchHelper
    {
        /// <summary>
        /// Bounds are strict upper limits: 10.4 gives p_bat_0, 10.5 gives p_bat_25, 11.5 gives
        /// p_bat_50, and 12.6 or more gives p_bat_100.
        /// </summary>
        public static string GetBatteryImage(double battery)
        {
            if (battery < 10.5)
            {
                return "p_bat_0.png";
            }
            else if (battery < 11.2)
            {
                return "p_bat_25.png";
            }
            else if (battery < 11.9)
            {
                return "p_bat_50.png";
            }
            else if (battery < 12.6)
            {
                return "p_bat_75.png";
            }
            else
            {
                return "p_bat_100.png";
            }
        }

        /// <summary>
        /// Since gsm is a whole number, the chain maps 0 or less to 0, 1 to 25, 2 to 50, 3 to 75
        /// and 4 or more to 100.
        /// </summary>
        public static string GetGsmImage(long gsm)
        {
            if (gsm <= 0)
            {
                return ("p_gsm_0.png");
            }
            else if (gsm <= 1)
            {
                return ("p_gsm_25.png");
            }
            else if (gsm <= 2)
            {
                return ("p_gsm_50.png");
            }
            else if (gsm <= 3)
            {
                return ("p_gsm_75.png");
            }
            else
            {
                return ("p_gsm_100.png");
            }
        }

        public static string GetIgnitionImage(long ignition)
        {
            if (ignition <= 0)
            {
                return ("p_eng_off.png");
            }

            return ("p_eng_on.png");
        }

        /// <summary>
        /// Only exactly 0 shows unlocked; any other value, negative included, shows locked.
        /// </summary>
        public static string GetDriveLockImage(long DriveLock)
        {
            if (DriveLock == 0)
            {
                return ("p_unlocked.png");
            }

            return ("p_locked.png");
        }

        public static string GetOutputImage(long out1)
        {
            if (out1 <= 0)
            {
                return ("p_out_off.png");
            }

            return ("p_out_on.png");
        }

        /// <summary>
        /// Sharing takes precedence over fixed; a contact that is neither gets an empty string.
        /// </summary>
        public static string GetContactImage(bool isShare, bool isFixed)
        {
            if (isShare)
            {
                return ("p_share.png");
            }
            else if (isFixed)
            {
                return ("p_call_emg.png");
            }

            return string.Empty;
        }

        /// <summary>
        /// Any non-blank icon value maps to the same picture; the icon text itself is not otherwise
        /// used.
        /// </summary>
        public static string GetNotificationImage(string icon)
        {
            if (!string.IsNullOrWhiteSpace(icon))
            {
                return ("p_home_sosSML.png");
            }

            return "";
        }
    }
}
