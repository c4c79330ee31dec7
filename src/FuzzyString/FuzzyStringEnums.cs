/*
 * Options and tolerance levels for choosing a fuzzy string comparison method.
 */
namespace FuzzyString
{
	public enum FuzzyStringComparisonOptions
	{
		UseHammingDistance,
		UseJaccardDistance,
		UseJaroDistance,
		UseJaroWinklerDistance,
		UseLevenshteinDistance,
		UseLongestCommonSubsequence,
		UseLongestCommonSubstring,
		UseNormalizedLevenshteinDistance,
		UseOverlapCoefficient,
		UseRatcliffObershelpSimilarity,
		UseSorensenDiceDistance,
		UseTanimotoCoefficient,
		/// <summary>
		/// The enum is not marked Flags, so CaseSensitive is simply value 12 and not a combinable
		/// bit.
		/// </summary>
		CaseSensitive
	}

	public enum FuzzyStringComparisonTolerance
	{
		Strong,
		Normal,
		Weak,
		Manual
	}		
}
