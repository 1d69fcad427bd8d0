using System;

public static class JaroWinklerDistance
{
    /// <summary>
    /// The distance is computed as 1 - proximity(),
    /// </summary>
    /// <param name="aString1">First String</param>
    /// <param name="aString2">Second String</param>
    /// <returns> The distance, between 0.0 and 1.0 inclusive </returns>
    public static double distance( String aString1, String aString2 )
    {
        return 1.0 - proximity(aString1, aString2);
    }

    /// <summary>
    /// The Jaro Winkler proximity is a measure of the similarity
    /// between two strings.  It is a normalized value between 0.0 and 1.0, a value of 1.0
    /// means the strings are equal and 0.0 if no characters match. The score is computed
    /// via the equation, using in order as many duplicates as possible:  
    /// 
    /// <para>dist =  (1/3 *( #matchingCharacters/lengthString1 + </para>
    /// <para>#matchingCharacters/lengthString2 + </para>
    /// <para>(#matchingCharacters - nTranspostions)/#matchingCharacters ) </para>
    /// 
    /// The Jaro Winkler metric gives more favourable ratings to strings that match from
    /// the beginning for a set prefix length.
    /// 
    /// </summary>
    /// <param name="aString1">First String</param>
    /// <param name="aString2">Second String</param>
    /// <returns>The proximity, between 0.0 and 1.0 inclusive </returns>
    public static Double proximity( String aString1, String aString2 ) {
        // Both arguments must be non-null; a null throws on Length.
        int tLen1 = aString1.Length;
            int tLen2 = aString2.Length;

            // quick short-circuit for an empty first string.
            if (tLen1 == 0)
                return tLen2 == 0 ? 1.0 : 0.0;

        // compute the search range for comparisons
        int tSearchRange = System.Math.Max(0, System.Math.Max(tLen1, tLen2)/2 - 1);

        // keep track of all characters within the string that are paired.
        bool[] tMatched1 = new bool[tLen1];
        for (int i = 0; i < tMatched1.Length; i++)
        {
            tMatched1[i] = false;
        }
        bool[] tMatched2 = new bool[tLen2];
        for (int i = 0; i < tMatched2.Length; i++)
        {
            tMatched2[i] = false;
        }

        // now find all of our matching characters.
        int numMatches = 0;
        // Greedy pass: each character of the first string takes the first unmatched equal
        // character of the second within the window, so each position pairs at most once.
        for (int i = 0; i < tLen1; i++) {
            int tStart = System.Math.Max(0, i - tSearchRange);
            int tEnd = System.Math.Min(i + tSearchRange + 1, tLen2);

            for (int j = tStart; j < tEnd; j++) {
                if (tMatched2[j])
                    continue;
                if (aString1[i] != aString2[j])
                    continue;

                tMatched1[i] = true;
                tMatched2[j] = true;
                ++numMatches;
                break;
            }
        }

        // in case we didn't match anything, we're done
        if (numMatches == 0) {
            return 0.0;
        }

        // index into string 2 of current character being compared
        int k = 0;

        // keeps track of how many transpositions we have
        int numTransposed = 0;

        // Walks the matched characters of both strings in order; k never runs past tLen2 because
        // both sides hold numMatches marked positions.
        for (int i = 0; i < tLen1; i++) {
            if (!tMatched1[i])
                continue;
            while (!tMatched2[k])
                ++k;
            if (aString1[i] != aString2[k])
                ++numTransposed;
            ++k;
        }

        // The default Jaro-Winkler distance is computed as
        int numTranspositions = numTransposed / 2;
        double numMatchesD = numMatches;
        // Example: "MARTHA" and "MARHTA" give 6 matches, 2 mismatches, 1 transposition: (1 + 1 +
        // 5/6) / 3 ≈ 0.944.
        double rawDistance = ((numMatchesD / tLen1) +
            (numMatchesD  / tLen2) +
            ((numMatchesD - numTranspositions) / numMatchesD)) / 3.0;

        // if the distance is not above our threshold
        // the prefix scaling doesn't apply so we're done
        if (rawDistance <= mWeightThreshold)
            return rawDistance;

        // now compute the prefix, maxing out at the specified length
        int tPrefixLength = System.Math.Min(mNumChars, System.Math.Min(aString1.Length, aString2.Length));
        int tPrefixMatch=0;
        while (tPrefixMatch < tPrefixLength && aString1[tPrefixMatch]== aString2[tPrefixMatch])
            ++tPrefixMatch;

        if (tPrefixMatch == 0)
    return rawDistance;

        // Each shared leading character, up to 4, closes a tenth of the remaining gap: 0.944 with
        // prefix 3 gives 0.944 + 0.3 × 0.056 ≈ 0.961.
        return rawDistance + 0.1 * tPrefixMatch * (1.0 - rawDistance);
    }

    /// Threshold above which the common prefix boosts the score.
    /// Set by default to 0.7.
    private readonly static double mWeightThreshold = 0.7;

    /// The maximum number of chars to acknowledge as being a 
    /// common prefix. Set by default to 4.
    private readonly static int mNumChars = 4;
}
