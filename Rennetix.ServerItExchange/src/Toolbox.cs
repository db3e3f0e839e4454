/*
 * Shared helpers for the exchange: resolving a service's type by name, and turning a device read
 * result into a quality byte, an error reason and an outgoing data record. BuildGenericDataRecord
 * draws on IsValueOk, GetQuality and BuildDataRecordReason. The reason goes through
 * ConvertToErrorCode, which maps negative device codes to ErrorCode values.
 */
using log4net;
using Rennetix.Services;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Rennetix.ServerItExchange
{
    internal static class Toolbox
    {
        /// <summary>
        /// Every member fits in a byte, which GetQuality relies on when it casts the chosen value.
        /// </summary>
        internal enum OPC_QUALITY
        {
            BadNonSpecific = 0,
            BadConfigurationError = 0x04,
            BadCommunicationFailure = 0x18,
            BadDataInactive = 0x1C,

            Good = 192,

            GoodButNotCompletePeriod = 200,
            GoodButOutOfRange = 201
        }

        private static readonly ILog s_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Loads the services assembly from the running assembly's folder on every call. It then
        /// matches only the last dot-separated segment of serviceName against the last segment of
        /// each type's full name, so A.B.Meters and X.Meters resolve to the same first matching
        /// type. Returns null, with a warning, for a blank name or no match.
        /// </summary>
        public static Type CreateServiceTypeFromServiceName(string serviceName)
        {
            Type serviceType = null;

            if (!string.IsNullOrWhiteSpace(serviceName))
            {
                string currentLocalPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Assembly assembly = Assembly.LoadFile(Path.Combine(currentLocalPath, "Rennetix.services.dll"));

                // get the service name
                string svcName = serviceName.Split('.').LastOrDefault();
                if (!string.IsNullOrWhiteSpace(svcName))
                {
                    serviceType = assembly.GetTypes().FirstOrDefault(type => type.FullName.Split('.').LastOrDefault() == svcName);
                }
            }

            if (serviceType == null)
            {
                s_logger.Warn(string.Format("Unable to find the Type of the service::ServiceName={0}", serviceName));
            }

            return serviceType;
        }

        /// <summary>
        /// Build the reason of the data record
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        internal static string BuildDataRecordReason(ICmdResult result)
        {
            // Null means no reason: a non-null result with ErrorCode 0 gets none, even when it did
            // not succeed.
            string reason = null;

            if (result != null)
            {
                if (result.ErrorCode != 0)
                {
                    // {0:000} pads the code to at least three digits, so an unmapped code 42 gives
                    // 042 followed by the error info.
                    reason = string.Format("{0:000} {1}", ConvertToErrorCode(result.ErrorCode), result.ErrorInfo);
                }
            }
            else
            {
                reason = string.Format("{0:000} {1}", ConvertToErrorCode(-2), "Unable to connect to the Ixvetia Device Communication Service");
            }

            return reason;
        }

        /// <summary>
        /// One record for a generic (user-defined) value: numbers go out as analog values scaled
        /// by the element's multiplier, anything else as text; a failed read keeps only the
        /// quality and reason, stamped now.
        /// </summary>
        internal static Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef BuildGenericDataRecord(ICmdResult result, IServerItConfElt item)
        {
            var record = new Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef();
            // The sample's own timestamp is used only when the read succeeded with a value.
            record.LocalDateTime = IsValueOk(result) ? result.Value.LastUpdateDate : DateTime.Now;
            record.Destination = (byte)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            record.Quality = GetQuality(result);
            record.Reason = BuildDataRecordReason(result);
            if (IsValueOk(result))
            {
                double value;
                // NumberStyles.Float also accepts exponents and surrounding spaces, so 1.5e2 with
                // UnitMultiplier 10 gives AnalogValue 1500. Text that is not a number is sent
                // unscaled as StringValue.
                if (double.TryParse(result.Value.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                    record.AnalogValue = value * item.UnitMultiplier;
                else
                    record.StringValue = result.Value.Value;
            }
            return record;
        }

        /// <summary>
        /// A result is usable only when it exists, carries a value and reports success. A
        /// successful result without a value still goes through the error path of GetQuality.
        /// </summary>
        internal static bool IsValueOk(ICmdResult result)
        {
            return ((result != null) && (result.Value != null) && result.Success);
        }

        internal static byte GetQuality(ICmdResult result)
        {
            Toolbox.OPC_QUALITY quality = OPC_QUALITY.BadNonSpecific;

            if (IsValueOk(result))
            {
                quality = OPC_QUALITY.Good;
            }
            else
            {
                // result?.ErrorCode is null for a null result, which falls to the default case; so
                // does a failed result with ErrorCode 0.
                switch (result?.ErrorCode)
                {
                    case -4:
                        quality = OPC_QUALITY.BadCommunicationFailure;
                        s_logger.Warn(string.Format("Impossbile to read service, communication error::Device={0}::Service={1}", result?.DeviceName, result?.ServiceName));
                        break;
                    case -1:
                        quality = OPC_QUALITY.BadConfigurationError;
                        s_logger.Warn(string.Format("Impossbile to read service, configuration error::Device={0}::Service={1}", result?.DeviceName, result?.ServiceName));
                        break;
                    case -6:
                        quality = OPC_QUALITY.BadDataInactive;
                        s_logger.Warn(string.Format("Impossbile to read service, data inactive error::Device={0}::Service={1}", result?.DeviceName, result?.ServiceName));
                        break;
                    default:
                        quality = OPC_QUALITY.BadNonSpecific;
                        s_logger.Warn(string.Format("Impossbile to read service, unknown error::Device={0}::Service={1}", result?.DeviceName, result?.ServiceName));
                        break;
                }
            }

            return (byte)quality;
        }

        /// <summary>
        /// Maps the negative device codes -1 to -7 to ErrorCode values, with -4 and -5 both mapping
        /// to Communication, and passes any other code through unchanged.
        /// </summary>
        static int ConvertToErrorCode(int errorCode)
        {
            int cmdErrorCode = errorCode;
            if (errorCode == -1)
            {
                cmdErrorCode = ErrorCode.Configuration;
            }
            else if (errorCode == -2)
            {
                cmdErrorCode = ErrorCode.Exception;
            }
            else if (errorCode == -3)
            {
                cmdErrorCode = ErrorCode.Forbidden;
            }
            else if (errorCode == -4)
            {
                cmdErrorCode = ErrorCode.Communication;
            }
            else if (errorCode == -5)
            {
                cmdErrorCode = ErrorCode.Communication;
            }
            else if (errorCode == -6)
            {
                cmdErrorCode = ErrorCode.DataInactive;
            }
            else if (errorCode == -7)
            {
                cmdErrorCode = ErrorCode.Unknown;
            }

            return cmdErrorCode;
        }
    }
}
