/*
 * Splits expression text into segments, each either fixed text with a ready value or a variable
 * reference made of a name plus property or method steps. Call order matters. Parse fills the list
 * and discards the previous one. ResolveVariableRef must then evaluate each reference against a
 * blackboard. GetResolvedValue finally combines the segments and converts the result to the
 * requested type. Method arguments stay as raw text until evaluation, when each is parsed and
 * resolved by a fresh parser, so nesting depth is limited only by the text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BehaviorTree
{
    /// <summary>
    /// Reads variable expressions of the blackboard. A reference is "$Name" followed by any number
    /// of ".Property" or ":Method(arg, ...)" steps ("." and ":" are interchangeable; a step with an
    /// argument list is a method call), e.g. "$Player.Name" or "$Logic:Not($Agent.IsActive)".
    /// Arguments are whole expressions themselves. A whole expression may leave out the "$" when it
    /// has at least one step and its name is a known variable ("Agent:CheckExistence(Occupy,8)");
    /// otherwise it is a literal: true, false, null, a number, a quoted or a bare string.
    /// In embedded mode the text is a template whose "$" references are replaced by their values.
    /// </summary>
    public class VariableExprParser
    {
        /// <summary>
        /// One link of a reference chain; the first step is always the variable name and has no
        /// argument list.
        /// </summary>
        class Step
        {
            public string name;
            public List<string> args;   // null for a property
        }

        /// <summary>
        /// A reference has a null value until it is resolved, and the value stays null if its
        /// variable is unknown. A literal has its value set at parse time.
        /// </summary>
        class Segment
        {
            public string text;         // the source text of the segment
            public bool isRef;
            /// <summary>
            /// Set when the source began with "$"; it decides whether an unknown variable is logged
            /// and whether it resolves to null or to its own text.
            /// </summary>
            public bool hasDollar;
            public List<Step> steps;
            public IBValue value;
        }

        /// <summary>
        /// Reused across Parse calls, so one parser holds one expression at a time.
        /// </summary>
        List<Segment> segments = new List<Segment>();

        public void Parse(string text, bool embedded)
        {
            segments.Clear();
            text = text ?? string.Empty;
            if (!embedded)
            {
                // Only whole-expression mode trims; a template keeps its surrounding spaces.
                string expr = text.Trim();
                int end;
                Segment whole = ReadRef(expr, 0, out end);
                // The whole text counts as one reference only if it reads to the end and either
                // starts with "$" or has a step. "Agent:Foo(1)" qualifies, while a bare "Agent"
                // falls through to a literal.
                if (whole != null && end == expr.Length && (whole.hasDollar || whole.steps.Count > 1))
                {
                    segments.Add(whole);
                    return;
                }
                // With no "$" the text is a single literal, e.g. "12" becomes IntValue 12. Text
                // such as "$A and $B" falls through to the template scan below.
                if (expr.IndexOf('$') < 0)
                {
                    segments.Add(new Segment { text = expr, value = ParseLiteral(expr) });
                    return;
                }
            }
            StringBuilder literal = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                int end = i;
                // A reference can start only at "$", and only if a name follows. In "cost $5",
                // "$5" stays as literal text because a digit cannot start a name.
                Segment reference = text[i] == '$' ? ReadRef(text, i, out end) : null;
                if (reference == null)
                {
                    literal.Append(text[i++]);
                    continue;
                }
                // The pending literal is flushed first so that segments keep their source order.
                AddLiteral(literal);
                segments.Add(reference);
                i = end;
            }
            AddLiteral(literal);
        }

        /// <summary>
        /// The text argument is used only in warnings. Calling this again overwrites earlier
        /// results, so changed blackboard values are picked up.
        /// </summary>
        public void ResolveVariableRef(Blackboard blackboard, string text)
        {
            foreach (Segment segment in segments)
            {
                if (segment.isRef)
                {
                    segment.value = Evaluate(blackboard, segment, text);
                }
            }
        }

        /// <summary>
        /// A lone segment keeps its own value; several are joined as a string. An unknown "$"
        /// reference is null alone and stays as written inside a template.
        /// </summary>
        public IBValue GetResolvedValue(int typeID)
        {
            if (segments.Count == 0)
            {
                // Only an empty template leaves no segments; empty whole-expression text still
                // yields one literal segment.
                return Const.EmptyString.ConvertTo(typeID);
            }
            if (segments.Count == 1)
            {
                Segment only = segments[0];
                // An unresolved lone reference becomes Const.Null when written with "$", or else
                // its own source text, such as "Agent:Foo(1)".
                return (only.value ?? (only.hasDollar ? (IBValue)Const.Null : new StringValue(only.text))).ConvertTo(typeID);
            }
            StringBuilder joined = new StringBuilder();
            foreach (Segment segment in segments)
            {
                // An unresolved reference inside a template keeps its source text, so "Hi $Who"
                // stays unchanged when Who is unknown.
                joined.Append(segment.value != null ? segment.value.ToString() : segment.text);
            }
            return new StringValue(joined.ToString()).ConvertTo(typeID);
        }

        void AddLiteral(StringBuilder literal)
        {
            if (literal.Length > 0)
            {
                // Template literals stay strings and are not parsed; clearing the builder lets it
                // collect the next run.
                segments.Add(new Segment { text = literal.ToString(), value = new StringValue(literal.ToString()) });
                literal.Length = 0;
            }
        }

        /// <summary>
        /// Starts from the named variable and applies each step to the previous result. A missing
        /// property or a failed call yields Const.Null and the walk continues. Null is returned
        /// only when the variable itself is missing.
        /// </summary>
        static IBValue Evaluate(Blackboard blackboard, Segment segment, string source)
        {
            IBVariable variable = blackboard.GetVar(segment.steps[0].name);
            if (variable == null)
            {
                // Bare names are only guessed to be references, so only an unknown "$" name is
                // logged.
                if (segment.hasDollar)
                {
                    QCon.LogWarning("[Blackboard] Unknown variable $" + segment.steps[0].name + " in: " + source);
                }
                return null;
            }
            // A variable holding null becomes Const.Null so that the next step can still call
            // GetReference on it.
            IBValue current = variable.GetValue() ?? Const.Null;
            for (int i = 1; i < segment.steps.Count; i++)
            {
                Step step = segment.steps[i];
                IBVariable target = current.GetReference();
                if (step.args == null)
                {
                    current = target.GetProperty(step.name) ?? Const.Null;
                    continue;
                }
                IBValue[] parameters = new IBValue[step.args.Count];
                for (int a = 0; a < parameters.Length; a++)
                {
                    // Each argument is treated as a whole expression. In
                    // Agent:CheckExistence(Occupy,8), "Occupy" becomes the string "Occupy", "8"
                    // becomes IntValue 8, and "$Agent.IsActive" is looked up. The Object target
                    // keeps each value's own type.
                    VariableExprParser argParser = new VariableExprParser();
                    argParser.Parse(step.args[a], false);
                    argParser.ResolveVariableRef(blackboard, source);
                    parameters[a] = argParser.GetResolvedValue((int)BaseType.Object);
                }
                IBValue returnVal = Const.Null;
                MethodResult result = target.CallMethod(blackboard, step.name, ref returnVal, parameters);
                if (result != MethodResult.OK)
                {
                    // A failed call is logged with its result code. returnVal keeps whatever the
                    // call left in it, Const.Null by default.
                    QCon.LogWarning("[Blackboard] " + result + " calling " + step.name + " in: " + source);
                }
                current = returnVal ?? Const.Null;
            }
            return current;
        }

        static IBValue ParseLiteral(string text)
        {
            // Quotes are removed only when the first and last characters are the same quote mark:
            // "'abc'" gives abc, while "\"abc'" stays as written.
            if (text.Length >= 2 && (text[0] == '"' || text[0] == '\'') && text[text.Length - 1] == text[0])
            {
                return new StringValue(text.Substring(1, text.Length - 2));
            }
            // Keywords ignore case, so "TRUE" and "Null" are recognised.
            switch (text.ToLowerInvariant())
            {
                case "true": return Const.True;
                case "false": return Const.False;
                case "null": return Const.Null;
            }
            int intValue;
            long longValue;
            float floatValue;
            // "12" gives int, "3000000000" gives long, and "1.5" gives float. "1e3" stays a string
            // because the float parse runs only when the text contains a dot.
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
            {
                return new IntValue(intValue);
            }
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue))
            {
                return new LongValue(longValue);
            }
            if (text.IndexOf('.') >= 0 && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
            {
                return new FloatValue(floatValue);
            }
            return new StringValue(text);
        }

        static bool IsNameStart(string text, int i)
        {
            // Names start with a letter or underscore; digits may follow.
            return i < text.Length && (char.IsLetter(text[i]) || text[i] == '_');
        }

        static int ReadName(string text, int i)
        {
            while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// Reads a reference starting at start (with or without "$"); null when there is none.
        /// </summary>
        static Segment ReadRef(string text, int start, out int end)
        {
            // end stays at start whenever null is returned.
            end = start;
            int i = start;
            bool hasDollar = i < text.Length && text[i] == '$';
            if (hasDollar)
            {
                i++;
            }
            if (!IsNameStart(text, i))
            {
                return null;
            }
            int nameEnd = ReadName(text, i);
            List<Step> steps = new List<Step> { new Step { name = text.Substring(i, nameEnd - i) } };
            i = nameEnd;
            // A separator starts a step only when a name follows it, so "$A." ends before the dot
            // and the dot stays literal.
            while (i < text.Length && (text[i] == '.' || text[i] == ':') && IsNameStart(text, i + 1))
            {
                nameEnd = ReadName(text, i + 1);
                Step step = new Step { name = text.Substring(i + 1, nameEnd - i - 1) };
                i = nameEnd;
                // A "(" right after the step name makes it a method call, whichever separator came
                // before.
                if (i < text.Length && text[i] == '(')
                {
                    int close;
                    step.args = SplitArgs(text, i, out close);
                    if (step.args == null)
                    {
                        // An unclosed argument list rejects the whole reference; in a template,
                        // the "$" then becomes literal and scanning resumes at the next character.
                        return null;
                    }
                    i = close + 1;
                }
                steps.Add(step);
            }
            end = i;
            // Keeps the exact source span, "$" included, for output when the reference cannot be
            // resolved.
            return new Segment { text = text.Substring(start, i - start), isRef = true, hasDollar = hasDollar, steps = steps };
        }

        /// <summary>
        /// Splits the argument list that opens at text[open] on its top-level commas, minding
        /// nested brackets and quotes; null when the list is not closed.
        /// </summary>
        static List<string> SplitArgs(string text, int open, out int close)
        {
            // depth counts brackets nested inside an argument, and quote holds the open quote
            // character while inside a quoted run.
            List<string> args = new List<string>();
            int depth = 0;
            char quote = '\0';
            int argStart = open + 1;
            for (int i = open + 1; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    // Inside quotes, brackets and commas are ordinary characters until the same
                    // quote mark closes the run.
                    if (c == quote) quote = '\0';
                }
                else if (c == '"' || c == '\'') quote = c;
                else if (c == '(') depth++;
                else if (c == ')' && depth > 0) depth--;
                else if ((c == ',' || c == ')') && depth == 0)
                {
                    // Arguments are trimmed, so "(a, b)" yields "a" and "b".
                    string arg = text.Substring(argStart, i - argStart).Trim();
                    // "()" yields no arguments, while "(a,)" yields "a" and an empty string, and
                    // "(,)" yields two empty strings.
                    if (arg.Length > 0 || c == ',' || args.Count > 0)
                    {
                        args.Add(arg);
                    }
                    argStart = i + 1;
                    if (c == ')')
                    {
                        close = i;
                        return args;
                    }
                }
            }
            // The list never closed; close is set to the end of the text only because out
            // parameters need a value.
            close = text.Length;
            return null;
        }
    }
}
