/*
 * Reads the device-capability opt-out table and sets the static flag of a handled capability when
 * its row matches the running device, then logs the flag. Each row holds up to three conditions
 * that compare a SystemInfo value with the row's text. IsMatched reads and lowercases the device
 * value, and IsMatchedNumber handles the ordering tests. Nothing here sets a flag back to false,
 * so a flag is meaningful only after Initialize has run.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public static class DeviceCapOptOut
{
    public static bool VertexTextureFetch { get; set; }
   
    public static void Initialize()
    {
        var capabilities = BlueprintStorage.Instance.Tables.DeviceCapOptOut.Records;
        foreach (var cap in capabilities)
        {
            // A row whose first target is None never matches, even if later conditions are set,
            // because those checks need matched to be true already.
            var matched = false;
            if (cap.Value.MatchTarget1 != MatchTarget.None)
            {
                matched = IsMatched(cap.Value.MatchTarget1, cap.Value.MatchValue1, cap.Value.MatchOp1);
            }

            // Conditions combine as AND: each later check runs only while the earlier ones have
            // passed, and a None target skips its check.
            if (cap.Value.MatchTarget2 != MatchTarget.None && matched)
            {
                matched = IsMatched(cap.Value.MatchTarget2, cap.Value.MatchValue2, cap.Value.MatchOp2);
            }

            if (cap.Value.MatchTarget3 != MatchTarget.None && matched)
            {
                matched = IsMatched(cap.Value.MatchTarget3, cap.Value.MatchValue3, cap.Value.MatchOp3);
            }

            if (matched)
            {
                switch (cap.Value.Capability)
                {
                    case DeviceCapabilityType.VertexTextureFetch:
                        VertexTextureFetch = true;
                        break;
                }
            }
        }

        Print();
    }

    private static bool IsMatched(MatchTarget target, string value, MatchOperation op)
    {
        var text = string.Empty;
        // Both sides are lowercased, so the text tests ignore case.
        value = value.ToLower();

        switch (target)
        {
            case MatchTarget.OperatingSystem:
                text = SystemInfo.operatingSystem.ToLower();
                break;
            case MatchTarget.DeviceModel:
                text = SystemInfo.deviceModel.ToLower();
                break;
            case MatchTarget.GraphicDeviceName:
                text = SystemInfo.graphicsDeviceName.ToLower();
                break;
            case MatchTarget.GraphicShaderLevel:
                text = SystemInfo.graphicsShaderLevel.ToString();
                break;
        }

        // With no recognised target, text stays empty, so Equals passes only for an empty value.
        switch (op)
        {
            case MatchOperation.Equals:
                return text == value;
            case MatchOperation.Contains:
                return text.Contains(value);
            case MatchOperation.StartsWith:
                return text.StartsWith(value);
            case MatchOperation.Greater:
            case MatchOperation.GreaterOrEquals:
            case MatchOperation.Less:
            case MatchOperation.LessOrEquals:
                return IsMatchedNumber(text, value, op);
        }

        return false;
    }
    
    private static bool IsMatchedNumber(string v1, string v2, MatchOperation op)
    {
        var int1 = 0;
        var int2 = 0;

        // If either side fails to parse, the test is false. For example, shader level 35 against
        // "30" with GreaterOrEquals gives 35 >= 30, which is true.
        if (!int.TryParse(v1, out int1))
        {
            return false;
        }

        if (!int.TryParse(v2, out int2))
        {
            return false;
        }

        switch (op)
        {
            case MatchOperation.Greater:
                return int1 > int2;
            case MatchOperation.GreaterOrEquals:
                return int1 >= int2;
            case MatchOperation.Less:
                return int1 < int2;
            case MatchOperation.LessOrEquals:
                return int1 <= int2;
        }

        return false;
    }

    private static void Print()
    {
        Debug.Log("VertexTextureFetch = " + VertexTextureFetch);
    }
}
