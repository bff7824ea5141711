using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace Selrifen.ManagedAPI.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Get the reflection memeber info for the enum itself
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static MemberInfo GetMemberInfo<TEnum>(this TEnum enumValue)
        {
            // Returns null for a value with no named member, such as an undefined or combined
            // flags value.
            return typeof(TEnum).GetMember(enumValue.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Get the enum description, if one exists
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetDescription<TEnum>(this TEnum enumValue) where TEnum : struct
        {
            DescriptionAttribute attribute = enumValue.GetMemberInfo()?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description;
        }

        /// <summary>
        /// Get the enum value as a specified number type, if one exists
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="enumValue"></param>
        /// <param name="def"></param>
        /// <returns></returns>
        public static TValue GetDefaultValue<TEnum, TValue>(this TEnum enumValue, TEnum def = default(TEnum))
            where TEnum : struct
            where TValue : struct
        {
            DefaultValueAttribute valAttribute = enumValue.GetMemberInfo()?.GetCustomAttribute<DefaultValueAttribute>();
            if (valAttribute == null)
            {
                // When the value has no DefaultValue attribute, the def member's attribute is used
                // instead.
                valAttribute = def.GetMemberInfo()?.GetCustomAttribute<DefaultValueAttribute>();
            }
            if ((valAttribute == null) || (valAttribute.Value == null))
            {
                return default(TValue);
            }
            // An unboxing cast, so the attribute value must be exactly TValue, or this throws.
            return (TValue)valAttribute.Value;
        }

        /// <summary>
        /// Get the enum value as a string, if one exists
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetStringValue<TEnum>(this TEnum enumValue) where TEnum : struct
        {
            StringValueAttribute attribute = enumValue.GetMemberInfo()?.GetCustomAttribute<StringValueAttribute>();
            return attribute?.StringValue;
        }
    }
}
