/*
 * Folds a list of 64-bit IDs into one checksum that depends on order: it starts from the count,
 * and each step multiplies by 31 and adds the next ID.
 */
using System;
using System.Collections.Generic;

namespace QuavaRix
{
    public static class FacebookFriendListChecksumCalc
    {
        public static Int64 CalcChecksum(List<Int64> FacebookFriendList)
        {
            Int64 result = FacebookFriendList.Count;
            
            for (int i = 0; i < FacebookFriendList.Count; i++)
                result = (result * 31 + FacebookFriendList[i]);
            
            return result;
        }
    }
}
