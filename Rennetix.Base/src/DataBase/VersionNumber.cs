/*
 * Serializable two-part version number: the major and minor parts are written as XML elements,
 * both start at zero, and IsEqual compares both parts.
 */
using System;
using System.Xml.Serialization;

namespace Rennetix.Base.DataBase
{
    [Serializable()]
    public class VersionNumber
    {
	    private int _majorVersionNumber;
	    private int _minorVersionNumber;
	    #region Public Property

	    [XmlElement(ElementName = "MajorVersionNumber")]
	    public int MajorVersionNumber
	    {
	        get { return _majorVersionNumber; }
	        set { _majorVersionNumber = value; }
	    }

	    [XmlElement(ElementName = "MinorVersionNumber")]
	    public int MinorVersionNumber
	    {
	        get { return _minorVersionNumber; }
	        set { _minorVersionNumber = value; }
	    }
	    #endregion
	
	
	    #region Constructor
	   
	    /// <summary>
	    /// A freshly built or freshly deserialized-before-reading instance starts as 0.0.
	    /// </summary>
	    public VersionNumber()
	    {
	        this.MajorVersionNumber = 0;
	        this.MinorVersionNumber = 0;
	    }
	
	    #endregion

        #region Public Method

        public bool IsEqual(VersionNumber vNb)
        {
            bool result = false;

            // Null never compares equal; 1.2 against 1.2 gives true, while 1.2 against 1.3 or
            // against null gives false.
            if (vNb != null && MajorVersionNumber == vNb.MajorVersionNumber && MinorVersionNumber == vNb.MinorVersionNumber)
            {
                result = true;
            }
            return result;
        }
        #endregion
    }
}
