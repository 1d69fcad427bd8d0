/*
 * Drives the blackboard's expression strings: "$" lookups with member access, calls written as
 * Name:Method(...), text with {n} placeholders, unknown names, local and reference scopes, and
 * comma-separated event parameters. Each test starts from its own NewBoard, so no state is shared.
 */
using BehaviorTree;
using Xunit;

public class BehaviorTreeTests
{
    static Blackboard NewBoard()
    {
        Blackboard board = new Blackboard();
        board.SetStaticVar("Logic", new LogicVariable());
        board.SetStaticVar("Pair", new TupleVariable(new IntValue(7), new StringValue("Ann")));
        board.SetValueAsVar("Name", new StringValue("Ann"));
        board.SetValueAsVar("Count", new IntValue(7));
        return board;
    }

    [Fact]
    public void ExpressionsCallScriptVariables()
    {
        Blackboard board = NewBoard();
        Assert.Equal("Ann", board.GetStringFromExpr("$Pair.Item2"));
        Assert.IsType<NullValue>(board.GetValueFromExpr("$Pair.Item3"));
        Assert.Same(Const.True, board.GetBoolFromExpr("$Logic:And($Logic.Not(false), true)"));
        // Without "$" the call still resolves because Logic is a board variable, and the int 7
        // equals the string "7".
        Assert.Same(Const.True, board.GetBoolFromExpr("Logic:AreEqual($Pair.Item1, \"7\")"));
        // Numbers compare as numbers, not as text.
        Assert.Same(Const.False, board.GetBoolFromExpr("$Logic:Greater(7, 10)"));
        // Trace: $Name becomes Ann and {0} takes the extra argument "7", while {1} has no argument
        // and stays as written.
        Assert.Equal("Hello Ann, you have 7. {1}", board.GetStringFromExpr("Hello $Name, you have {0}. {1}", "7"));
    }

    [Fact]
    public void UnknownVariableIsNullAndStaysInText()
    {
        Blackboard board = NewBoard();
        Assert.IsType<NullValue>(board.GetValueFromExpr("$Nobody.Name"));
        Assert.Null(board.GetBoolFromExpr("$Nobody"));
        Assert.Equal("Hi $Nobody!", board.GetStringFromExpr("Hi $Nobody!"));
        // Without "$" an unknown name is plain text.
        Assert.Equal("Seq:Intro", board.GetValueFromExpr("Seq:Intro").ToString());
    }

    [Fact]
    public void LocalsClearButReferencesStay()
    {
        Blackboard board = NewBoard();
        board.SetVar(E_VAR_SCOPE.REF, "Target", new PrimitiveVariable(new IntValue(3)));
        Blackboard copy = board.Clone();
        // The clone was taken before ClearLocals and still holds Name, so Clone copies the locals
        // rather than sharing them; the REF variable Target survives the clear.
        board.ClearLocals();
        Assert.IsType<NullValue>(board.GetValueFromExpr("$Name"));
        Assert.Equal(3, board.GetIntFromExpr("$Target").Value);
        Assert.Equal("Ann", copy.GetStringFromExpr("$Name"));
    }

    [Fact]
    public void EventParametersAreExpressions()
    {
        // The string splits at commas and each part is read as an expression, so "$Count" gives 7
        // and " abc" comes back trimmed; an index past the end gives an empty string.
        EventParam param = new EventParam("$Count, abc", NewBoard());
        Assert.Equal(7, param.GetInt(0));
        Assert.Equal("abc", param.GetString(1));
        Assert.Equal(string.Empty, param.GetString(2));
    }
}
