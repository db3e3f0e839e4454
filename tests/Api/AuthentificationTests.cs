using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Connecting to and disconnecting from the API, from another process (064's client).</summary>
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
    }
}
