/*
 * Extends ClientDto with the caller's network address, which ProxyManager.CallMethod forwards in
 * the connect request it sends to a distant RAS.
 */
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using System;

namespace Ixvetia.RemoteReading.Service
{
    public class Client : ClientDto
    {
        #region Constructors

        public Client() : base(String.Empty) { }
        public Client(ClientDto source) : base(source) { }

        #endregion

        #region Properties

        public string ClientAddress { get; set; }

        #endregion
    }
}
