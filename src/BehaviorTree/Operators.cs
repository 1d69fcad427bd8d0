/*
 * Evaluates equality, numeric ordering, and addition or subtraction for expression operands. Each
 * method returns OK for a true or successful outcome, Fail for a false one, and TypeError when the
 * operands don't fit; on TypeError, errorMessage is set to the expression text plus both operands.
 * Equality and addition rely on BValue.ConvertTo to bring both sides to one type. Ordering parses
 * two strings as doubles with the invariant culture. None of these methods read the blackboard
 * argument.
 */
using System.Globalization;

namespace BehaviorTree
{
    /// <summary>
    /// Comparisons and arithmetic shared by the script variables. TypeError means the operands
    /// cannot be compared or added; errorMessage then says which expression failed.
    /// </summary>
    public static class Operators
    {
        public enum OpResult { OK, Fail, TypeError }

        public enum CompareOp { Greater, GreaterOrEqual, Less, LessOrEqual }

        /// <summary>
        /// Primitives compare after converting the second operand to the type of the first, so 1,
        /// "1" and 1.0 are equal to an int 1; variable objects compare by reference.
        /// </summary>
        public static OpResult AreEqual(Blackboard blackboard, IBValue lhs, IBValue rhs, string expr, ref string errorMessage)
        {
            // If either side is not a primitive, the two must be the very same object; a primitive
            // against a non-primitive always fails.
            if (!(lhs is BValue) || !(rhs is BValue))
            {
                return lhs == rhs ? OpResult.OK : OpResult.Fail;
            }
            // The left operand decides the type. For int 1 == "1", "1" becomes IntValue 1 and the
            // test passes; for "1.0" == 1, the 1 becomes the string "1" and the test fails.
            IBValue converted = rhs.ConvertTo(lhs.GetTypeID());
            if (converted is NullValue)
            {
                errorMessage = expr + ": cannot compare " + lhs + " with " + rhs;
                return OpResult.TypeError;
            }
            if (lhs is FloatValue)
            {
                // Floats compare as numbers, so their text forms need not match.
                return ((FloatValue)lhs).Value == ((FloatValue)converted).Value ? OpResult.OK : OpResult.Fail;
            }
            // Other primitives compare by invariant text. For example, long 12 against "12"
            // converts the string to LongValue 12, and both sides print "12".
            return lhs.ToString() == converted.ToString() ? OpResult.OK : OpResult.Fail;
        }

        /// <summary>
        /// Both operands arrive as text and compare numerically, so "10" &gt; "9" holds, unlike a
        /// text comparison; any text that is not a number is a TypeError.
        /// </summary>
        public static OpResult CompareNumber(Blackboard blackboard, string lhs, string rhs, CompareOp op, string expr, ref string errorMessage)
        {
            double a, b;
            if (!double.TryParse(lhs, NumberStyles.Float, CultureInfo.InvariantCulture, out a) ||
                !double.TryParse(rhs, NumberStyles.Float, CultureInfo.InvariantCulture, out b))
            {
                errorMessage = expr + ": not numbers: " + lhs + ", " + rhs;
                return OpResult.TypeError;
            }
            bool holds;
            switch (op)
            {
                case CompareOp.Greater: holds = a > b; break;
                case CompareOp.GreaterOrEqual: holds = a >= b; break;
                case CompareOp.Less: holds = a < b; break;
                // The default branch covers LessOrEqual, the only value not matched above.
                default: holds = a <= b; break;
            }
            return holds ? OpResult.OK : OpResult.Fail;
        }

        /// <summary>
        /// lhs + sign * rhs in the wider of the operand types (int, long, float); numeric strings
        /// count as their number.
        /// </summary>
        public static OpResult AddNumber(Blackboard blackboard, IBValue lhs, IBValue rhs, int sign, out IBValue result, string expr, ref string errorMessage)
        {
            // NumberType gives Int, Long or Float for numbers and numeric strings, and -1 for
            // anything else.
            int lhsType = NumberType(lhs);
            int rhsType = NumberType(rhs);
            // Taking the larger ID as the common type relies on BaseType numbering Int, Long and
            // Float in increasing order; a -1 never wins this comparison unless both sides are -1.
            int type = System.Math.Max(lhsType, rhsType);
            result = Const.Null;
            if (lhsType < 0 || rhsType < 0)
            {
                errorMessage = expr + ": not numbers: " + lhs + ", " + rhs;
                return OpResult.TypeError;
            }
            switch ((BaseType)type)
            {
                case BaseType.Int:
                    // Both sides are converted to the common type first. For "5" plus int 3, "5"
                    // parses to IntValue 5 and the result is 8; with sign -1 the result is 2.
                    result = new IntValue(((IntValue)lhs.ConvertTo(type)).Value + sign * ((IntValue)rhs.ConvertTo(type)).Value);
                    break;
                case BaseType.Long:
                    result = new LongValue(((LongValue)lhs.ConvertTo(type)).Value + sign * ((LongValue)rhs.ConvertTo(type)).Value);
                    break;
                default:
                    // The Float branch covers mixed widths, so int 1 plus float 0.5 becomes 1.5.
                    result = new FloatValue(((FloatValue)lhs.ConvertTo(type)).Value + sign * ((FloatValue)rhs.ConvertTo(type)).Value);
                    break;
            }
            return OpResult.OK;
        }

        /// <summary>
        /// Only strings are parsed here: another non-number passes null text, which every TryParse
        /// rejects. "12" gives Int, "3000000000" gives Long, "2.5" gives Float, and "abc" gives -1.
        /// </summary>
        static int NumberType(IBValue value)
        {
            int type = value.GetTypeID();
            if (type == (int)BaseType.Int || type == (int)BaseType.Long || type == (int)BaseType.Float)
            {
                return type;
            }
            string text = value is StringValue ? value.ToString() : null;
            int i;
            long l;
            double d;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return (int)BaseType.Int;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return (int)BaseType.Long;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)BaseType.Float;
            return -1;
        }
    }
}
