using System.Collections.Generic;

namespace BehaviorTree
{
    /// <summary>
    /// The named variables of one script owner (a talk, an agent, the console) and the evaluation
    /// of expressions against them (see VariableExprParser for the syntax).
    /// </summary>
    public class Blackboard
    {
        private Dictionary<string, IBVariable>[] scopes =
        {
            new Dictionary<string, IBVariable>(),   // LOCAL
            new Dictionary<string, IBVariable>(),   // REF
            new Dictionary<string, IBVariable>(),   // STATIC
        };

        public void SetVar(string name, IBVariable variable)
        {
            SetVar(E_VAR_SCOPE.LOCAL, name, variable);
        }

        /// <summary>
        /// Setting null removes the name from that scope.
        /// </summary>
        public void SetVar(E_VAR_SCOPE scope, string name, IBVariable variable)
        {
            if (variable == null)
            {
                scopes[(int)scope].Remove(name);
            }
            else
            {
                scopes[(int)scope][name] = variable;
            }
        }

        public void SetStaticVar(string name, IBVariable variable)
        {
            SetVar(E_VAR_SCOPE.STATIC, name, variable);
        }

        public void SetValueAsVar(string name, IBValue value)
        {
            SetVar(name, new PrimitiveVariable(value));
        }

        /// <summary>
        /// Removes a local or reference variable; static ones stay.
        /// </summary>
        public void UnsetVar(string name)
        {
            scopes[(int)E_VAR_SCOPE.LOCAL].Remove(name);
            scopes[(int)E_VAR_SCOPE.REF].Remove(name);
        }

        /// <summary>
        /// The variable of that name, looked up in LOCAL, REF then STATIC; null when unknown.
        /// </summary>
        public IBVariable GetVar(string name)
        {
            IBVariable variable;
            foreach (Dictionary<string, IBVariable> scope in scopes)
            {
                if (scope.TryGetValue(name, out variable))
                {
                    return variable;
                }
            }
            return null;
        }

        public void Clear()
        {
            foreach (Dictionary<string, IBVariable> scope in scopes)
            {
                scope.Clear();
            }
        }

        public void ClearLocals()
        {
            scopes[(int)E_VAR_SCOPE.LOCAL].Clear();
        }

        /// <summary>
        /// A copy of the name tables; the variables themselves are shared.
        /// </summary>
        public Blackboard Clone()
        {
            Blackboard clone = new Blackboard();
            for (int i = 0; i < scopes.Length; i++)
            {
                clone.scopes[i] = new Dictionary<string, IBVariable>(scopes[i]);
            }
            return clone;
        }

        public IBValue GetValueFromExpr(string expr)
        {
            return GetValueFromExpr(expr, (int)BaseType.Object);
        }

        /// <summary>
        /// The value of a whole expression converted to typeID; Const.Null when it does not convert.
        /// </summary>
        public IBValue GetValueFromExpr(string expr, int typeID)
        {
            VariableExprParser parser = new VariableExprParser();
            parser.Parse(expr, false);
            parser.ResolveVariableRef(this, expr);
            return parser.GetResolvedValue(typeID);
        }

        public IBValue GetReferenceFromExpr(string expr)
        {
            return GetValueFromExpr(expr);
        }

        public BoolValue GetBoolFromExpr(string expr)
        {
            return GetValueFromExpr(expr, (int)BaseType.Bool) as BoolValue;
        }

        public IntValue GetIntFromExpr(string expr)
        {
            return GetValueFromExpr(expr, (int)BaseType.Int) as IntValue;
        }

        public LongValue GetLongFromExpr(string expr)
        {
            return GetValueFromExpr(expr, (int)BaseType.Long) as LongValue;
        }

        /// <summary>
        /// Expands the "$" references in a text.
        /// </summary>
        public string GetStringFromExpr(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            VariableExprParser parser = new VariableExprParser();
            parser.Parse(text, true);
            parser.ResolveVariableRef(this, text);
            return parser.GetResolvedValue((int)BaseType.String).ToString();
        }

        /// <summary>
        /// Expands the text, then puts the given parameters in place of {0} to {4}; a null parameter
        /// leaves its placeholder.
        /// </summary>
        public string GetStringFromExpr(string text, string param1, string param2 = null, string param3 = null, string param4 = null, string param5 = null)
        {
            string result = GetStringFromExpr(text);
            if (result == null)
            {
                return result;
            }
            string[] parameters = { param1, param2, param3, param4, param5 };
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] != null)
                {
                    result = result.Replace("{" + i + "}", parameters[i]);
                }
            }
            return result;
        }
    }
}
