/*
 * Serializable base for protocol configurations whose default protocol id is empty.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Protocol
{
	[Serializable]
	[DataContract]
	public abstract class ProtoCfg
	{
		public virtual string GetProtocolId()
		{
			return string.Empty;
		}
	}
}
