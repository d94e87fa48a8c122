/*
 * Abstract entity base: each subclass supplies a numeric ID, IsActive starts true, and Clone
 * returns null unless overridden.
 */
using System.Runtime.Serialization;

namespace evvoLin.Platform.Entity
{
	[DataContract]
	public abstract class DomainObject
	{
		public abstract long GetID();

		private bool _isActive = true;
		[DataMember]
		public virtual bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public virtual object Clone()
		{
			return null;
		}
	}
}
