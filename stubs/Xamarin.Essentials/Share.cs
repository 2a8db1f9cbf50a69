// Stand-in for Xamarin.Essentials' share sheet: writes the subject and text that would be shared to
// standard output, on one line.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Subject { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            // Line breaks in the text become " / " so the whole share fits on one line.
            var text = (request.Text ?? string.Empty).Trim().Replace("\r\n", "\n").Replace("\n", " / ");
            Console.WriteLine($"phone: share \"{request.Subject}\" {text}");
            return Task.CompletedTask;
        }
    }
}
