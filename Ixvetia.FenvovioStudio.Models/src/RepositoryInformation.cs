/*
 * Records the metadata of a saved repository: its file name, the time it was last saved, its
 * application context and a current device id. It has no constructor and no deserialization hook,
 * so members missing from the data stay null, DateTime.MinValue, the enum default or 0.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class RepositoryInformation
    {
        string p_FileName;
        DateTime p_LastSave;
        ContextApplication p_Context;
        int p_CurrentIdDevice;

        [DataMember]
        public string FileName
        {
            get { return p_FileName; }
            set { p_FileName = value; }
        }
        [DataMember]
        public DateTime LastSave
        {
            get { return p_LastSave; }
            set { p_LastSave = value; }
        }
        [DataMember]
        public ContextApplication Context
        {
            get { return p_Context; }
            set { p_Context = value; }
        }

        [DataMember]
        public int CurrentIdDevice
        {
            get { return p_CurrentIdDevice; }
            set { p_CurrentIdDevice = value; }
        }
    }
}
