/*
 * Reads the StringValueAttribute text attached to an enum member.
 */
using System;

namespace Galvelin.Connect.Services
{
	[Obsolete("EnumExtensions is obsolete and not used anymore")]
	public static class EnumExtensions
	{
		#region Public Members
		[Obsolete("GetStringValue is obsolete and not used anymore")]
		public static string GetStringValue(this Enum value)
		{
			// The field is looked up by the name from value.ToString(). If that field has no
			// attribute, null is returned.
			var attribute = (value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false)) as StringValueAttribute[];
			if (attribute == null || attribute.Length == 0)
			{
				return null;
			}
			return attribute[0].StringValue;
		}
		#endregion
	}
}
