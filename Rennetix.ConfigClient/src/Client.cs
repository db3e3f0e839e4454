/*
 * Client for the IConfig contract; both constructors only hand an endpoint name string to
 * WcfClientBase.
 */
using Rennetix.ConfigBothSidesItf;
using Rennetix.WCFClient.Base;
using WcfItf = Rennetix.ConfigBothSidesItf.IConfig;

namespace Rennetix.ConfigClient
{
  public class Client : WcfClientBase<WcfItf>
  {
    /// <summary>
    /// Falls back to the fixed name "ConfigClientEndPoint" when the caller supplies none.
    /// </summary>
    public Client()
      : base("ConfigClientEndPoint")
    {
    }

    public Client(string configEndPointName)
      : base(configEndPointName)
    {
    }
  }
}
