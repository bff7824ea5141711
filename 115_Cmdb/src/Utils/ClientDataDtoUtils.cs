/*
 * Base for DTOs filled one text field at a time. ProcessField skips blank values, and AssignValue
 * finds a public property of the derived type whose name matches the column, ignoring case.
 * Strings over a per-column limit are cut, and values the property type rejects are converted by
 * hand to integers, booleans or dates using the settings in CmdbServerProperties. Dates go through
 * DateTimeParser first and fall back to a legacy exact-format parse converted to UTC. Any failure
 * is logged and rethrown with the column name.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CmdbDateFormat = Cmdb.Helpers.Constants.CmdbDateFormat;

namespace Cmdb.Utils
{
	public abstract class ClientDataDtoUtils
	{
		/// <summary>
		/// Limits are keyed by the column name exactly as passed in, while the property lookup
		/// ignores case. Columns not listed here are never cut.
		/// </summary>
		private static readonly Dictionary<string, int> maxSizeFields = new Dictionary<string, int>
		{
			{ "description", 64},
			{ "targetname", 750 },
			{ "policyname", 255 },
			{ "scheduleName", 255 },
			{ "groupsession", 255 },
			{ "vminstanceuuid", 50 },
			{ "logmessage", 1024 },
			{ "logerrorcode", 12 },
			{ "clientos", 100 },
			{ "clientversion", 100 },
			{ "contact", 255 },
			{ "proprietaryclienttype", 255 },
			{ "clienttag", 255 },
			{ "vmname", 255 }
		};

		/// <summary>
		/// Exact-format patterns for the legacy parser, looked up by the configured date format.
		/// </summary>
		private static readonly Dictionary<CmdbDateFormat, string> DateLegacy = new Dictionary<CmdbDateFormat, string>
		{
			[CmdbDateFormat.D_M_Y] = "d/M/yyyy",
			[CmdbDateFormat.M_D_Y] = "M/d/yyyy",
			[CmdbDateFormat.Y_M_D] = "yyyy/M/d"
		};

		/// <summary>
		/// Used only in warning text.
		/// </summary>
		public int LineNumber { get; set; }

		public void ProcessField(string value, string column, CmdbServerProperties properties)
		{
			// Null, empty and whitespace-only values are ignored, so the property keeps its
			// previous value.
			if (!string.IsNullOrEmpty(value) && !string.IsNullOrWhiteSpace(value))
			{
				AssignValue(value, column, properties);
			}
		}

		private void AssignValue(string value, string columnName, CmdbServerProperties properties)
		{
			try
			{
				// GetType() resolves on the derived class. A column with no matching public
				// property is skipped without any message.
				PropertyInfo property = GetType().GetProperty(columnName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);

				if (property != null)
				{
					try
					{
						var fixedValue = ValidateMaxLen(value, columnName, LineNumber);
						// The first attempt relies on SetValue with the culture provider. A
						// type mismatch moves on to the manual conversion below.
						property.SetValue(this, fixedValue, BindingFlags.Instance | BindingFlags.Public, null, null, properties.CultureProvider);
					}
					catch (Exception e)
					{
						// Only an ArgumentException, raised when the value does not fit the
						// property type, leads to manual conversion. Other errors are rethrown
						// with the value. A Nullable target is converted as its underlying type.
						if (e is ArgumentException)
						{
							Type targetType = property.PropertyType;
							if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(Nullable<>))
							{
								targetType = targetType.GenericTypeArguments[0];
							}

							Type sourceType = value.GetType();
							if (sourceType.IsGenericType && sourceType.GetGenericTypeDefinition() == typeof(Nullable<>))
							{
								sourceType = sourceType.GenericTypeArguments[0];
							}

							// empty string to numbers
							string sourceValue = string.IsNullOrEmpty(value) ? "0" : value;

							// '  -1,234 ' parses to -1234 when the culture uses a comma for
							// thousands. A decimal point, as in '1.5', is not allowed, and the
							// FormatException ends up wrapped with the column name.
							var styles = NumberStyles.AllowLeadingWhite |
											 NumberStyles.AllowTrailingWhite |
											 NumberStyles.AllowLeadingSign |
											 NumberStyles.AllowThousands;

							switch (Type.GetTypeCode(targetType))
							{
								case TypeCode.Int16:
									{
										property.SetValue(this, Int16.Parse(sourceValue, styles, properties.CultureProvider));
										break;
									}
								case TypeCode.Int32:
									{
										property.SetValue(this, Int32.Parse(sourceValue, styles, properties.CultureProvider));
										break;
									}
								case TypeCode.Int64:
									{
										property.SetValue(this, Int64.Parse(sourceValue, styles, properties.CultureProvider));
										break;
									}
								case TypeCode.DateTime:
									{
										// The parser gets the user's date format and time zone.
										// Dashes become slashes so that the value can also match
										// the slash-separated legacy patterns.
										var userDateParser = new DateTimeParser(GetDateFormat(properties.DateFormat), properties.TimeZone);

										// Malformed date? (do not use dash as separator (-))
										string dateTime = value.Replace('-', '/');
										try
										{
											property.SetValue(this, userDateParser.Parse(dateTime));
										}
										catch (Exception p)
										{
											try
											{
												// Legacy method that uses ParseExact, does not handle DST
												// Will be adopted as a last resort for the method above using the Parse method
												property.SetValue(this, LegacyDateWithouTime(dateTime, properties.DateFormat, properties.TimeZone, LineNumber, columnName));
											}
											catch (Exception e1)
											{
												// When both parsers fail, their two messages are
												// combined into one exception.
												throw new Exception(string.Format("{0}: {1}", p.Message, e1.Message));
											}
										}
										break;
									}
								case TypeCode.Boolean:
									{
										// value is always a string, so sourceType is String: its text
										// must be a number, and any number but 0 is true.
										switch (Type.GetTypeCode(sourceType))
										{
											case TypeCode.String:
											case TypeCode.Int16:
											case TypeCode.Int32:
											case TypeCode.Int64:
												{
													// '0' gives false and '2' gives true. Text such as
													// 'true' makes Convert.ToInt64 throw.
													property.SetValue(this, Convert.ToInt64(value, properties.CultureProvider) != 0);
													break;
												}
											default:
												{
													throw new Exception(e.Message.Replace("cannot be converted to type", "is not convertable to type"), e);
												}
										}
										break;
									}
								default:
									{
										throw new Exception(e.Message.Replace("cannot be converted to type", "is not convertable to type"), e);
									}
							}

						}
						else
						{
							throw new Exception(string.Format("Error converting value {0}. {1}", value, e.Message));
						}
					}
				}
			}
			catch (Exception e)
			{
				// Every failure, including those rethrown above, is logged and rethrown with the
				// column name in front. The original exception is not kept as the inner exception.
				string msg = string.Format("Column {0}: {1}", columnName, e.Message);
				Logger.LogError(msg);
				throw new Exception(msg);
			}
		}

		/// <summary>
		/// Cuts the value to one less than the limit: a 70-character description with a limit of 64
		/// keeps 63 characters. A warning with the line number is logged.
		/// </summary>
		private string ValidateMaxLen(string value, string columnName, int line)
		{
			string fixedValue = value;
			if (maxSizeFields.ContainsKey(columnName) && value.Length > maxSizeFields[columnName])
			{
				fixedValue = fixedValue.Substring(0, maxSizeFields[columnName] - 1);
				Logger.LogDomWarn(string.Format("Warning: Line {0}. Field {1} has been trimmed because has more than {2} characters.", line, columnName, maxSizeFields[columnName]));
			}

			return fixedValue;
		}

		/// <summary>
		/// First tries the exact pattern on the whole text. If that fails, it splits at spaces,
		/// pads the time part to three two-digit pieces and parses again, so time '9:5' becomes
		/// '09:05:00' and a warning about the incomplete time is logged.
		/// </summary>
		private DateTime LegacyDateWithouTime(string value, CmdbDateFormat dateFormat, TimeZoneInfo ConvertFromTimeZone, int line, string columnName)
		{
			DateTime dateTime;
			try
			{
				dateTime = DateTime.ParseExact(value, DateLegacy[dateFormat], CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				var fix = value.Split(' ');
				dateTime = DateTime.ParseExact(fix[0], DateLegacy[dateFormat], CultureInfo.InvariantCulture);
				var time = fix[1].Split(':');
				var fixTime = "";
				var timePosition = time.Length;
				if (timePosition < 3)
				{
					Logger.LogDomWarn(string.Format("Warning: Line {0}. Field {1} does not have the time complete.", line, columnName));
				}
				for (int i = 0; i < 3; i++)
				{
					var v = i < timePosition ? time[i] : "";
					fixTime += v.PadLeft(2, '0') + (i == 2 ? "" : ":");
				}
				var t = fix[0] + " " + fixTime;
				dateTime = new DateTimeParser(GetDateFormat(dateFormat), null).Parse(t);
			}
			// The parsed time is read as being in ConvertFromTimeZone, converted to UTC, and
			// returned with its kind set to Unspecified.
			DateTime newDateTime = new DateTime(TimeZoneInfo.ConvertTimeToUtc(dateTime, ConvertFromTimeZone).Ticks, DateTimeKind.Unspecified);

			return newDateTime;
		}

		private DateTimeParser.DateFormats GetDateFormat(CmdbDateFormat CmdbDateFormat)
		{
			// Each known format maps one-to-one to the parser's enum. Any other value gives
			// Undefined.
			switch (CmdbDateFormat)
			{
				case CmdbDateFormat.D_M_Y:
					{
						return DateTimeParser.DateFormats.D_M_Y;
					}
				case CmdbDateFormat.M_D_Y:
					{
						return DateTimeParser.DateFormats.M_D_Y;
					}
				case CmdbDateFormat.Y_M_D:
					{
						return DateTimeParser.DateFormats.Y_M_D;
					}
				default:
					{
						return DateTimeParser.DateFormats.Undefined;
					}
			}
		}
	}
}
