/*
 * A serializable pair of an integer Id and a Type string.
 */
using System.Runtime.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model.Services
{
    [DataContract]
    public class ServiceDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
