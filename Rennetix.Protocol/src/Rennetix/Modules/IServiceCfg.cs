/*
 * Exposes the settings of one service: where its class lives, its access mask, frequency, raw XML
 * parameter and sub service lists.
 */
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
        string ServiceName { get; }
        /// <summary>
        /// This is the only member with a setter; all the others are read-only.
        /// </summary>
        string FinalServiceName { get; set; }
        string FrameName { get; }
        string Assembly { get; }
        string Class { get; }
        int Access { get; }
        int Compatibility { get; }
        bool Force { get; }
        XElement Param { get; }
        TimeSpan Frequency { get; }
        List<string> ServiceList { get; }
        List<Type> ServiceTypeList { get; }
        Type FinalServiceType { get; }
    }
}
