using System;
using System.Xml.Serialization;

namespace Rennetix.DataBase
{
    /// <summary>
    /// Use for upgrade modifications
    /// </summary>
    [Serializable]
    public class UpgradeDBScript
    {


        #region Properties

        /// <summary>
        /// The root element must hold one UpgradeCmdScript element. Its whole text is sent to the
        /// DB as a single command.
        /// </summary>
        [XmlElement(ElementName = "UpgradeCmdScript")]
        public string UpgradeCmdScript { get; set; }

        #endregion
    }


    /// <summary>
    /// Handle version number.
    /// </summary>
    [Serializable]
    public class VersionNumber
    {

        #region Properties

        /// <summary>
        /// Only major and minor are compared. For example, 1.0 and 1.00 are equal, since both parse
        /// to the integers 1 and 0.
        /// </summary>
        [XmlElement(ElementName = "MajorVersionNumber")]
        public int MajorVersionNumber { get; set; }

        [XmlElement(ElementName = "MinorVersionNumber")]
        public int MinorVersionNumber { get; set; }

        #endregion

    
        #region Methods

        /// <summary>
        /// Initialize version number.
        /// </summary>
        public VersionNumber()
        {
            this.MajorVersionNumber = 0;
            this.MinorVersionNumber = 0;
        }

        /// <summary>
        /// Compare the param vNb with this object.
        /// </summary>
        /// <param name="vNb">The VersionNumber to compare.</param>
        /// <returns>True if versions are equals</returns>
        public bool IsEqual(VersionNumber vNb)
        {
            // Comparing with null always gives false. In the upgrade loop this means a null target
            // is never reached.
            bool isEqual = false;
            if (vNb != null)
            {
                if ((this.MajorVersionNumber == vNb.MajorVersionNumber) &&
                    (this.MinorVersionNumber == vNb.MinorVersionNumber))
                {
                    isEqual = true;
                }
            }
            return isEqual;
        }

        #endregion
    }
}
