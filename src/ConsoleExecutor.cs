/*
 * Turns typed command lines into calls on registered commands. Execute splits the line and strips
 * spaces from the first token, and FindBestCommand picks the registered command whose name is
 * closest by Jaro-Winkler proximity. The remaining tokens and the blackboard are passed to that
 * command in an EventParam. Failed results and thrown exceptions are reported through
 * DevCon.LogError, followed by the command's usage. The blackboard holds whatever
 * SetStaticVariables last stored, and Reset and Add manage the command list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsoleExecutor
{
    static System.Comparison<CandidateCommand> cvi;

    List<IConsoleCommand> commands = new List<IConsoleCommand>();
    BehaviorTree.Blackboard blackboard = new BehaviorTree.Blackboard();
    
    public BehaviorTree.Blackboard Blackboard
    {
        get { return blackboard; }
    }

    public ConsoleExecutor()
    {
    }

    /// <summary>
    /// The blackboard is cleared before storing, so values from earlier runs are dropped; World,
    /// Town, Player and MyAvatar are added only when the town scene is loaded and configured.
    /// </summary>
    public void SetStaticVariables()
    {
        blackboard.Clear();
        blackboard.SetStaticVar("NpcRef", new NpcRefVariable());
        blackboard.SetStaticVar("BuildingRef", new BuildingRefVariable());
        blackboard.SetStaticVar("String", new StringDictionaryVariable());
        blackboard.SetStaticVar("Logic", new LogicVariable());
        blackboard.SetStaticVar("Math", new MathVariable());
        blackboard.SetStaticVar("DateTime", new DateTimeVariable());

        if (GameManager.IsTownScene() && GameManager.IsTownConfigured())
        {
            blackboard.SetStaticVar("World", new WorldSceneVariable());
            blackboard.SetStaticVar("Town", new TownVariable());
            blackboard.SetStaticVar("Player", new CharacterVariable(AvatarManager.Instance.GetMyAvatar().Identity, AvatarManager.Instance.GetMyAvatar().Character));
            blackboard.SetStaticVar("MyAvatar", new AvatarDataVariable(DataManager.Instance.GetMyAvatar()));
        }
    }

    public void Reset()
    {
        commands.Clear();
    }

    public void Add(IConsoleCommand command)
    {
        commands.Add(command);
    }

    // utilities
    string ConvertString(string source)
    {
        string ret = string.Empty;
        // Lowercases the text and drops every space, so "Open Shop" becomes "openshop".
        string[] split = source.ToLower().Split(new char[]{' '});

        foreach (var str in split)
        {
            ret += str;
        }

        return ret;
    }

    public void Execute(string commandLine)
    {
        // The first token is the command name; the rest are rejoined with commas as one parameter
        // string. An empty line gives no first item and runs nothing.
        List<string> split = new List<string>(StringUtil.ParseText(commandLine, ", ", '\"'));
        if (split.Count == 0)
            return;

        // Join starts at index 1 and takes Count-1 items, so ["spawn","npc","3"] gives "npc,3",
        // and a lone command name gives an empty string.
        EventParam param = new EventParam(string.Join(",", split.ToArray(), 1, split.Count-1), blackboard);

        IConsoleCommand command = FindBestCommand(ConvertString(split[0]));
        if(command != null)
        {
            // Anything a command throws is caught here and reported with its usage, instead of
            // reaching the caller.
            try
            {
                switch (command.Execute(param))
                {
                case ConsoleCommandResult.Succeed:
                    break;
                case ConsoleCommandResult.InvalidParams:
                    DevCon.LogError("Invalid Parameter.");
                    PrintUsage(command);
                    break;
                case ConsoleCommandResult.SyntexError:
                    DevCon.LogError("Syntax Error.");
                    PrintUsage(command);
                    break;
                // Any result other than the three named ones is reported as a generic error.
                default:
                    DevCon.LogError("Error.");
                    PrintUsage(command);
                    break;
                }
            }
            catch(System.Exception e)
            {
                DevCon.LogError("Error: {0} - {1}", e, e.Message);
                PrintUsage(command);
            }
        }
        else
        {
            DevCon.Log("Command not found.");
        }
    }

    public struct CandidateCommand
    {
        public double score;
        public IConsoleCommand command;
    }
    
    IConsoleCommand FindBestCommand(string commandString)
    {
        // Both names are lowercased before comparison, and only matches scoring above 0.7 are
        // kept; with no registered commands or no close match, the result is null.
        List<CandidateCommand> candidates = new List<CandidateCommand>();

        foreach(var command in commands)
        {
            double proximity = JaroWinklerDistance.proximity(commandString.ToLower(), command.GetCommand().ToLower());
            if(proximity > 0.7f)
            {
                CandidateCommand candi = new CandidateCommand();
                candi.score = proximity;
                candi.command = command;

                candidates.Add(candi);
            }
        }

        if(candidates.Count > 0)
        {
            // Sorts by descending score, scaled to hundredths and truncated to int: 0.95 against
            // 0.90 yields -5, which puts 0.95 first. Scores less than 0.01 apart compare equal,
            // and List.Sort does not keep their order.
            candidates.Sort(delegate(CandidateCommand obj1, CandidateCommand obj2)
            {
                return (int)(obj2.score * 100 - obj1.score * 100);
            });
            return candidates[0].command;
        }

        return null;
    }

    void PrintUsage(IConsoleCommand command)
    {
        DevCon.Log("{0} - {1} ", command.GetCommand(), command.GetDescription());
        string[] usages = command.GetUsage();

        // A null usage list prints only the name and description line.
        if(usages == null)
            return;

        DevCon.Log("Usage:");
        foreach(var usage in usages)
        {
            DevCon.Log("  [FF8F00]>[-] {0}", usage);
        }
    }

    public void PrintUsage(string commandText)
    {
        // Unlike Execute, this path does not strip spaces from the text before matching; with no
        // match, it shows the usage of the command closest to "Help".
        IConsoleCommand command = FindBestCommand(commandText);

        if(command != null)
        {
            PrintUsage(command);
        }
        else
        {
            PrintUsage(FindBestCommand("Help"));
        }
    }

    public void PrintHelp()
    {
        Dictionary<CommandCategory, List<IConsoleCommand>> categorized = new Dictionary<CommandCategory, List<IConsoleCommand>>();
        
        // A list is created for every enum value first, so the indexing below finds one for each
        // defined category; a category outside the enum would throw KeyNotFoundException.
        foreach(CommandCategory cat in System.Enum.GetValues(typeof(CommandCategory)))
        {
            categorized.Add(cat, new List<IConsoleCommand>());
        }

        foreach(var command in commands)
        {
            categorized[command.GetCategory()].Add(command);
        }

        foreach(var item in categorized)
        {
            // Categories with no registered commands print no heading.
            if(item.Value.Count == 0)
                continue;

            DevCon.Log("[FFCC00]== {0} ==[-]", item.Key.ToString());

            foreach(var command in item.Value)
            {
                DevCon.Log("   {0} [B0B0B0]- {1}[-]", command.GetCommand(), command.GetDescription());
            }
        }

        DevCon.Log("[EOL]");
        DevCon.Log("[CCCCCC]If you are curious about command usage, [FFFFFF]Help <command>[-][-]");
    }
}
