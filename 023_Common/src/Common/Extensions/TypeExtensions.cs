/*
 * Reflection and conversion helpers that create defaults or instances of a Type, dispose an
 * object, and convert loosely typed values, mostly strings, into a target type. TryConvertValue
 * works on generic types and TryConvertValueOfType on a runtime Type, but both branch the same
 * way: enums go through a case-insensitive Enum.Parse, and everything else is chosen by TypeCode
 * and parsed from the value's ToString text. ConvertValue and ConvertValueOfType wrap them and
 * fall back to a default on failure.
 */
namespace Common.Extensions
{
	using System;
	using System.Linq;
	using System.Security;
	using System.Xml.Linq;
	using System.Collections.Generic;

	public static class TypeExtensions
	{
		/// <summary>
		/// Activator.CreateInstance on a value type gives its zeroed value, such as 0, false or
		/// Guid.Empty, while reference types give null.
		/// </summary>
		public static object CreateDefault(this Type type)
		{
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}


		/// <summary>
		/// The IDisposable check uses the static type TObject, not the instance's runtime type.
		/// Exceptions from Dispose are swallowed, and null is always returned, so a caller can
		/// write x = x.DisposeObject().
		/// </summary>
		public static TObject DisposeObject<TObject>(this TObject value) where TObject : class
		{
			var objType = typeof(TObject);
			if (value != null && typeof(IDisposable).IsAssignableFrom(objType))
			{
				try {
					((IDisposable)value).Dispose();
				} catch {}
			}
			return null;
		}

		/// <summary>
		/// Uses Contains with default equality, so an empty list gives false.
		/// </summary>
		public static bool IsOneOf<TValue>(this TValue value, params TValue[] allowValues)
		{
			return allowValues.Contains(value);
		}

		public static TResult CreateInstance<TResult>(this Type type, params object[] args) where TResult : class
		{
			return Activator.CreateInstance(type, args) as TResult;
		}

		public static object CreateInstance(this Type type, params object[] args)
		{
			return Activator.CreateInstance(type, args);
		}

		public static TypeCode GetTypeCode(this Type type)
		{
			return Type.GetTypeCode(type);
		}

		/// <summary>
		/// Returns defaultValue when TryConvertValue reports false, but exceptions it throws still
		/// propagate.
		/// </summary>
		public static TResult ConvertValue<TValue, TResult>(this TValue value, TResult defaultValue = default(TResult))
		{
			var result = defaultValue;
			if (!value.TryConvertValue(out result))
			{
				result = defaultValue;
			}
			return result;
		}

		/// <summary>
		/// resultValue is reset to default first, so every path that returns false leaves
		/// default(TResult).
		/// </summary>
		public static bool TryConvertValue<TValue, TResult>(this TValue value, out TResult resultValue)
		{
			object valueObj = value;
			var result = false;
			resultValue = default(TResult);

			// Enum.Parse ignores case and also accepts numeric text. A null or unknown name throws
			// inside the try and yields false with the default.
			if (typeof(TResult).IsEnum)
			{
				var valueStr = valueObj != null ? valueObj.ToString() : null;
				try
				{
					resultValue = (TResult)Enum.Parse(typeof(TResult), valueStr, true);
					result = true;
				}
				catch
				{
					resultValue = default(TResult);
					result = false;
				}
			}
			else
			{
				var resultTypeCode = Type.GetTypeCode(typeof(TResult));
				switch (resultTypeCode)
				{
					case TypeCode.Boolean:
						if (valueObj != null)
						{
							// A bool source is cast straight through. Anything else is decided by
							// its first character, so "Yes", "true" and "1" give true, "No",
							// "false" and "0" give false, and "2" or an empty string fails.
							if (typeof(bool).IsAssignableFrom(typeof(TValue)))
							{
								resultValue = (TResult)valueObj;
								result = true;
							}
							else
							{
								var valueStr = valueObj.ToString();
								if (!string.IsNullOrEmpty(valueStr))
								{
									if (("1TtYy").Contains(valueStr[0]))
									{
										resultValue = (TResult)(object)true;
										result = true;
									}
									else if (("0FfNn").Contains(valueStr[0]))
									{
										resultValue = (TResult)(object)false;
										result = true;
									}
								}
							}
						}
						break;

					// A null source still reports success and leaves a null string.
					case TypeCode.String:
						if (valueObj != null)
						{
							resultValue = (TResult)(object)valueObj.ToString();
						}
						result = true;
						break;

					case TypeCode.Char:
						var chValue = char.MinValue;
						if (valueObj != null && char.TryParse(valueObj.ToString(), out chValue))
						{
							resultValue = (TResult)(object)chValue;
							result = true;
						}
						break;

					case TypeCode.Byte:
					case TypeCode.SByte:
					case TypeCode.Int16:
					case TypeCode.Int32:
					case TypeCode.Int64:
					case TypeCode.UInt16:
					case TypeCode.UInt32:
					case TypeCode.UInt64:
						// Parses through long, so "1.5" fails. Convert.ChangeType then narrows,
						// and "300" for a byte target throws OverflowException instead of
						// returning false.
						var intValue = default(long);
						if (valueObj != null && long.TryParse(valueObj.ToString(), out intValue))
						{
							resultValue = (TResult)Convert.ChangeType(intValue, typeof(TResult));
							result = true;
						}
						break;

					case TypeCode.Decimal:
						var doubelValueDec = default(decimal);
						if (valueObj != null && decimal.TryParse(valueObj.ToString(), out doubelValueDec))
						{
							resultValue = (TResult)Convert.ChangeType(doubelValueDec, typeof(TResult));
							result = true;
						}
						break;

					// Parsing uses the current culture, as does DateTime.TryParse below.
					case TypeCode.Double:
					case TypeCode.Single:
						var doubleValue = default(double);
						if (valueObj != null && double.TryParse(valueObj.ToString(), out doubleValue))
						{
							resultValue = (TResult)Convert.ChangeType(doubleValue, typeof(TResult));
							result = true;
						}
						break;

					case TypeCode.DateTime:
						var dateValue = default(DateTime);
						if (valueObj != null && DateTime.TryParse(valueObj.ToString(), out dateValue))
						{
							resultValue = (TResult)(object)dateValue;
							result = true;
						}
						break;

					// Nullable and struct targets also land here, because their TypeCode is
					// Object. A target assignable from Guid, such as object, gets a Guid when the
					// text parses as one. Every other case casts the source directly, so
					// converting the string "5" to int? throws InvalidCastException.
					case TypeCode.Object:
						var guidValue = default(Guid);
						if (typeof(TResult).IsAssignableFrom(typeof(Guid)) && valueObj != null && Guid.TryParse(valueObj.ToString(), out guidValue))
						{
							resultValue = (TResult)(object)guidValue;
							result = true;
						}
						else
						{
							resultValue = (TResult)valueObj;
							result = true;
						}
						break;

					case TypeCode.Empty:
						resultValue = default(TResult);
						result = true;
						break;

					case TypeCode.DBNull:
						resultValue = default(TResult);
						result = typeof(TResult).IsValueType == false;
						break;

					default:
						result = false;
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// On failure returns the target's default from CreateDefault, for example 0 for int or
		/// null for string.
		/// </summary>
		public static object ConvertValueOfType(this object valueObject, Type typeResult, Func<object, IEnumerable<object>> getItems = null)
		{
			object resultValue = null;
			if (!TryConvertValueOfType(valueObject, typeResult, out resultValue, getItems))
			{
				resultValue = typeResult.CreateDefault();
			}
			return resultValue;
		}

		public static bool TryConvertValueOfType(this object valueObject, Type typeResult, out object resultValue, Func<object, IEnumerable<object>> getItems = null)
		{
			var result = false;
			resultValue = typeResult.CreateDefault();

			if (typeResult.IsEnum)
			{
				try
				{
					// A null source makes ToString throw inside the try, so the conversion fails
					// instead of propagating the exception.
					resultValue = Enum.Parse(typeResult, valueObject.ToString(), true);
					result = true;
				}
				catch
				{
					resultValue = typeResult.CreateDefault();
					result = false;
				}
			}
			else if (typeResult.IsArray)
			{
				var elementType = typeResult.GetElementType();
				// Only string arrays are handled, and only with a getItems callback and a non-null
				// source; each item is converted to string recursively. Other arrays leave null
				// and return false.
				if (getItems != null && elementType.GetTypeCode() == TypeCode.String && valueObject != null)
				{
					var strValues = getItems(valueObject).Select(item => ConvertValueOfType(item, elementType, getItems) as string).ToArray();
					resultValue = strValues;
					result = true;
				}
			}
			else
			{
				var resultTypeCode = Type.GetTypeCode(typeResult);
				switch (resultTypeCode)
				{
					case TypeCode.Boolean:
						if (valueObject != null)
						{
							// Unlike TryConvertValue, the bool check here uses the source's
							// runtime type.
							if (typeof(bool).IsAssignableFrom(valueObject.GetType()))
							{
								resultValue = valueObject;
								result = true;
							}
							else
							{
								var valueStr = valueObject.ToString();
								if (!string.IsNullOrEmpty(valueStr))
								{
									if (("1TtYy").Contains(valueStr[0]))
									{
										resultValue = true;
										result = true;
									}
									else if (("0FfNn").Contains(valueStr[0]))
									{
										resultValue = false;
										result = true;
									}
								}
							}
						}
						break;

					case TypeCode.String:
						if (valueObject != null)
						{
							resultValue = valueObject.ToString();
						}
						result = true;
						break;

					case TypeCode.Char:
						var chValue = char.MinValue;
						if (valueObject != null && char.TryParse(valueObject.ToString(), out chValue))
						{
							resultValue = chValue;
							result = true;
						}
						break;

					case TypeCode.Byte:
					case TypeCode.SByte:
					case TypeCode.Int16:
					case TypeCode.Int32:
					case TypeCode.Int64:
					case TypeCode.UInt16:
					case TypeCode.UInt32:
					case TypeCode.UInt64:
						var intValue = default(long);
						if (valueObject != null && long.TryParse(valueObject.ToString(), out intValue))
						{
							resultValue = Convert.ChangeType(intValue, typeResult);
							result = true;
						}
						break;

					case TypeCode.Decimal:
						var doubelValueDec = default(decimal);
						if (valueObject != null && decimal.TryParse(valueObject.ToString(), out doubelValueDec))
						{
							resultValue = Convert.ChangeType(doubelValueDec, typeResult);
							result = true;
						}
						break;

					case TypeCode.Double:
					case TypeCode.Single:
						var doubleValue = default(double);
						if (valueObject != null && double.TryParse(valueObject.ToString(), out doubleValue))
						{
							resultValue = Convert.ChangeType(doubleValue, typeResult);
							result = true;
						}
						break;

					case TypeCode.DateTime:
						var dateValue = default(DateTime);
						if (valueObject != null && DateTime.TryParse(valueObject.ToString(), out dateValue))
						{
							resultValue = dateValue;
							result = true;
						}
						break;

					// Follows the same Guid-or-pass-through rule as TryConvertValue, but the
					// source is returned as is without a cast, so the result may not be of
					// typeResult.
					case TypeCode.Object:
						var guidValue = default(Guid);
						if (typeResult.IsAssignableFrom(typeof(Guid)) && valueObject != null && Guid.TryParse(valueObject.ToString(), out guidValue))
						{
							resultValue = guidValue;
							result = true;
						}
						else
						{
							resultValue = valueObject;
							result = true;
						}
						break;

					case TypeCode.Empty:
						result = true;
						break;

					case TypeCode.DBNull:
						result = typeResult.IsValueType == false;
						break;

					default:
						result = false;
						break;
				}
			}
			return result;
		}
	}
}
