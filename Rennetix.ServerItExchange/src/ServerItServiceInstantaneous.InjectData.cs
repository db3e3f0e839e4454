/*
 * Reads single-value services from a concentrator and turns each configured element into one
 * ServerIT record. InjectData opens the concentrator interface, calls GetData for each element and
 * sends the whole batch after the interface is released. GetData reads by service name and index,
 * takes the timestamp and value from a successful result, and tries numeric parsing before boolean
 * parsing.
 */
#region Using directives

using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using System;
using System.Globalization;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ServerItExchange;

#endregion Using directives

namespace Rennetix.ServerItExchange
{
    public partial class ServerItServiceInstantaneous : ServerItServiceBase
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceInstantaneous));

        public override void InjectData()
        {
            var config = Config as ActionConfigServiceServerItBase;
            IConcWCFService dcs = null;

            if (config == null)
            {
                return;
            }

            var records = new System.Collections.Generic.List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef>();
            try
            {
                dcs = GetDCSItf(config.DcsIpAddress);
                // Iterating a snapshot keeps the loop valid if the element list is changed
                // elsewhere while reads are in progress.
                foreach (var item in config.ConfEltList.ToList())
                {
                    var reccord = GetData(dcs, Config.DeviceId, item);
                    if (reccord != null)
                        records.Add(reccord);
                }
            }
            finally
            {
                ReleaseDCSItf(dcs);
            }

            SendDataToServerIt(records, config);
        }

        private Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            s_logger.DebugFormat("ReadService::Device={0}::Service={1}", deviceID, item.ServiceType);
            var result = this.ReadService(dcsService, deviceID, item.ServiceTypeName, (int)item.Index);
            // The same check guards the timestamp and the value, so a null result, a null value or
            // an unsuccessful read falls back to the current time and zero values.
            Func<bool> faultTolerance = () => result is not null && result.Value is not null && result.Success;

            var record = new Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef();
            record.LocalDateTime = faultTolerance() ? result.Value.LastUpdateDate : DateTime.Now;
            record.Destination = (byte)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            // The quality comes from Toolbox first and is only ever downgraded below, when the
            // text parses as neither a number nor a boolean.
            record.Quality = Toolbox.GetQuality(result);
            record.Reason = Toolbox.BuildDataRecordReason(result);

            if (faultTolerance())
            {
                double valueParsed;
                // Unlike the array service, exponents are accepted here: "1.2e2" with
                // UnitMultiplier 10 gives 1200.
                if (double.TryParse(result.Value.Value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out valueParsed))
                {
                    record.AnalogValue = valueParsed * item.UnitMultiplier;
                }
                else
                {
                    bool valueParsedBool;
                    // Text such as "True" or "false" fills BoolValue instead, and AnalogValue is
                    // left unset.
                    if (bool.TryParse(result.Value.Value, out valueParsedBool))
                    {
                        record.BoolValue = valueParsedBool;
                    }
                    else
                    {
                        s_logger.ErrorFormat("Unable to parse the value::Variable={0}::Service={1}::Value={2}", item.ServerITReference, item.ServiceTypeName, result.Value.Value);
                        record.Quality = (byte)DataRecordQuality.Bad;
                    }
                }
            }
            else
            {
                record.AnalogValue = 0f;
                record.BoolValue = false;
            }

            return record;
        }
    }
}
