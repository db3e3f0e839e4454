using Ixvetia.Framework.Extension;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Mapping
{
    /// <summary>
    /// Builds the action of a scheduled task: a device service read whose values go to the data
    /// point (the variable reference) they were asked for. A task is removed by the same device,
    /// data point and client, so the identifier payload gives the action that finds it.
    /// </summary>
    internal static class ActionCodeFactory
    {
        internal static ActionDto CreateActionCode(string deviceId, string dataPointId)
        {
            return new ActionServerITDto
            {
                DeviceID = deviceId,
                DeviceServiceName = dataPointId,
            };
        }

        internal static ActionDto CreateActionCode(PayloadScheduleDataPoint payload)
        {
            return new ActionServerITDto
            {
                DeviceID = payload.DeviceId,
                VariableReference = payload.DataPointId,
                DeviceServiceName = payload.DataPointName,
                DeviceServiceIndex = payload.Index ?? 0,
                DeviceServiceUnitMultiplier = payload.Scale != 0 ? payload.Scale : 1,
                LastSampleTimeStamp = payload.LastTimestamp.FromUnixTimestamp(),
                CustomVariable = payload.CustomDataPoint,
            };
        }

        internal static ActionDto CreateActionCode(PayloadScheduleDataPointId payload)
        {
            return new ActionServerITDto
            {
                DeviceID = payload.DeviceId,
                VariableReference = payload.DataPointId,
            };
        }
    }
}
