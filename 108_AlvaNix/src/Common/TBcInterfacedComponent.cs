using System;

namespace AlvaNix.Common
{
	/// <summary>
	/// A component that is also used through interfaces. As with TInterfacedObject, the
	/// reference-counting members throw if they are called.
	/// </summary>
	public abstract class TBcInterfacedComponent : TComponent, IInterface
	{
		protected TBcInterfacedComponent(TComponent owner)
			: base(owner) { }

		public uint AddRef()
		{
			throw new NotImplementedException();
		}

		public uint Release()
		{
			throw new NotImplementedException();
		}

		public int QueryInterface(Guid riid, out object vObject)
		{
			throw new NotImplementedException();
		}
	}
}
