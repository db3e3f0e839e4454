/*
 * Limits GenericViewModel to models derived from ModelBase and passes both constructors straight
 * to the base class, with no added members.
 */
namespace Rennetix.Base.Generic
{
	using System;
	using System.Diagnostics.Contracts;
	using System.Runtime.Serialization;

	using Rennetix.Base.Generic;
	using Rennetix.Base.Model;

	[Serializable]
	[DataContract]
	public abstract class GenericViewModelBase<T> : GenericViewModel<T> where T : ModelBase
	{
		public GenericViewModelBase()
			: base()
		{
		}

		public GenericViewModelBase(T m_Model)
			: base(m_Model)
		{
		}
	}
}
