/*
 * Base class that holds the PatriotHttpClient shared by the network services derived from it.
 */
using Patriot.ResultHelpers;
using System.Net.Http;

namespace Patriot.Services.Network
{
    public class CommunicationService
    {
        protected PatriotHttpClient _patriotHttpClient { get; set; }

        public CommunicationService(PatriotHttpClient patriotHttpClient )
        {
            _patriotHttpClient = patriotHttpClient;
        }

    }

}
