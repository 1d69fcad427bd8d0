/*
 * Loads one small dialog resource from XML and drives DialogExecutor.Run one step a call on the
 * same context, checking the FlowControl each step returns. A Say returns its node, WaitForSignal
 * stops until OnWaitForSignal answers true, and Choose leaves a pending node with its labels and
 * target IDs. A trigger waits on OnWait, returns its event, then finishes on its Continue, and a
 * handler that throws ends the run with its message.
 */
using BehaviorTree;
using Talkative;
using Xunit;

public class DialogTests
{
    const string Xml = @"<Dialogs>
  <Trigger Priority='5' Count='1'>
    <Wait Event='CharacterEvent'/>
    <Event ID='REQ_Sys_Test' Param='1'/>
    <Continue RefID='Hello'/>
  </Trigger>
  <Dialog ID='Hello' Speaker='0'>
    <Seq>
      <Say Text='Hi $Name'/>
      <WaitForSignal/>
      <Choose Text='Stay?'>
        <Option Label='Yes' RefID='Yes'/>
        <Option Label='No' DisableIf='true'/>
      </Choose>
    </Seq>
    <Seq ID='Yes'><Say Text='Good'/></Seq>
  </Dialog>
</Dialogs>";

    static DialogResource Load()
    {
        return new DialogResource(Xml);
    }

    [Fact]
    public void TalkSaysWaitsAndChooses()
    {
        DialogResource resource = Load();
        Node dialog = DialogExecutor.FindNode(resource.Root, "Hello");
        DialogContext context = DialogExecutor.CreateContext(dialog.Children[0]);
        context.Blackboard.SetValueAsVar("Name", new StringValue("Ann"));
        bool signal = false;
        context.OnWaitForSignal = (c, node) => signal;

        Assert.Equal(FlowControl.Return, DialogExecutor.Run(context));
        Assert.Equal("Hi Ann", context.Blackboard.GetStringFromExpr(((SayNode)context.ReturnedNode).Text));
        // Run stops while the callback returns false; once it turns true the next Run goes on to
        // the Choose.
        Assert.Equal(FlowControl.Stop, DialogExecutor.Run(context));
        signal = true;
        Assert.Equal(FlowControl.Pending, DialogExecutor.Run(context));
        ChooseNode choose = (ChooseNode)context.PendingNode;
        Assert.Equal(new[] { "Yes", "No" }, choose.Labels);
        // The No option has no RefID, so its slot in RefIDs is null.
        Assert.Null(choose.RefIDs[1]);

        // The chosen branch runs in a new context built from the Seq whose ID matches the option's
        // RefID.
        context = DialogExecutor.CreateContext(DialogExecutor.FindNode(resource.Root, choose.RefIDs[0]));
        Assert.Equal(FlowControl.Return, DialogExecutor.Run(context));
        Assert.Equal("Good", ((SayNode)context.ReturnedNode).Text);
        Assert.Equal(FlowControl.Pending, DialogExecutor.Run(context));
        Assert.Null(context.PendingNode);
    }

    [Fact]
    public void TriggerWaitsThenFiresItsEventAndContinues()
    {
        TriggerNode trigger = Load().Triggers[0];
        DialogContext context = DialogExecutor.CreateContext(trigger);
        bool matched = false;
        context.OnWait = (c, node) => matched;

        Assert.Equal(FlowControl.Wait, DialogExecutor.Run(context));
        matched = true;
        Assert.Equal(FlowControl.Continue, DialogExecutor.Run(context));
        Assert.Equal("REQ_Sys_Test", ((EventNode)context.ReturnedNode).ID);
        Assert.Equal(FlowControl.Finish, DialogExecutor.Run(context));
        Assert.Equal("Hello", ((ContinueNode)context.PendingNode).RefID);

        DialogTriggerStatus status = new DialogTriggerStatus(trigger);
        Assert.Equal(EventBits.CharacterEvent, status.EventBitMask);
        Assert.True(status.CanTrigger());
        // After one SetTriggered the trigger, which the XML gives Count='1', can no longer fire.
        status.SetTriggered();
        Assert.False(status.CanTrigger());
    }

    [Fact]
    public void FailingHandlerEndsTalkWithException()
    {
        Node dialog = DialogExecutor.FindNode(Load().Root, "Hello");
        DialogContext context = DialogExecutor.CreateContext(dialog.Children[0]);
        context.OnWaitForSignal = (c, node) => throw new System.InvalidOperationException("no widget");
        // This first Run returns at the Say; the second reaches WaitForSignal, whose handler
        // throws.
        DialogExecutor.Run(context);
        Assert.Equal(FlowControl.ThrowException, DialogExecutor.Run(context));
        Assert.Equal("no widget", context.message);
    }
}
