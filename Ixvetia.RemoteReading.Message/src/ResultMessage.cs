using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// This class is the base of all the return message from an RTR.
	///</summary>
	[DataContract]
	public class ResultMessage : Message
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultMessage"/> class.
		///</summary>
		public ResultMessage() :
			base()
		{
			// Every result starts with a non-null ResultDto, so handlers can read Result at once.
			// Deserialization replaces it with the received value, which may be null.
			Result = new ResultDto();
		}

		/// <summary>
		/// Gets or sets the specific result dto of the message.
		/// </summary>
		/// <value>
		/// The result DTO.
		/// </value>
		[DataMember]
		public ResultDto Result { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// A null Result prints as empty brackets, not as an error.
			return string.Format("{0}::Result=[{1}]", base.ToString(), Result);
		}
	}
}
