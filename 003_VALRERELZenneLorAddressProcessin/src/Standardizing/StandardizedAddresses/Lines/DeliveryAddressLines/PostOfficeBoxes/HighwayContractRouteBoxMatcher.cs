/*
 * Finds a highway contract route box marker, spelled BOX or BX, in an address line, and optionally
 * the box number that follows it. The string overloads split on spaces and pass the tokens to the
 * array overloads, and every path ends in GetLongestHighwayContractRouteBox, which tries each
 * synonym from the static tables and keeps the best match. GetHighwayContractRouteBoxWithNumber
 * then scans past that match for the number and widens the match span to include it. All state is
 * static and filled once by the static constructor, so every caller shares the same tables.
 */
using System;

using System.Collections;

using VALREREL.ZenneLor.Common.Core.TokenMatchers;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
	#region HighwayContractRouteBoxMatcher
	public class HighwayContractRouteBoxMatcher
	{
		/// <summary>
		/// Joined with spaces to form the abbreviation stored on every match, so each match carries
		/// "BOX" whichever synonym was found.
		/// </summary>
		public static string[] OFFICIAL_ABBRV = new string[] { "BOX" };

		public static string[][] UNIGRAM_SYNONYMS = new string[][] {
			new string[]{ "BOX"},
			new string[]{ "BX"}
		};

		public static string[][] BIGRAM_SYNONYMS = new string[][] { 
		};

		public static string[][] TRIGRAM_SYNONYMS = new string[][] { 
		};

		/// <summary>
		/// Tested with ArrayList.Contains, which uses string equality, so a lower-case "no" is not
		/// skipped.
		/// </summary>
		public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList();

		/// <summary>
		/// Holds references to the three arrays above in unigram, bigram, trigram order;
		/// reassigning one of those fields after static construction does not change what the
		/// search uses.
		/// </summary>
		public static ArrayList nGramSynonymSets = new ArrayList();

		#region HighwayContractRouteBoxMatcher construction...
		static HighwayContractRouteBoxMatcher()
		{
			PRE_NUMBER_SKIP_WORDS.Add("#");
			PRE_NUMBER_SKIP_WORDS.Add("NUMBER");
			PRE_NUMBER_SKIP_WORDS.Add("NMB");
			PRE_NUMBER_SKIP_WORDS.Add("NMBR");
			PRE_NUMBER_SKIP_WORDS.Add("NO");

			nGramSynonymSets.Add(UNIGRAM_SYNONYMS);
			nGramSynonymSets.Add(BIGRAM_SYNONYMS);
			nGramSynonymSets.Add(TRIGRAM_SYNONYMS);
		}
		#endregion

		public static bool HasHighwayContractRouteBox(string s)
		{
			bool ret = false;

			if (!String.IsNullOrEmpty(s))
			{
				// Splits on single spaces only, so doubled spaces give empty tokens, which the
				// box number search passes over.
				string[] tokens = s.Split(' ');
				ret = HasHighwayContractRouteBox(tokens);
			}

			return ret;
		}

		public static bool HasHighwayContractRouteBox(string[] tokens)
		{
			bool ret = false;

			HighwayContractRouteBox highwayContractRouteBox = GetLongestHighwayContractRouteBox(tokens);

			if (highwayContractRouteBox != null)
			{
				ret = true;
			}

			return ret;
		}

		public static HighwayContractRouteBox GetHighwayContractRouteBox(string s)
		{
			HighwayContractRouteBox highwayContractRouteBox = null;

			if (!String.IsNullOrEmpty(s))
			{
				string[] tokens = s.Split(' ');
				highwayContractRouteBox = GetHighwayContractRouteBox(tokens);
			}

			return highwayContractRouteBox;
		}

		public static HighwayContractRouteBox GetHighwayContractRouteBox(string[] tokens)
		{
			return GetLongestHighwayContractRouteBox(tokens);
		}

		public static HighwayContractRouteBox GetHighwayContractRouteBoxWithNumber(string s)
		{
			HighwayContractRouteBox highwayContractRouteBox = null;

			if (!String.IsNullOrEmpty(s))
			{
				string[] tokens = s.Split(' ');
				highwayContractRouteBox = GetHighwayContractRouteBoxWithNumber(tokens);
			}

			return highwayContractRouteBox;
		}

		public static HighwayContractRouteBox GetHighwayContractRouteBoxWithNumber(string[] tokens)
		{
			HighwayContractRouteBox ret = null;
			
			try
			{
				ret = GetLongestHighwayContractRouteBox(tokens);

				if (ret != null)
				{
					// Index just past the matched marker. For "BOX # 12" the match starts at 0
					// with one token, so the scan starts at 1, skips "#", and takes "12" at 2; the
					// span becomes 0 to 2 with three tokens.
					int matchEnd = ret.SourceStartPosition + ret.NumberOfTokens;

					if (matchEnd < tokens.Length)
					{
						for (int i = matchEnd; i < tokens.Length; i++)
						{
							// Unlike rural routes there are no stop words, so any first non-empty,
							// non-skip token becomes the number.
							if (!String.IsNullOrEmpty(tokens[i]) && !(PRE_NUMBER_SKIP_WORDS.Contains(tokens[i])))
							{
								ret.HasHighwayContractRouteBoxNumber = true;
								ret.HighwayContractRouteBoxNumber = tokens[i];
								ret.SourceEndPosition = i;
                                // Only the position and count fields are widened; Tokens still
                                // holds just the marker tokens.
                                ret.NumberOfTokens = ret.SourceEndPosition - ret.SourceStartPosition + 1;
								break;
							}
						}
					}
				}

			}
			catch (Exception e)
			{
				// Any failure, including a null token array, is rethrown as a plain Exception that
				// carries this prefix and keeps the original as its inner exception.
				throw new Exception("Exception occurred in HighwayContractRouteBoxMatcher: " + e.Message, e);
			}

			return ret;
		}

		public static HighwayContractRouteBox GetLongestHighwayContractRouteBox(string s)
		{
			HighwayContractRouteBox matchStreetSuffix = null;

			try
			{
				if (!String.IsNullOrEmpty(s))
				{
					string[] split = s.Split(' ');
					matchStreetSuffix = GetLongestHighwayContractRouteBox(split);
				}
			}
			catch (Exception e)
			{
				throw new Exception("Exception occurred in HighwayContractRouteBoxMatcher: " + e.Message, e);
			}


			return matchStreetSuffix;
		}

		public static HighwayContractRouteBox GetLongestHighwayContractRouteBox(string[] tokens)
		{
			HighwayContractRouteBox matchStreetSuffix = null;

			try
			{
				// An empty array returns null; a null array throws here and is wrapped below.
				if (tokens.Length > 0)
				{
					int longestLength = 0;

					for (int i = 0; i < nGramSynonymSets.Count; i++)
					{
						string[][] SynonymSet = (string[][])nGramSynonymSets[i];

						foreach (string[] TokensToMatch in SynonymSet)
						{
							// Any non-negative index counts as a match; only that one start
							// position is recorded for each synonym.
							int matchStart = NGramTokenMatcher.GetStartingMatchIndex(tokens, TokensToMatch);

							if (matchStart >= 0)
							{
								// build the string of tokens that were matched
								System.Text.StringBuilder source = new System.Text.StringBuilder();
								for (int j = 0; j < TokensToMatch.Length; j++)
								{
									if (j > 0)
									{
										source.Append(" ");
									}
									source.Append(TokensToMatch[j]);
								}

								// build the part of the string used as the official abbreviation
								System.Text.StringBuilder abbrv_ret = new System.Text.StringBuilder();
								for (int j = 0; j < OFFICIAL_ABBRV.Length; j++)
								{
									if (j > 0)
									{
										abbrv_ret.Append(" ");
									}
									abbrv_ret.Append(OFFICIAL_ABBRV[j]);
								}

								// create the match object
								HighwayContractRouteBox m = new HighwayContractRouteBox(source.ToString(), abbrv_ret.ToString());
								m.NumberOfTokens = TokensToMatch.Length;
								m.SourceStartPosition = matchStart;
								m.SourceEndPosition = matchStart + TokensToMatch.Length - 1;
								m.Tokens = new string[TokensToMatch.Length];

								Array.Copy(tokens, matchStart, m.Tokens, 0, TokensToMatch.Length);

								// The comparison is strictly greater, so when two candidates have
								// equal StringLength, the one found first, from the earlier
								// synonym set and row, is kept.
								if (m.StringLength > longestLength)
								{
									longestLength = m.StringLength;
									matchStreetSuffix = m;
								}
							}
						}

					}

				}
			}
			catch (Exception e)
			{
				throw new Exception("Exception occurred in HighwayContractRouteBoxMatcher: " + e.Message, e);
			}

			return matchStreetSuffix;
		}
	}
	#endregion
}
