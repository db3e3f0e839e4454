/*
 * Keeps a list of Frame entries that XML serialization writes as repeated "Frame" elements.
 * Callers add frames built from a service configuration and remove them again, and each new frame
 * is stored in the list and also returned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.ProtocolModBus
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Frames
    {
        [XmlArrayItem("Frame", IsNullable = false)]
        public List<Frame> ArrayOfFrame { get; set; }

        public Frames()
        {
            ArrayOfFrame = new List<Frame>();
        }

        public Frame CreateNewFrame(ServiceConfiguration service)
        {
            Frame item = null;

            // A null service gives back null and leaves the list unchanged.
            if (service != null)
            {

                item = new Frame();
                item.Name = service.Config.FrameName;
                item.Description = string.Empty;
                // The service name is the frame name with "Frame" appended, so "Temp" becomes
                // "TempFrame".
                item.ServiceName = service.Config.FrameName + "Frame";
                item.StartAddr = 0;
                item.Length = 0;
                item.Occurency = new Occurency();
                item.Occurency.Count = service.Config.Index;
                item.CheckStatus = new CheckStatus();
                // The same instance is stored and returned, so the caller's later edits show up in
                // the list.
                this.ArrayOfFrame.Add(item);
            }
            return item;
        }

        public void RemoveFrame(Frame frame)
        {
            // If the frame is not in the list, this does nothing.
            this.ArrayOfFrame.Remove(frame);
        }
    }
}
