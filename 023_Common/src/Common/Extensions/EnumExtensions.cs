namespace Common.Extensions
{
	using System;

	public static class EnumExtensions
	{
		/// <summary>
		/// The enum member with this value, or defaultValue when no member has it.
		/// </summary>
		public static TEnum ToEnum<TEnum>(this long value, TEnum defaultValue = default(TEnum)) where TEnum : struct
		{
			object result = Enum.ToObject(typeof(TEnum), value);
			return Enum.IsDefined(typeof(TEnum), result) ? (TEnum)result : defaultValue;
		}
	}
}
