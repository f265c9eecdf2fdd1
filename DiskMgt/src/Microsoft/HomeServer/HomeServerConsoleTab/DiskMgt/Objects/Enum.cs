/*
 * Maps each enum value of T to its LocalDescriptionAttribute text and back by reflection over the
 * enum's fields, falling back to the value's name or to default(T).
 */
using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	public static class Enum<T>
	{
		public static string GetDescription(T value)
		{
			object[] attributes = typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(LocalDescriptionAttribute), false);
			return attributes.Length > 0 ? ((LocalDescriptionAttribute)attributes[0]).Description : value.ToString();
		}

		/************************************************************************/
		/*
		   @Name: GetEnum
		   @Input: String by attached value
		   @Output: T
		   @Description: Get an enum from a localized string.
		*/
		/************************************************************************/
		public static T GetEnum(string description)
		{
			foreach (T item in Enum.GetValues(typeof(T)))
			{
				LocalDescriptionAttribute[] attributes = (LocalDescriptionAttribute[])typeof(T).GetField(item.ToString()).GetCustomAttributes(typeof(LocalDescriptionAttribute), false);

				// Compares the first attribute's localized text with description for exact,
				// case-sensitive equality, so the first matching member in GetValues order wins.
				if (attributes[0].Description.ToString() == description)
				{
					return item;
				}
			}

			// No member matched, so the zero value of T is returned.
			return default(T);
		}
	}
}
