/*
 * Converts endpoint DTOs into EndPoint entities, either creating a new entity or filling an
 * existing one. The new-entity path picks an IPEndPoint or SerialEndPoint from the DTO's runtime
 * type. It then reuses the existing-entity path, which copies fields only when the DTO and entity
 * kinds match.
 */
using System;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.Extension;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.MQTT.Message;

using Ixvetia.EnergyServer.Model;

namespace Ixvetia.DataLogger.ServiceMQTT.Controllers.Mapping
{
    class EndPointMapper : IMapToNew<EndPointDto, EndPoint>, IMapToExisting<EndPointDto, EndPoint>
    {
        public EndPoint Map(EndPointDto source)
        {
            // A null source yields a null entity rather than an exception.
            EndPoint target = null;
            if (source != null)
            {
                // The dynamic cast defers overload choice to run time, so an IP DTO gets an
                // IPEndPoint and a serial DTO a SerialEndPoint. A DTO of any other type finds no
                // Create overload and throws.
                target = this.Create((dynamic)source);
                this.Map(source, target);
            }
            return target;
        }

        public void Map(EndPointDto source, EndPoint target)
        {
            // The concrete overload below is chosen from the runtime types; a mismatched pair such
            // as an IP DTO with a serial target throws.
            if (source is EndPointIPDto ipSource && target is IPEndPoint ipTarget)
                this.Map(ipSource, ipTarget);
            else if (source is EndPointSerialDto serialSource && target is SerialEndPoint serialTarget)
                this.Map(serialSource, serialTarget);
            else
                throw new ArgumentException("Endpoint DTO type does not match the endpoint type.", nameof(source));
        }

        private IPEndPoint Create(EndPointIPDto source)
        {
            return new IPEndPoint();
        }

        private SerialEndPoint Create(EndPointSerialDto source)
        {
            return new SerialEndPoint();
        }
        public void Map(EndPointIPDto source, IPEndPoint target)
        {
            target.Address = source.Address;
            target.Port = source.Port;
        }

        public void Map(EndPointSerialDto source, SerialEndPoint target)
        {
            // These explicit enum casts do not check that the number is a defined member of
            // BaudRate or DataBits.
            target.BaudRate = (BaudRate)source.BaudRate;
            target.DataBits = (DataBits)source.DataBits;
            target.Parity = source.Parity;
            // The port is not copied as text: PortName passes through EndDigits and then
            // Convert.ToInt32, and that integer is stored.
            target.Port = Convert.ToInt32(source.PortName.EndDigits());
            target.StopBits = source.StopBits;
        }
    }
}
