/*
 * Minimal types: TObject is an empty root class, and THandle adds nothing to it. TForm is an
 * abstract TComponent created with a null owner. TGifImage's Dispose does nothing, so the type can
 * be used in a using block without effect.
 */
using System;

namespace AlvaNix.Common
{
    public class THandle : TObject { }

    public class TInterfacedObject : TObject, IInterface
    {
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

    public class TGifImage : TObject, IDisposable
    {
        public void Dispose() {}
    }

    public abstract class TForm : TComponent
    {
        protected TForm() : base(null) { }
    }

    public class TObject
    {
    }
}
