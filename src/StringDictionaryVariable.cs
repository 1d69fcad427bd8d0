/*
 * Serves UI text to the blackboard. Any property name is looked up as a UI string key. CallMethod
 * adds color tags, appends grammatical particles chosen by whether the word ends in a final
 * consonant, and swaps in first-person pronouns when an avatar ID matches the local avatar's. It
 * also tests for emptiness and concatenates values. Particles and pronouns all come from
 * StringUtil.GetUIString lookups, so their text lives in the UI string tables rather than here.
 */
using BehaviorTree;
using System.Text;
using System.Collections.Specialized;

public class StringDictionaryVariable : BlackboardVariableBase
{
    public StringDictionaryVariable() : base(BehaviorTree.BComplexType.StringDictionary)
    {
    }

    public override IBValue GetProperty(string property)
    {
        // Empty is checked first, so it yields Const.EmptyString instead of being looked up as a
        // key.
        if(property == "Empty")
        {
            return Const.EmptyString;
        }

        // Every other name is taken as a UI string key, so GetProperty never reaches
        // base.GetProperty.
        var value = StringUtil.GetUIString(property);
        return new StringValue(value);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        if(method == "Color")
        {
            if (parameters.Length == 2)
            {
                // Parameter order is text then color: Color("Hi", "ff0000") gives "[ff0000]Hi[-]".
                returnVal = new StringValue("[" + parameters[1].ToString() + "]" + parameters[0].ToString() + "[-]");
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "ToSubject")
        {
            if (parameters.Length == 1)
            {
                string value = parameters[0].ToString();
                string pronun = string.Empty;
                // The consonant test runs on the text returned by GetPureLetterString rather than
                // on the raw value. Words that pass take Particle_Subject_1; others take
                // Particle_Subject_2.
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronun = StringUtil.GetUIString("Particle_Subject_1");
                }
                else
                {
                    pronun = StringUtil.GetUIString("Particle_Subject_2");
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            else if(parameters.Length > 1)
            {
                string value = parameters[0].ToString();
                long avatarID = GetLong(parameters[1]).Value;
                // For the local avatar the name is replaced by the Pronoun_1P_2 string, and the
                // particle is then chosen from that pronoun, not from the original name.
                if(avatarID == ManagerBase<DataManager>.Instance.GetMyAvatarID())
                {
                    value = StringUtil.GetUIString("Pronoun_1P_2");
                }
                string pronun = string.Empty;
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronun = StringUtil.GetUIString("Particle_Subject_1");
                }
                else
                {
                    pronun = StringUtil.GetUIString("Particle_Subject_2");
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "ToObject")
        {
            if (parameters.Length == 1)
            {
                string value = parameters[0].ToString();
                string pronun = string.Empty;
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronun = StringUtil.GetUIString("Particle_Object_1");
                }
                else
                {
                    pronun = StringUtil.GetUIString("Particle_Object_2");
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            else if(parameters.Length > 1)
            {
                string value = parameters[0].ToString();
                long avatarID = GetLong(parameters[1]).Value;
                if(avatarID == ManagerBase<DataManager>.Instance.GetMyAvatarID())
                {
                    // The object form substitutes Pronoun_1P_1, whereas the subject form uses
                    // Pronoun_1P_2.
                    value = StringUtil.GetUIString("Pronoun_1P_1");
                }
                string pronun = string.Empty;
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronun = StringUtil.GetUIString("Particle_Object_1");
                }
                else
                {
                    pronun = StringUtil.GetUIString("Particle_Object_2");
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "ToPossessive")
        {
            if (parameters.Length == 1)
            {
                string value = parameters[0].ToString();
                // The possessive particle is the same whatever the word's ending, so no consonant
                // test is made.
                string pronun = StringUtil.GetUIString("Particle_Possesive");
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            else if(parameters.Length > 1)
            {
                string value = parameters[0].ToString();
                long avatarID = GetLong(parameters[1]).Value;
                string pronun = StringUtil.GetUIString("Particle_Possesive");
                // An optional third parameter marks the word as the last one; it defaults to false
                // when absent.
                bool lastWord = parameters.Length > 2 ? GetBool(parameters[2]).Value : false;
                if(avatarID == ManagerBase<DataManager>.Instance.GetMyAvatarID())
                {
                    // As the last word, the local avatar gets Pronoun_1P_2 with no particle;
                    // otherwise it gets Pronoun_1P_1 followed by the possessive particle. For
                    // other avatars the third parameter has no effect.
                    if(lastWord) // 是最后一个字
                    {
                        value = StringUtil.GetUIString("Pronoun_1P_2");
                        pronun = string.Empty;
                    }
                    else
                    {
                        value = StringUtil.GetUIString("Pronoun_1P_1");
                    }
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "ToPredicative")
        {
            if (parameters.Length == 1)
            {
                string value = parameters[0].ToString();
                string pronun = string.Empty;
                // A particle is appended only after a final consonant; otherwise the value is
                // returned unchanged.
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronun = StringUtil.GetUIString("Particle_Predicative");
                }
                returnVal = new StringValue(value + pronun);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "ToConjunctive")
        {
            if(parameters.Length == 1)
            {
                string value = parameters[0].ToString();
                string pronciation = string.Empty;
                if(StringUtil.HasFinalConsonant(StringUtil.GetPureLetterString(value)))
                {
                    pronciation = StringUtil.GetUIString("Particle_Conjunctive_1");
                }
                else
                {
                    pronciation = StringUtil.GetUIString("Particle_Conjunctive_2");
                }
                returnVal = new StringValue(value + pronciation);
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "IsEmpty")
        {
            if (parameters.Length == 1)
            {
                IBValue converted = parameters[0].ConvertTo(BehaviorTree.BValueType.String);
                // A value that ConvertTo turns into NullValue counts as empty, as does a null or
                // zero-length string.
                if(converted is NullValue)
                {
                    returnVal = Const.True;
                }
                else
                {
                    returnVal = string.IsNullOrEmpty((converted as StringValue).Value) ? Const.True : Const.False;
                }
                return MethodResult.OK;
            }
            returnVal = Const.Null;
            return MethodResult.ParamMiss;
        }
        else if(method == "Concat")
        {
            // Accepts any number of parameters, so Concat() gives an empty string and this method
            // never returns ParamMiss; Concat("a", "b") gives "ab".
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < parameters.Length; ++i)
            {
                sb.Append(parameters[i].ToString());
            }
            returnVal = new StringValue(sb.ToString());
            return MethodResult.OK;
        }

        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
