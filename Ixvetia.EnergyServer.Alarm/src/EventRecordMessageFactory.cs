/*
 * Builds EventRecordMessage values for events from devices, variables or remote servers, each with
 * a fresh GUID and Event gravity. Both Create methods first collect a string-to-string detail map
 * about the source, looked up by id in DataLoggerRepository. They then add a Reason entry and, for
 * some remote-server events, a Path. The detail helpers skip null or empty values. Dynamic
 * dispatch picks the protocol and endpoint overloads by the runtime type of the device's objects.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixvetia.EnergyServer.Alarm
{
  internal class EventRecordMessageFactory
  {
    internal const string Name = "Name";
    internal const string Localization = "Localization";
    internal const string DeviceTypeName = "DeviceType";
    internal const string JBUSAddress = "JBUSAddress";
    internal const string Address = "IpAddress";
    internal const string ProtocolType = "ProtocolType";
    internal const string DataType = "DataType";
    internal const string DataUnit = "DataUnit";
    internal const string DataUse = "DataUse";
    internal const string DataFluid = "DataFluid";
    internal const string DataPoolingTime = "DataPoolingTime";
    internal const string Parents = "Parents";
    internal const string UserName = "UserName";
    internal const string ServerType = "ServerType";

    internal const string Port = "Port";
    internal const string Reason = "Reason";
    internal const string Path = "Path";

    internal EventRecordMessage Create(bool isNew, bool inProgress, EnergyData energyData, string idSource, EventSource source, EventReason reason)
    {
      var details = CreateEventSourceDetails(idSource, source);
      var reasonDetail = RetrieveReasonDetail(energyData, reason);
      if (!reasonDetail.IsNullOrEmpty())
      {
        // The source details never contain the Reason key, so Add cannot hit a duplicate key.
        details.Add(Reason, reasonDetail);
      }

      // The event timestamp comes from the energy data, not from the current time.
      return new EventRecordMessage(inProgress, Guid.NewGuid().ToString(), energyData.TimeStamp, idSource, source, reason, EventGravity.Event, isNew, details);
    }

    internal EventRecordMessage Create(bool isNew, RemoteServerEventMessage remoteServerEvent, RemoteServer remoteServer, string idSource, EventSource source, EventReason reason)
    {
      Dictionary<string, string> details = CreateEventSourceDetails(idSource, source);
      if ((remoteServerEvent.ReasonType == EventReason.FileReceivedFromRemote)
        || (remoteServerEvent.ReasonType == EventReason.ViewerFilesListChanged)
        )
      {
        // Only file-received and viewer-file-list events record a file name; no source detail uses
        // the Path key, so Add cannot clash.
        details.Add(Path, remoteServerEvent.Filename);
      }

      if (!remoteServerEvent.Reason.IsNullOrEmpty())
      {
        details.Add(Reason, remoteServerEvent.Reason.TrimStartDigits());
      }

      // InProgress and the timestamp are taken from the remote event.
      return new EventRecordMessage(remoteServerEvent.InProgress, Guid.NewGuid().ToString(), remoteServerEvent.TimeStamp, idSource, source, reason, EventGravity.Event, isNew, details);
    }

    private static Dictionary<string, string> CreateEventSourceDetails(string idSource, EventSource source)
    {
      var details = new Dictionary<string, string>();
      switch (source)
      {
        case EventSource.Device:
          // An unloaded repository collection or an unknown id yields an empty map rather than an
          // error.
          if (DataLoggerRepository.Instance.Devices != null)
          {
            if (DataLoggerRepository.Instance.Devices.TryGetValue(idSource, out var device))
            {
              var protocolModbus = device.Protocol as ProtocolModbus;
              AddDetail(details, Name, device.Name);
              AddDetail(details, DeviceTypeName, device.DeviceType);
              AddDetail(details, Localization, device.Localization);
              AddDetail(details, ProtocolType, device.ProtocolType.ToString());
              // The dynamic casts defer overload choice to run time: a ProtocolModbus adds
              // JBUSAddress and any other Protocol adds nothing; a SerialEndPoint or IPEndPoint
              // adds its port details and other endpoints add nothing.
              AddDetailProtocol(details, (dynamic)device.Protocol);
              AddDetailEndPoint(details, (dynamic)device.EndPoint);
            }
          }
          break;
        case EventSource.Variable:
          if (DataLoggerRepository.Instance.Variables != null)
          {
            if (DataLoggerRepository.Instance.Variables.TryGetValue(idSource, out var variable))
            {
              AddDetail(details, Name, variable.Name);
              AddDetail(details, DataType, variable.Type);
              AddDetail(details, DataUnit, variable.Unit);
              AddDetail(details, DataUse, variable.Use);
              AddDetail(details, DataFluid, variable.Fluid);
              // Resolves to the MeasuringPointRas overload, which records the historical pooling
              // time.
              AddDetail(details, variable.ValueProvider);
              AddDetailsParents(details, variable);
            }
          }
          break;
        case EventSource.RemoteServer:
          if (DataLoggerRepository.Instance.RemoteServers != null)
          {
            // Matches the first server whose Id is a prefix of idSource, so the id may carry text
            // after the server Id.
            var remoteServer = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(srv => idSource.StartsWith(srv.Id));
            if (remoteServer != null)
            {
              AddDetail(details, Name, remoteServer.EndPoint.Address);
              AddDetail(details, Port, remoteServer.EndPoint.Port.ToString());
              AddDetail(details, UserName, (remoteServer.Credentials as NetworkCredential).UserName);
              AddDetail(details, ServerType, remoteServer.ServerType.ToString());
            }
          }
          break;
      }
      return details;
    }

    private static void AddDetail(Dictionary<string, string> details, string key, string value)
    {
      if (!value.IsNullOrEmpty())
      {
        // The indexer overwrites an earlier value under the same key instead of throwing as Add
        // would.
        details[key] = value;
      }
    }

    private static void AddDetailsParents(Dictionary<string, string> details, Variable variable)
    {
      if (DataLoggerRepository.Instance.Devices.TryGetValue(variable.ValueProvider.IdDevice, out var device))
      {
        // Parents grows as a backslash path, e.g. an existing 'Site' and device 'Meter1' give
        // 'Site\Meter1'; here the map is new, so the value is just the device name.
        if (details.ContainsKey(Parents) && !details[Parents].IsNullOrEmpty())
        {
          details[Parents] = string.Format("{0}\\{1}", details[Parents], device.Name);
        }
        else
        {
          details[Parents] = device.Name;
        }
      }
    }

    /// <summary>
    /// Fallback for protocols with no extra details, reached through dynamic dispatch when the
    /// protocol is not a ProtocolModbus.
    /// </summary>
    private static void AddDetailProtocol(Dictionary<string, string> details, Protocol protocol)
    {
    }

    private static void AddDetailProtocol(Dictionary<string, string> details, ProtocolModbus protocol)
    {
      if (protocol != null)
      {
        details[JBUSAddress] = protocol.SlaveAddress.ToString();
      }
    }

    /// <summary>
    /// Fallback for endpoints that are neither serial nor IP, so they add no details.
    /// </summary>
    private static void AddDetailEndPoint(Dictionary<string, string> details, EndPoint endPoint)
    {
    }

    private static void AddDetailEndPoint(Dictionary<string, string> details, SerialEndPoint endPoint)
    {
      if (endPoint != null)
      {
        // For a serial endpoint the Port detail holds the endpoint name rather than a number.
        details[Port] = endPoint.Name;
      }
    }

    private static void AddDetailEndPoint(Dictionary<string, string> details, IPEndPoint endPoint)
    {
      if (endPoint != null)
      {
        details[Address] = endPoint.Address;
        details[Port] = endPoint.Port.ToString();
      }
    }

    private static void AddDetail(Dictionary<string, string> details, MeasuringPointRas measuringPointRas)
    {
      if (measuringPointRas != null)
      {
        details[DataPoolingTime] = measuringPointRas.PoolingHistoricalTime.ToString();
      }
    }

    private static string RetrieveReasonDetail(EnergyData energyData, EventReason eventReason)
    {
      var detail = string.Empty;
      if (!energyData.Reason.IsNullOrEmpty())
      {
        detail = energyData.Reason;
        // Leading digits are removed and the rest trimmed, e.g. '42 Connection lost' matches '42'
        // and gives 'Connection lost'; a reason without leading digits is kept as it is.
        var match = Regex.Match(energyData.Reason, @"^\d+").Value;
        if (!match.IsNullOrEmpty())
        {
          detail = energyData.Reason.Replace(match, "").TrimStart();
        }
      }
      return detail;
    }
  }
}
