/*
 * Represents a named service with a variable type, as a data contract. The copy constructor
 * duplicates both values. The Type property is backed by a field named p_TypeService.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Service
    {
        string p_Name;
        VariableType p_TypeService;

        /// <summary>
        /// Leaves Name null and Type at the enum default.
        /// </summary>
        public Service() 
        {
        }

        public Service(Service model)
        {
            this.Name = model.Name;
            this.Type = model.Type; 
        }

        #region Accessors
        [DataMember]
        public string Name
        {
            get { return p_Name; }
            set { p_Name = value; }
        }

        [DataMember]
        public VariableType Type
        {
            get { return p_TypeService; }
            set { p_TypeService = value; }
        }
        #endregion

    }
}
