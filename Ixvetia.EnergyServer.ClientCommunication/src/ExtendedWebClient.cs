/*
 * WebClient subclass that keeps the last HttpWebRequest it created so callers can log it after a
 * failure. It stamps its Timeout, its SendChunked flag and unbuffered writes onto every HTTP
 * request.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Net;

    public class ExtendedWebClient : System.Net.WebClient
    {
        private HttpWebRequest _request;

        public ExtendedWebClient()
        {
            // The value is in milliseconds, as HttpWebRequest.Timeout expects; -1 disables the
            // timeout.
            this.Timeout = 100000; // 100 seconds
        }

        public int Timeout { get; set; }
        public bool SendChunked { get; set; }
        public HttpWebRequest Request 
        { 
            get { return this._request; }
            set { this._request = value;}
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            this._request = base.GetWebRequest(address) as HttpWebRequest;
            
            if(this._request != null)
            {                
                this._request.Timeout = this.Timeout;
                this._request.SendChunked = this.SendChunked; 
                this._request.AllowWriteStreamBuffering = false;
            }

            return this._request;
        }
    }
}
