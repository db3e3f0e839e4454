/*
 * Service configuration tied to a named frame. The constructor stores the XML element's Frame
 * attribute text, or an empty string when the attribute is absent, and Update later attaches the
 * Frame object. Once the frame is attached, the start address, length, occurrence, description and
 * check status are read from it. Values written through the setters stay in the base class and are
 * exposed as RelativeStartAddress and RelativeLength. Reading the frame-backed getters before
 * FrameObject is set throws NullReferenceException.
 */
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class ServiceModBusFrameCfg : ServiceModBusCfg
    {
        public const string XML_ATTR_FRAME = "Frame";
        [DataMember]
        public IDictionary<String, List<ServiceModBusFrameCfg>> DicFrameToServices = null;
        [DataMember]
        public string Frame
        {
            get;set;
        }
        [DataMember]
        public Frame FrameObject
        {
            get; set;
        }
        public ServiceModBusFrameCfg(XElement elt_cfg) : base(elt_cfg)
        {
            XAttribute frame = elt_cfg.Attribute(XML_ATTR_FRAME);
            if (frame != null)
            {
                Frame = frame.Value;
            }
            else
            {
                Frame = "";
            }
        }
        /// <summary>
        /// The getter and setter use different sources: a value written here lands in the base
        /// property and reads back only through RelativeStartAddress, not through this getter.
        /// </summary>
        public override ushort StartAddress
        {
            get
            {
                return FrameObject.StartAddr;
            }
            set
            {
                base.StartAddress = value;
            }
        }
        /// <summary>
        /// Same split as StartAddress: writes go to the base length, while reads come from the
        /// frame.
        /// </summary>
        public override ushort Len
        {
            get
            {
                return FrameObject.Length;
            }
            set
            {
                base.Len = value;
            }
        }
        public ushort RelativeStartAddress
        {
            get
            {
                return base.StartAddress;
            }
            set
            {
                base.StartAddress = value;
            }
        }
        public ushort RelativeLength
        {
            get
            {
                return base.Len;
            }
        }
        public string Description
        {
            get
            {
                return FrameObject.Description;
            }
        }
        public override Occurency Occurency
        {
            get
            {
                return FrameObject.Occurency;
            }
        }
        public CheckStatus CheckStatus
        {
            get
            {
                return FrameObject.CheckStatus;
            }
        }
        /// <summary>
        /// Sets the relative start through the base setter, attaches the frame, and then empties
        /// the inherited StartAddressByOccurency collection, so whatever that collection held
        /// before the frame changed is dropped.
        /// </summary>
        internal void Update(Frame frame, ushort relativeStartAddress)
        {
            RelativeStartAddress = relativeStartAddress;
            FrameObject = frame;
            StartAddressByOccurency.Clear();
        }
    }
}
