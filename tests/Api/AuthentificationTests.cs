using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Connecting to and disconnecting from the API, from another process (Ixvetia.RemoteReading.Client's client).</summary>
    [Collection("Api")]
    public class AuthentificationTests
    {
        private readonly ApiServices _api;

        public AuthentificationTests(ApiServices api)
        {
            _api = api;
        }

        // A client connects with its identifier, is given a session, and disconnects with it.
        [Fact]
        public void AClientConnectsAndDisconnects()
        {
            _api.Authentification(authentification =>
            {
                var connected = authentification.Connect(new RequestConnect("front-end"));
                Assert.True(connected.Result.Success, connected.ToString());
                Assert.Equal("front-end", connected.Client.Identifier);
                Assert.False(string.IsNullOrEmpty(connected.Client.SessionID));

                var disconnected = authentification.Disconnect(new RequestDisconnect(connected.Client));
                Assert.True(disconnected.Result.Success, disconnected.ToString());
                return disconnected;
            });
        }

        // The session is the server's to give: a client coming with one of its own is refused.
        [Fact]
        public void AConnectionWithASessionIsRefused()
        {
            var request = new RequestConnect("front-end") { Client = new ClientDto("front-end", "my-session") };
            var result = _api.Authentification(authentification => authentification.Connect(request));
            Assert.False(result.Result.Success);
            Assert.Equal(ResultCode.ErrorInvalidArgument, result.Result.Code);
        }

        // A request of each service runs for a live session; with a made-up or an ended session
        // it is refused with the security manager's code.
        [Fact]
        public void RequestsWithAnUnknownOrEndedSessionAreRefused()
        {
            var ended = _api.Connect("gone");
            Assert.True(_api.Authentification(api => api.Disconnect(new RequestDisconnect(ended))).Result.Success);
            Func<ClientDto, ResultDto[]> requests = client => new[]
            {
                _api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(client))).Result,
                _api.DeviceService(api => api.ReadServices(new RequestReadServices { Client = client, DeviceID = "no-such-ups", ServicesName = new List<string> { "IAh" } })).Result,
                _api.Scheduler(api => api.TasksStatistic(new RequestTasksStatistic { Client = client })).Result,
            };

            Assert.All(requests(_api.Client), result => Assert.True(result.Success, result.ToString()));
            Assert.All(requests(new ClientDto("front-end", "no-such-session")).Concat(requests(ended)), result =>
            {
                Assert.False(result.Success);
                Assert.Equal(ResultCode.ErrorBadRight, result.Code);
            });
        }
    }
}
