// Stand-in for Microsoft App Center's start-up: there is no service to connect to, so starting does
// nothing.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}
