/*
 * Holds the settings for address feature matching: which address components may be relaxed or
 * compared by soundex, substring and nearby-match switches, street alias use, the attribute
 * weights and the minimum score. Relaxation and soundex choices are stored as one boolean per
 * component and converted to and from component lists and comma-separated strings, so they can be
 * saved as text and read back. Every setter only turns flags on and never clears them, so loading
 * into an instance that already has flags set adds to them. The constructor leaves every flag
 * false; SetDefaults must be called to get the standard values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations.FeatureMatchingConfigurations
{
		[Serializable]
		public class FeatureMatchingConfiguration
		{
			/// <summary>
			/// Master switch. GetRelaxedAttributes does not read it and reports the per-component
			/// flags whether it is on or off.
			/// </summary>
			public bool ShouldUseAttributeRelaxation { get; set; }

			public bool ShouldUseAttributeRelaxationNumber { get; set; }
			public bool ShouldUseAttributeRelaxationPreDirectional { get; set; }
			public bool ShouldUseAttributeRelaxationPreQualifier { get; set; }
			public bool ShouldUseAttributeRelaxationPreArticle { get; set; }
			public bool ShouldUseAttributeRelaxationName { get; set; }
			public bool ShouldUseAttributeRelaxationPostArticle { get; set; }
			public bool ShouldUseAttributeRelaxationSuffix { get; set; }
			public bool ShouldUseAttributeRelaxationPostQualifier { get; set; }
			public bool ShouldUseAttributeRelaxationPostDirectional { get; set; }
			public bool ShouldUseAttributeRelaxationCity { get; set; }
			public bool ShouldUseAttributeRelaxationState { get; set; }
			public bool ShouldUseAttributeRelaxationZip { get; set; }

			public bool ShouldUseSubstringMatching { get; set; }

			/// <summary>
			/// Master switch for soundex. GetSoundexAttributes does not read it and reports the
			/// Name and City flags on their own.
			/// </summary>
			public bool ShouldUseSoundex { get; set; }
			public bool ShouldUseSoundexName { get; set; }
			public bool ShouldUseSoundexCity { get; set; }

			public bool ShouldAllowNearbyMatches { get; set; }

			public bool ShouldUseStreetFullnameAlias { get; set; }

			public AttributeWeightingScheme AttributeWeightingScheme { get; set; }

			/// <summary>
			/// Stays 0 after construction; SetDefaults sets it to DefaultMinimumMatchScore, which
			/// is 88.
			/// </summary>
			public double MinimumMatchScore { get; set; }

			/// <summary>
			/// Builds a new scheme on every read, so a caller can change the returned object, as
			/// SetDefaults does with MaxBlocksAway, without changing later defaults. The twelve
			/// per-component weights add up to 123, and name, at 45, is the largest.
			/// </summary>
			public static AttributeWeightingScheme DefaultAttributeWeightingScheme
			{
				get 
				{
					return new AttributeWeightingScheme
						(
						20,				//number
						4,				//preDirectional
						7, 				//preQualifier
						4, 				//preArticle
						45,				//name
						2,				//postArticle
						5,				//suffix
						2, 				//postQualifier
						10,				//postDirectional
						3, 				//city
						4, 				//state
						17, 			//zip
						45,				//soundexName
						1				//soundexCity
						); 
				}
			}

			public static double DefaultMinimumMatchScore { get { return 88; } }
			public static double DefaultMaxBlocksAway { get { return 10; } }

			/// <summary>
			/// Returns a new list each call, naming five components. This list is not tied to
			/// SetDefaults, which turns on nine component flags.
			/// </summary>
			public static List<AddressComponents> DefaultRelaxableAttributes
			{
				get
				{
					List<AddressComponents> relaxableAttributes = new List<AddressComponents>();
					relaxableAttributes.Add(AddressComponents.PreDirectional);
					relaxableAttributes.Add(AddressComponents.Suffix);
					relaxableAttributes.Add(AddressComponents.PostDirectional);
					relaxableAttributes.Add(AddressComponents.City);
					relaxableAttributes.Add(AddressComponents.Zip);
					return relaxableAttributes;
				}
			}


			/// <summary>
			/// Matches what SetDefaults enables for soundex, Name then City, returned as a new list
			/// each call.
			/// </summary>
			public static List<AddressComponents> DefaultSoundexAttributes
			{
				get
				{
					return new List<AddressComponents>()
					{
						AddressComponents.Name,
						AddressComponents.City
					};
				}
			}

			/// <summary>
			/// Only the weighting scheme is created here; every boolean is false and
			/// MinimumMatchScore is 0 until SetDefaults or the setters run.
			/// </summary>
			public FeatureMatchingConfiguration()
			{
				AttributeWeightingScheme = new AttributeWeightingScheme();
			}
			
			/// <summary>
			/// Number, Name and State relaxation are left as they are. On a fresh instance,
			/// GetRelaxedAttributes then yields nine components: PreDirectional, PreQualifier,
			/// PreArticle, PostArticle, PostQualifier, Suffix, PostDirectional, City, Zip.
			/// </summary>
			public void SetDefaults()
			{
				ShouldUseAttributeRelaxation = true;
				ShouldUseAttributeRelaxationCity = true;
				ShouldUseAttributeRelaxationPostArticle = true;
				ShouldUseAttributeRelaxationPostDirectional = true;
				ShouldUseAttributeRelaxationPostQualifier = true;
				ShouldUseAttributeRelaxationPreArticle = true;
				ShouldUseAttributeRelaxationPreDirectional = true;
				ShouldUseAttributeRelaxationPreQualifier = true;
				ShouldUseAttributeRelaxationSuffix = true;
				ShouldUseAttributeRelaxationZip = true;

				ShouldUseSoundex = true;

				ShouldUseSoundexName = true;
				ShouldUseSoundexCity = true;

				ShouldUseSubstringMatching = true;
				ShouldAllowNearbyMatches = false;
				ShouldUseStreetFullnameAlias = false;

				MinimumMatchScore = DefaultMinimumMatchScore;

				// Replaces the scheme from the constructor with a fresh default one. MaxBlocksAway
				// is then set on that new object, since the property returns a new instance each
				// time.
				AttributeWeightingScheme = DefaultAttributeWeightingScheme;
				AttributeWeightingScheme.MaxBlocksAway = DefaultMaxBlocksAway;
			}

			/// <summary>
			/// Joins the GetRelaxedAttributes result with commas and no spaces, using enum names;
			/// an empty list gives an empty string. Example: with only City and Zip set, the result
			/// is "City,Zip". SetRelaxedAttributes(string) accepts these names, so the output can
			/// be read back.
			/// </summary>
			public string GetRelaxedAttributesAsCSV()
			{
				string ret = "";

				List<AddressComponents> relaxableComponents=GetRelaxedAttributes();
				
				foreach (AddressComponents addressComponent in relaxableComponents)
				{
					if (!String.IsNullOrEmpty(ret))
					{
						ret += ",";
					}

					ret += addressComponent.ToString();
				}
				return ret;
			}

			/// <summary>
			/// The order is fixed by the sequence of checks below, not by the order the flags were
			/// set; State comes last, after Zip.
			/// </summary>
			public List<AddressComponents> GetRelaxedAttributes()
			{
				List<AddressComponents> relaxableComponents = new List<AddressComponents>();

				if (ShouldUseAttributeRelaxationNumber)
				{
					relaxableComponents.Add(AddressComponents.Number);
				}

				if (ShouldUseAttributeRelaxationPreDirectional)
				{
					relaxableComponents.Add(AddressComponents.PreDirectional);
				}

				if (ShouldUseAttributeRelaxationPreQualifier)
				{
					relaxableComponents.Add(AddressComponents.PreQualifier);
				}
				
				if (ShouldUseAttributeRelaxationPreArticle)
				{
					relaxableComponents.Add(AddressComponents.PreArticle);
				}

				if (ShouldUseAttributeRelaxationName)
				{
					relaxableComponents.Add(AddressComponents.Name);
				}

				if (ShouldUseAttributeRelaxationPostArticle)
				{
					relaxableComponents.Add(AddressComponents.PostArticle);
				}

				if (ShouldUseAttributeRelaxationPostQualifier)
				{
					relaxableComponents.Add(AddressComponents.PostQualifier);
				}

				if (ShouldUseAttributeRelaxationSuffix)
				{
					relaxableComponents.Add(AddressComponents.Suffix);
				}

				if (ShouldUseAttributeRelaxationPostDirectional)
				{
					relaxableComponents.Add(AddressComponents.PostDirectional);
				}

				if (ShouldUseAttributeRelaxationCity)
				{
					relaxableComponents.Add(AddressComponents.City);
				}

				if (ShouldUseAttributeRelaxationZip)
				{
					relaxableComponents.Add(AddressComponents.Zip);
				}

				if (ShouldUseAttributeRelaxationState)
				{
					relaxableComponents.Add(AddressComponents.State);
				}
				return relaxableComponents;
			}

			/// <summary>
			/// Only sets flags and never clears them, so an empty list changes nothing. Any other
			/// AddressComponents value throws, and flags already set by earlier items in the list
			/// stay set.
			/// </summary>
			public void SetRelaxedAttributes(List<AddressComponents> addressComponents)
			{
				foreach (AddressComponents addressComponent in addressComponents)
				{
					switch (addressComponent)
					{
						case AddressComponents.Number:{
							ShouldUseAttributeRelaxationNumber = true;
							break;
						}
						case AddressComponents.PreArticle:{
							ShouldUseAttributeRelaxationPreArticle = true;
							break;
						}
						case AddressComponents.PreDirectional:{
							ShouldUseAttributeRelaxationPreDirectional = true;
							break;
						}
						case AddressComponents.PreQualifier:{
							ShouldUseAttributeRelaxationPreQualifier = true;
							break;
						}
						case AddressComponents.Name:{
							ShouldUseAttributeRelaxationName = true;
							break;
						}
						case AddressComponents.PostArticle:{
							ShouldUseAttributeRelaxationPostArticle = true;
							break;
						}
						case AddressComponents.PostQualifier:{
							ShouldUseAttributeRelaxationPostQualifier = true;
							break;
						}
						case AddressComponents.Suffix:{
							ShouldUseAttributeRelaxationSuffix = true;
							break;
						}
						case AddressComponents.PostDirectional:{
							ShouldUseAttributeRelaxationPostDirectional = true;
							break;
						}
						case AddressComponents.City:{
							ShouldUseAttributeRelaxationCity = true;
							break;
						}
						case AddressComponents.Zip:{
							ShouldUseAttributeRelaxationZip = true;
							break;
						}
						case AddressComponents.State:{
							ShouldUseAttributeRelaxationState = true;
							break;
						}
						default:
							throw new Exception("Unexpected AddressComponent: "+ addressComponent);
					}
				}
			}

			/// <summary>
			/// Splits on commas and trims each item, then matches it case-insensitively against a
			/// short alias or the enum name. Items that match nothing are skipped, whereas the list
			/// overload throws. The aliases "pre" and "post" mean the directionals. Example: " Pre
			/// , zip,foo" sets PreDirectional and Zip and ignores foo. An empty string yields one
			/// empty item that matches nothing.
			/// </summary>
			public void SetRelaxedAttributes(string relaxedAttributes)
			{
				string[] relaxedAttributesArray = relaxedAttributes.Split(new char[] { ',' });

				foreach (string relaxedAttribute in relaxedAttributesArray)
				{
					string value = relaxedAttribute.Trim();

					if (
						String.Compare(value, "number", true) == 0
						|| String.Compare(value, AddressComponents.Number.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationNumber = true;
					}
					else if (
						String.Compare(value, "pre", true) == 0
						|| String.Compare(value, AddressComponents.PreDirectional.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPreDirectional = true;
					}
					else if (
						String.Compare(value, "preQualifier", true) == 0
						|| String.Compare(value, AddressComponents.PreQualifier.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPreQualifier = true;
					}
					else if (
						String.Compare(value, "preArticle", true) == 0
						|| String.Compare(value, AddressComponents.PreArticle.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPreArticle = true;
					}
					else if (
						String.Compare(value, "name", true) == 0
						|| String.Compare(value, AddressComponents.Name.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationName = true;
					}				
					else if (
						String.Compare(value, "postArticle", true) == 0
						|| String.Compare(value, AddressComponents.PostArticle.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPostArticle = true;
					}
					else if (
						String.Compare(value, "postQualifier", true) == 0
						|| String.Compare(value, AddressComponents.PostQualifier.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPostQualifier = true;
					}
					else if (
						String.Compare(value, "suffix", true) == 0
						|| String.Compare(value, AddressComponents.Suffix.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationSuffix = true;
					}
					else if (
						String.Compare(value, "post", true) == 0
						|| String.Compare(value, AddressComponents.PostDirectional.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationPostDirectional = true;
					}
					else if (
						String.Compare(value, "city", true) == 0
						|| String.Compare(value, AddressComponents.City.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationCity = true;
					}
					else if (
						String.Compare(value, "zip", true) == 0
						|| String.Compare(value, AddressComponents.Zip.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationZip = true;
					}
					else if (
						String.Compare(value, "state", true) == 0
						|| String.Compare(value, AddressComponents.State.ToString(), true) == 0
						)
					{
						ShouldUseAttributeRelaxationState = true;
					}
				}
			}


			/// <summary>
			/// Name is always listed before City, whichever flag was set first.
			/// </summary>
			public List<AddressComponents> GetSoundexAttributes()
			{
				List<AddressComponents> soundexAttributes = new List<AddressComponents>();

				if (ShouldUseSoundexName)
				{
					soundexAttributes.Add(AddressComponents.Name);
				}
				if (ShouldUseSoundexCity)
				{
					soundexAttributes.Add(AddressComponents.City);
				}

				return soundexAttributes;
			}

			/// <summary>
			/// Joins the same way as GetRelaxedAttributesAsCSV; with both soundex flags on, the
			/// result is "Name,City".
			/// </summary>
			public string GetSoundexAttributesAsCSV()
			{
				string ret = "";

				List<AddressComponents> soundexComponents = GetSoundexAttributes();

				foreach (AddressComponents addressComponent in soundexComponents)
				{
					if (!String.IsNullOrEmpty(ret))
					{
						ret += ",";
					}

					ret += addressComponent.ToString();
				}
				return ret;
			}


			/// <summary>
			/// Trimmed, case-insensitive matching as in SetRelaxedAttributes(string). Items other
			/// than name or city are skipped, and flags are only ever turned on.
			/// </summary>
			public void SetSoundexAttributes(string soundexAttributes)
			{
				string[] soundexAttributesArray = soundexAttributes.Split(new char[] { ',' });

				foreach (string soundexAttribute in soundexAttributesArray)
				{
					string value = soundexAttribute.Trim();

					if (
						String.Compare(value, AddressComponents.Name.ToString(), true) == 0
						|| String.Compare(value, "name", true) == 0
						)
					{
						ShouldUseSoundexName = true;
					}
					else if (
						String.Compare(value, AddressComponents.City.ToString(), true) == 0
						|| String.Compare(value, "city", true) == 0
						)
					{
						ShouldUseSoundexCity = true;
					}
				}
			}

			/// <summary>
			/// Accepts only Name and City. Any other component throws, after earlier items in the
			/// list have already set their flags.
			/// </summary>
			public void SetSoundexAttributes(List<AddressComponents> addressComponents)
			{
				foreach (AddressComponents addressComponent in addressComponents)
				{
					switch (addressComponent)
					{
						case AddressComponents.Name:
						{
							ShouldUseSoundexName = true;
							break;
						}
						case AddressComponents.City:
						{
							ShouldUseSoundexCity = true;
							break;
						}
						default:
							throw new Exception("Unexpected AddressComponent: " + addressComponent);
					}
				}
			}
		}
}
