/*
 * Alarm details showing which identifiers are unset: the MAC address, the net id and the slave
 * address, each with its own flag. They also hold the first slave ID to upgrade.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemMACAddressNotSetSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// All four values are stored as given. The flags are independent, so any combination,
        /// including all false, can be stored.
        /// </summary>
        public CSystemMACAddressNotSetSpecificData(
            bool isMACAddressNotSet
            , bool isNetIdNotSet
            , bool isSalveAddressNotSet
            , int firstSlaveIDToUpgrade)
        {
            IsMACAddressNotSet = isMACAddressNotSet;
            IsNetIdNotSet = isNetIdNotSet;
            IsSalveAddressNotSet = isSalveAddressNotSet;
            FirstSlaveIDToUpgrade = firstSlaveIDToUpgrade;
        }
        
        [DataMember]
        public bool IsMACAddressNotSet { get; set; }
        
        [DataMember]
        public bool IsNetIdNotSet { get; set; }
        
        [DataMember]
        public bool IsSalveAddressNotSet { get; set; }
        
        [DataMember]
        public int FirstSlaveIDToUpgrade { get; set; }
    }
}
