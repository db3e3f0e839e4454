using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.Modules
{
    /// <summary>
    /// Configuration of one service as read from the device definition.
    /// </summary>
    public interface IServiceCfg
    {
        string ServiceName { get; set; }
        string FinalServiceName { get; set; }
        string FrameName { get; set; }
        string Assembly { get; set; }
        string Class { get; set; }
        int Access { get; set; }
        int Compatibility { get; set; }
        bool Force { get; set; }
        XElement Param { get; }
        TimeSpan Frequency { get; }
        List<string> ServiceList { get; }
        List<Type> ServiceTypeList { get; }
        Type FinalServiceType { get; }
    }
}
