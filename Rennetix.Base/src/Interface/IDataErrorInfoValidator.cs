/*
 * Extends IDataErrorInfo with an XML-ignored IsValid flag and declares a dialog-return callback
 * type.
 */
namespace Rennetix.Base.Interface
{
	using System.ComponentModel;
	using System.Xml.Serialization;

	public delegate void BackNavigationEventHandler(bool dialogReturn);

	interface IDataErrorInfoValidator : IDataErrorInfo
	{
		[XmlIgnore]
		bool IsValid
		{
			get;
		}
	}
}
