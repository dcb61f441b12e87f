/*
 * Finds a rural route marker such as RR, RTE or RURAL ROUTE in an address line, and optionally the
 * route number after it. The string overloads split on spaces and hand the tokens to the array
 * overloads, all of which rely on GetLongestRuralRoute to try every unigram and bigram synonym and
 * keep the best match. GetRuralRouteWithNumber then scans past the match for a number, stopping if
 * a box word comes first. The synonym, skip and stop lists are static, filled once by the static
 * constructor and shared by all callers.
 */
using System;

using System.Collections;

using VALREREL.ZenneLor.Common.Core.TokenMatchers;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
	#region RuralRouteMatcher
	public class RuralRouteMatcher
	{
		/// <summary>
		/// Joined into "RURAL ROUTE", the abbreviation stored on every match whichever synonym
		/// matched.
		/// </summary>
		public static string[] OFFICIAL_ABBRV = new string[] { "RURAL", "ROUTE" };

		public static string[][] UNIGRAM_SYNONYMS = new string[][] {
			new string[]{ "RR"},
			new string[]{ "RT"},
			new string[]{ "RTE"},
			new string[]{ "ROUTE"}
		};

		public static string[][] BIGRAM_SYNONYMS = new string[][]{
			new string[]{ "R", "R"},
			new string[]{ "R", "RTE"},
			new string[]{ "R", "RT"},
			new string[]{ "R", "ROUTE"},
			new string[]{ "RURAL", "R"},
			new string[]{ "RURAL", "RTE"},
			new string[]{ "RURAL", "RT"},
			new string[]{ "RURAL", "ROUTE"} };

		/// <summary>
		/// Empty, so no three-token spelling is ever tried.
		/// </summary>
		public static string[][] TRIGRAM_SYNONYMS = new string[][]{};

		public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList();

		/// <summary>
		/// Ends the number search, so a route followed directly by BOX or BX gets no number, as
		/// with "RR BOX 5".
		/// </summary>
		public static ArrayList BOX_STOP_WORDS = new ArrayList();

		/// <summary>
		/// Refers to the three synonym arrays in unigram, bigram, trigram order, which is the order
		/// the search walks them; reassigning a field after static construction leaves this list
		/// unchanged.
		/// </summary>
		public static ArrayList nGramSynonymSets = new ArrayList();

		#region RuralRouteMatcher construction...
		static RuralRouteMatcher()
		{
			PRE_NUMBER_SKIP_WORDS.Add("#");
			PRE_NUMBER_SKIP_WORDS.Add("NUMBER");
			PRE_NUMBER_SKIP_WORDS.Add("NMB");
			PRE_NUMBER_SKIP_WORDS.Add("NMBR");
			PRE_NUMBER_SKIP_WORDS.Add("NO");

			BOX_STOP_WORDS.Add("BX");
			BOX_STOP_WORDS.Add("BOX");

			nGramSynonymSets.Add(UNIGRAM_SYNONYMS);
			nGramSynonymSets.Add(BIGRAM_SYNONYMS);
			nGramSynonymSets.Add(TRIGRAM_SYNONYMS);
		}
		#endregion

		public static bool HasRuralRoute(string s)
		{
			bool ret = false;

			if (!String.IsNullOrEmpty(s))
			{
				// Splits on single spaces only, so doubled spaces give empty tokens, which the
				// route number search passes over.
				string[] tokens = s.Split(' ');
				ret = HasRuralRoute(tokens);
			}

			return ret;
		}

		public static bool HasRuralRoute(string[] tokens)
		{
			bool ret = false;

			RuralRoute ruralRoute = GetLongestRuralRoute(tokens);

			if (ruralRoute != null)
			{
				ret = true;
			}

			return ret;
		}

		public static RuralRoute GetRuralRoute(string s)
		{
			RuralRoute ruralRoute = null;

			if (!String.IsNullOrEmpty(s))
			{
				string[] tokens = s.Split(' ');
				ruralRoute = GetRuralRoute(tokens);
			}

			return ruralRoute;
		}

		public static RuralRoute GetRuralRoute(string[] tokens)
		{
			return GetLongestRuralRoute(tokens);
		}

		public static RuralRoute GetRuralRouteWithNumber(string s)
		{
			RuralRoute ruralRoute = null;

			if (!String.IsNullOrEmpty(s))
			{
				string[] tokens = s.Split(' ');
				ruralRoute = GetRuralRouteWithNumber(tokens);
			}

			return ruralRoute;
		}

		public static RuralRoute GetRuralRouteWithNumber(string[] tokens)
		{
			RuralRoute ret = null;
			
			try
			{
				ret = GetLongestRuralRoute(tokens);

				if (ret != null)
				{
					// Index just past the marker. For "RR 2 BOX 9" the match RR sits at 0 with one
					// token, so the scan begins at 1 and takes "2", giving end position 1 and two
					// tokens; in "RR NO BOX 9" it skips NO, reaches BOX and stops with no number.
					int matchEnd = ret.SourceStartPosition + ret.NumberOfTokens;

					if (matchEnd < tokens.Length)
					{
						for (int i = matchEnd; i < tokens.Length; i++)
						{
							// If we found a BOX,BX token before finding a number, then we are done
							if(BOX_STOP_WORDS.Contains(tokens[i]))
							{
								break;
							}

							// The first non-empty token that is not a skip word is taken as the
							// number, whether or not it is numeric.
							if (!String.IsNullOrEmpty(tokens[i]) && !(PRE_NUMBER_SKIP_WORDS.Contains(tokens[i])))
							{
								ret.HasRuralRouteNumber = true;
								ret.RuralRouteNumber = tokens[i];
								ret.SourceEndPosition = i;
                                // Only position and count are widened; Tokens still holds just the
                                // marker tokens.
                                ret.NumberOfTokens = ret.SourceEndPosition - ret.SourceStartPosition + 1;
								break;
							}
						}
					}
				}

			}
			catch (Exception e)
			{
				// Failures, including a null token array, surface as a plain Exception with this
				// prefix and the original as its inner exception.
				throw new Exception("Exception occurred in RuralRouteMatcher: " + e.Message, e);
			}

			return ret;
		}

		public static RuralRoute GetLongestRuralRoute(string s)
		{
			RuralRoute matchStreetSuffix = null;

			try
			{
				if (!String.IsNullOrEmpty(s))
				{
					string[] split = s.Split(' ');
					matchStreetSuffix = GetLongestRuralRoute(split);
				}
			}
			catch (Exception e)
			{
				throw new Exception("Exception occurred in RuralRouteMatcher: " + e.Message, e);
			}


			return matchStreetSuffix;
		}

		public static RuralRoute GetLongestRuralRoute(string[] tokens)
		{
			RuralRoute matchStreetSuffix = null;

			try
			{
				// An empty array yields null; a null array throws here and is wrapped below.
				if (tokens.Length > 0)
				{
					int longestLength = 0;

					for (int i = 0; i < nGramSynonymSets.Count; i++)
					{
						string[][] SynonymSet = (string[][])nGramSynonymSets[i];

						foreach (string[] TokensToMatch in SynonymSet)
						{
							// Any non-negative result is a match; only that one start index is
							// used for each synonym.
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
								RuralRoute m = new RuralRoute(source.ToString(), abbrv_ret.ToString());
								m.NumberOfTokens = TokensToMatch.Length;
								m.SourceStartPosition = matchStart;
								m.SourceEndPosition = matchStart + TokensToMatch.Length - 1;
								m.Tokens = new string[TokensToMatch.Length];

								Array.Copy(tokens, matchStart, m.Tokens, 0, TokensToMatch.Length);

								// The comparison is strictly greater, so a later candidate with
								// the same StringLength never replaces an earlier one; unigrams
								// are tried before bigrams.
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
				throw new Exception("Exception occurred in RuralRouteMatcher: " + e.Message, e);
			}

			return matchStreetSuffix;
		}
	}
	#endregion
}
