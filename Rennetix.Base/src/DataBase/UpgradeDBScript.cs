/*
 * Holds one upgrade command script string, serialized as an UpgradeCmdScript XML element; it stays
 * null until it is set.
 */
using System;
using System.Xml.Serialization;

namespace Rennetix.Base.DataBase
{
    [Serializable]
    public class UpgradeDBScript
    {
        #region 公共属性
        [XmlElement(ElementName = "UpgradeCmdScript")]
        public string UpgradeCmdScript
        {
            get { return _UpgradeCmdScript; }
            set { _UpgradeCmdScript = value; }
        }
        #endregion

        #region 私有成员
        private string _UpgradeCmdScript = null;
        #endregion
    }
}
