/*
 * Keeps the frames read from a device's XML configuration, keyed by name, and links each
 * frame-based service configuration to its frame. Parse deserializes the Frames node and stores
 * each frame through AddOrUpdateFrame, so a later frame with the same name replaces an earlier
 * one. InitializeServiceFrame looks the frame up by name, so Parse must run first, and it hands
 * every service the same shared frame-to-services map. FindServices reads that map back to list
 * the final service names bound to a frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Rennetix.Device;
using Ixvetia.Framework.Extension;

namespace Rennetix.ProtocolModBus
{
    public class FrameManager : IFrameManager
    {
        private String XML_NODE_FRAMES = "Frames";
        /// <summary>
        /// Keys are frame names; a duplicate name overwrites the stored frame.
        /// </summary>
        private Dictionary<String, Frame> _frames = new Dictionary<String, Frame>();
        private Dictionary<String, List<ServiceModBusFrameCfg>> m_dicFrameToServices = new Dictionary<string, List<ServiceModBusFrameCfg>>();

        public List<Frame> CurrentFrames 
        { 
            get 
            { 
                return _frames.Select( item => item.Value ).ToList(); 
            } 
        }

        public void InitializeServiceFrame( ServiceModBusFrameCfg serviceModbusFrameCfg )
        {
            if( serviceModbusFrameCfg != null )
            {
                if( !string.IsNullOrEmpty( serviceModbusFrameCfg.Frame ) )
                {
                    // Every service gets a reference to this one shared map, so a service
                    // registered later is visible to services registered earlier.
                    serviceModbusFrameCfg.DicFrameToServices = m_dicFrameToServices;
                    // The indexer throws KeyNotFoundException when no frame of that name was
                    // parsed.
                    serviceModbusFrameCfg.FrameObject = _frames[ serviceModbusFrameCfg.Frame ];

                    if( !m_dicFrameToServices.ContainsKey( serviceModbusFrameCfg.Frame ) )
                    {
                        m_dicFrameToServices.Add( serviceModbusFrameCfg.Frame , new List<ServiceModBusFrameCfg>() );
                    }

                    m_dicFrameToServices[ serviceModbusFrameCfg.Frame ].Add( serviceModbusFrameCfg );
                }
            }
        }

        public void Parse(XElement root)
        {
            var xmlRootAttribute = new XmlSerializer( typeof( List<Frame> ) );

            // Only the first child node of Frames is deserialized, as a whole list of Frame; a
            // missing or empty Frames node loads nothing.
            XElement framesElt = root.Element( XML_NODE_FRAMES );
            if( framesElt != null && framesElt.FirstNode != null )
            {
                using( XmlReader reader = framesElt.FirstNode.CreateReader() )
                {
                    List<Frame> frames = (List<Frame>)xmlRootAttribute.Deserialize( reader );

                    foreach ( Frame frame in frames )
                    {
                        AddOrUpdateFrame( frame );
                    }
                }
            }
        }

        public List<String> FindServices( String frameName )
        {
            List<String> result = new List<String>();

            if( m_dicFrameToServices.ContainsKey( frameName ))
            {
                result = m_dicFrameToServices[ frameName ].Select( item => item.FinalServiceName ).ToList();
            }

            return result;
        }

        internal void AddOrUpdateFrame(Frame frame)
        {
            if(frame != null && !frame.Name.IsNullOrEmpty())
            {
                if(!_frames.ContainsKey(frame.Name))
                {
                    _frames.Add(frame.Name, frame);
                }
                else
                {
                    _frames[frame.Name] = frame;
                }
            }
        }
        
        internal void RemoveFrame(String name)
        {
            if(_frames.ContainsKey(name))
            {
                _frames.Remove(name);
            }
        }

        internal String CreateIndexedFrameName(String frameName, int frameIndex)
        {
            // For example, "Main" with index 2 gives "Main_Index2"; a null or empty name gives
            // null.
            return frameName.IsNullOrEmpty() ? null : string.Format("{0}_Index{1}", frameName, frameIndex);
        }
    }
}
