/*
 * An extension that disposes an object and returns null so the caller can reassign the variable,
 * plus a shared message string.
 */
using System;

namespace DataProtector {
    public static class ConstantsExtension {
        public static TObject DisposeObject<TObject>(this TObject value) where TObject : class {
            if (value == null) {
                return value;
            }
            var type = typeof(TObject);
            var typeDisposable = typeof(System.IDisposable);
            // The test uses the static type TObject, so a value declared as a non-disposable type
            // is not disposed. Exceptions from Dispose are swallowed.
            if (typeDisposable.IsAssignableFrom(type)) {
                try {
                    var disposable = (System.IDisposable)value;
                    disposable.Dispose();
                } catch {
                }
            }
            return null;
        }
    }
    public static class MessageConstants {
        public static readonly string NO_SESSION_FOUND = "No sessions have been found";
    }
}
