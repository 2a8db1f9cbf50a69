// Stand-in for Microsoft App Center's crash reports: each tracked error is written to standard error
// instead of being sent, so a run shows what would be reported.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// Writes one report: the exception type and message, each property as "key: value", then
        /// the text of each attachment.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties, params ErrorAttachmentLog[] attachments)
        {
            var builder = new StringBuilder();
            builder.AppendLine($"appcenter: error {exception.GetType().FullName}: {exception.Message}");

            if (properties != null)
            {
                foreach (var item in properties)
                {
                    builder.AppendLine($"  {item.Key}: {item.Value}");
                }
            }

            if (attachments != null)
            {
                foreach (var attachment in attachments)
                {
                    builder.AppendLine($"  attachment {attachment.FileName}:");
                    builder.AppendLine(attachment.Text.TrimEnd());
                }
            }

            Console.Error.Write(builder.ToString());
        }
    }
}
