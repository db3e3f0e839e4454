/*
 * Models a profile as a list of counting points, each of which has a name and a list of services.
 * Both classes are data contracts. Their serialization hooks turn a missing list into an empty
 * one, because DataContractSerializer builds objects without running their constructors. The copy
 * constructors make new lists but reuse the element objects.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Ixvetia.FenvovioStudio.Models;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class CountingPoint
    {
        string p_Name;
        List<Service> p_Services;
      


        public CountingPoint()
        {
            Services = new List<Service>();
        }

        /// <summary>
        /// This is a shallow copy: the list is new, but it holds the same Service instances, so
        /// editing a Service through the copy also changes it in the source.
        /// </summary>
        public CountingPoint(CountingPoint model)
        {
            this.Services = new List<Service>(model.Services);
            this.Name = model.Name;
        }


        [DataMember]
        public string Name
        {
            get { return p_Name; }
            set { p_Name = value; }
        }

         [DataMember]
         public List<Service> Services
        {
            get { return p_Services; }
            set { p_Services = value; }
        }

        /// <summary>
        /// After deserialization the constructor has not run, so a payload without Services would
        /// otherwise leave the list null.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Services == null)
            {
                Services = new List<Service>();
            }
        }

        /// <summary>
        /// Runs the same null-to-empty repair after writing, so the instance still holds a list
        /// after it has been serialized.
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            OnDeserialized(context);
        }
    }

    [DataContract]
    public class Profil : BaseModel
    {
        List<CountingPoint> p_CountingPoints;

        public Profil()
            : base()
        {
            CountingPoints = new List<CountingPoint>();
        }

        /// <summary>
        /// Creates a new list of counting points, but it holds the same CountingPoint instances
        /// (and through them the same Services) as the source.
        /// </summary>
        public Profil(Profil model)
            : base(model)
        {
            this.CountingPoints = new List<CountingPoint>(model.CountingPoints);
        }

         [DataMember]
         public List<CountingPoint> CountingPoints
        {
            get { return p_CountingPoints; }
            set { p_CountingPoints = value; }
        }
         
         /// <summary>
         /// Restores an empty CountingPoints list when the payload lacked one, matching what the
         /// constructor would have set.
         /// </summary>
         [OnDeserialized]
         internal void OnDeserialized(StreamingContext context)
         {
             if (CountingPoints == null)
             {
                 CountingPoints = new List<CountingPoint>();
             }
         }

         [OnSerialized]
         internal void OnSerialized(StreamingContext context)
         {
             OnDeserialized(context);
         }

        public override object Copy()
        {
            return new Profil(this);
        }
    }
}
