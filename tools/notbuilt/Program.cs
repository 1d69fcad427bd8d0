// Keeps the not-built list (src/NotBuilt.props) of the game's project.
// Compiles in memory, as src/Game.csproj does: the stand-in projects of stubs/ each to an assembly, then src/**/*.cs with the
// stubs folders that Game.csproj includes. Usage (from the repo root):
//   dotnet run --project tools/notbuilt -- list [OUT]      drops every file with an error until the rest compiles; writes the list (to OUT)
//   dotnet run --project tools/notbuilt -- diag [FILTER]   every error with all files in (less the pinned copies), for paths containing FILTER
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

// Only "diag" is tested for later on, so any other word runs the list path.
var mode = args.Length > 0 ? args[0] : "list";
// The second argument means two things: in list mode it is the path to write to, and in diag mode
// it is a substring that paths must contain. An empty value means the default file, or no
// filtering.
var filter = args.Length > 1 ? args[1] : "";
// All other paths are relative to the working directory, so the tool must run from the repo root;
// Rel uses this to turn full tree paths back into paths under src.
var root = Directory.GetCurrentDirectory();
// Only DefineConstants elements of the form "$(DefineConstants);A;B" are matched, and empty parts
// are dropped, so "$(DefineConstants);A;B;" gives A and B. These symbols decide which #if blocks
// are parsed.
var defines = Regex.Matches(File.ReadAllText("src/Game.csproj"), @"<DefineConstants>\$\(DefineConstants\);([^<]*)</DefineConstants>").SelectMany(m => m.Groups[1].Value.Split(';', StringSplitOptions.RemoveEmptyEntries));
var parse = new CSharpParseOptions(LanguageVersion.CSharp12, preprocessorSymbols: defines);
// The NoWarn ids of both files are merged. Entries starting with "$", such as an inherited
// property reference, are skipped, and the rest are trimmed.
var noWarn = new[] { "Directory.Build.props", "src/Game.csproj" }.SelectMany(f => Regex.Matches(File.ReadAllText(f), @"<NoWarn>([^<]*)</NoWarn>").SelectMany(m => m.Groups[1].Value.Split(';', StringSplitOptions.RemoveEmptyEntries))).Where(id => !id.StartsWith("$")).Select(id => id.Trim());
// Each collected id is suppressed. Distinct keeps an id listed in both files from being added
// twice.
var opts = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, allowUnsafe: true, nullableContextOptions: NullableContextOptions.Disable)
  .WithSpecificDiagnosticOptions(noWarn.Distinct().Select(id => new KeyValuePair<string, ReportDiagnostic>(id, ReportDiagnostic.Suppress)));
// The references come from the assemblies of the runtime running this tool, so the framework the
// game is checked against follows that runtime.
var bcl = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator).Select(p => (MetadataReference)MetadataReference.CreateFromFile(p)).ToList();
var nuget = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");

// The obj/bin test applies only at the top level of dir, and a missing folder yields no files.
IEnumerable<string> Sources(string dir) => Directory.Exists(dir)
  ? Directory.GetFiles(dir, "*.cs", SearchOption.AllDirectories).Where(f => !Regex.IsMatch(Path.GetRelativePath(dir, f), @"^(obj|bin)[/\\]"))
  : Enumerable.Empty<string>();
// The Include attribute must come before Version on the same element. The id is lowercased to
// match the packages folder layout. The first target folder found wins, in order from net10.0 down
// to netstandard2.0. A package that is not restored is reported and skipped rather than ending the
// run.
List<MetadataReference> Packages(string proj) {
  var list = new List<MetadataReference>();
  foreach (Match m in Regex.Matches(File.ReadAllText(proj), "<PackageReference Include=\"([^\"]+)\" Version=\"([^\"]+)\"")) {
    var lib = Path.Combine(nuget, m.Groups[1].Value.ToLowerInvariant(), m.Groups[2].Value, "lib");
    var tfm = new[] { "net10.0", "net9.0", "net8.0", "net6.0", "netstandard2.1", "netstandard2.0" }.Select(t => Path.Combine(lib, t)).FirstOrDefault(Directory.Exists);
    if (tfm == null) { Console.Error.WriteLine($"restore first: {m.Groups[1].Value} {m.Groups[2].Value}"); continue; }
    list.AddRange(Directory.GetFiles(tfm, "*.dll").Select(f => MetadataReference.CreateFromFile(f)));
  }
  return list;
}
// Keeping the path on the tree lets diagnostics and Rel map errors back to files.
SyntaxTree Parse(string f) => CSharpSyntaxTree.ParseText(File.ReadAllText(f), parse, path: f);

// stand-in projects that stand alone, in the order of their references
var stubRefs = new Dictionary<string, MetadataReference>();
var projects = Directory.Exists("stubs") ? Directory.GetDirectories("stubs").Select(d => Directory.GetFiles(d, "*.csproj").FirstOrDefault()).Where(p => p != null).ToList() : new();
// A stub that refers to the game cannot be built ahead of it, so it is left out.
projects.RemoveAll(p => File.ReadAllText(p).Contains("Game.csproj"));
bool ok = true;
// The loop builds the stubs in dependency order. Each pass takes the first project whose
// referenced project names (file name without .csproj) are all already built. A referenced project
// that is not among the stubs never becomes built, so it ends in the loop message as well.
while (projects.Count > 0) {
  var ready = projects.FirstOrDefault(p => Regex.Matches(File.ReadAllText(p), "<ProjectReference Include=\"[^\"]*[/\\\\]([^/\\\\\"]+)\\.csproj\"").All(m => stubRefs.ContainsKey(m.Groups[1].Value)));
  if (ready == null) { Console.Error.WriteLine("stub projects reference each other in a loop"); return 2; }
  projects.Remove(ready);
  var name = Path.GetFileNameWithoutExtension(ready);
  var refs = bcl.Concat(Packages(ready)).Concat(Regex.Matches(File.ReadAllText(ready), "<ProjectReference Include=\"[^\"]*[/\\\\]([^/\\\\\"]+)\\.csproj\"").Select(m => stubRefs[m.Groups[1].Value]));
  var c = CSharpCompilation.Create(name, Sources(Path.GetDirectoryName(ready)).Select(Parse), refs, opts);
  // Every error clears ok. In diag mode with a filter, only errors whose text contains it are
  // printed.
  foreach (var d in c.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error)) { ok = false; if (mode != "diag" || filter == "" || d.ToString().Contains(filter)) Console.WriteLine($"{name}: {d}"); }
  // The reference is kept even after errors, so projects that depend on this one still get built
  // and report their own errors.
  stubRefs[name] = c.ToMetadataReference();
}
// List mode stops here with exit code 1, while diag goes on to the game.
if (!ok) { Console.Error.WriteLine("the stand-in projects do not compile"); if (mode != "diag") return 1; }

var gameProj = File.ReadAllText("src/Game.csproj");
var included = Regex.Matches(gameProj, "<Compile Include=\"\\.\\./stubs/([^/\"]+)/\\*\\*/\\*\\.cs\"").SelectMany(m => Sources(Path.Combine("stubs", m.Groups[1].Value))).ToList();
var gamePackages = Packages("src/Game.csproj");
var packageNames = gamePackages.Select(r => Path.GetFileName(r.Display)).ToHashSet();
// A runtime assembly whose file name matches a package dll is swapped out, so the package's copy
// is the only one referenced.
var gameRefs = bcl.Where(r => !packageNames.Contains(Path.GetFileName(r.Display))).Concat(gamePackages).Concat(stubRefs.Values).ToList();
var listPath = "src/NotBuilt.props";
var listText = File.Exists(listPath) ? File.ReadAllText(listPath) : "";
// The match runs from the "<!-- pinned" comment to the first </ItemGroup> after it. It is empty
// when there is no such comment.
var pinnedBlock = Regex.Match(listText, @"<!-- pinned[\s\S]*?</ItemGroup>").Value;
var pinned = Regex.Matches(pinnedBlock, "<Compile Remove=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToHashSet();
// Paths use forward slashes so they compare with the Remove entries. Only pinned files are
// skipped; files already on the list are tried again.
var srcFiles = Sources("src").Select(f => Path.GetRelativePath("src", f).Replace('\\', '/')).Where(f => !pinned.Contains(f)).ToList();
// AsOrdered keeps the parallel parse in file order, and the stub trees are added after the src
// trees.
var trees = srcFiles.AsParallel().AsOrdered().Select(f => Parse(Path.Combine("src", f))).ToList().Concat(included.Select(Parse)).ToList();
var comp = CSharpCompilation.Create("Game", trees, gameRefs, opts);
// Stub files come out as "../stubs/...", and that prefix is how their errors are told apart below.
string Rel(SyntaxTree t) => Path.GetRelativePath(Path.Combine(root, "src"), Path.GetFullPath(t.FilePath)).Replace('\\', '/');

// Diag does a single pass with every src file in. An error without a source file has an empty
// path, so it shows only when no filter is given. The exit code is 0 whatever is found.
if (mode == "diag") {
  var n = 0;
  foreach (var d in comp.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error)) {
    var where = d.Location.SourceTree == null ? "" : Rel(d.Location.SourceTree);
    if (!where.Contains(filter)) continue;
    n++;
    Console.WriteLine($"{where}({d.Location.GetLineSpan().StartLinePosition.Line + 1}): {d.Id} {d.GetMessage()}");
  }
  Console.Error.WriteLine($"{n} errors");
  return 0;
}

// Ordinal sorting keeps the written list in a stable order from run to run.
var dropped = new SortedSet<string>(StringComparer.Ordinal);
// Dropping a file can break the files that used its types, so rounds repeat. For example, if A
// fails and B uses a class from A, round 1 drops A, round 2 drops B, and round 3 finds nothing.
// Every round either removes at least one tree or stops.
for (int round = 1; ; round++) {
  var bad = comp.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error).ToList();
  var stubBad = bad.Where(d => d.Location.SourceTree != null && Rel(d.Location.SourceTree).StartsWith("../")).ToList();
  foreach (var d in stubBad) Console.WriteLine(d);
  // Dropping src files cannot fix a stub, so the run ends with exit code 1.
  if (stubBad.Count > 0) { Console.Error.WriteLine("the stubs compiled into the game do not compile"); return 1; }
  var badTrees = bad.Select(d => d.Location.SourceTree).Where(t => t != null).Distinct().ToList();
  // Errors without a file are printed but drop nothing; when only these remain, badTrees is empty
  // and the loop ends.
  var loose = bad.Where(d => d.Location.SourceTree == null).ToList();
  foreach (var d in loose) Console.WriteLine(d);
  Console.Error.WriteLine($"round {round}: {bad.Count} errors in {badTrees.Count} files");
  if (badTrees.Count == 0) break;
  // Any value of NOTBUILT_VERBOSE lists each dropped file along with its round.
  foreach (var t in badTrees) { dropped.Add(Rel(t)); if (Environment.GetEnvironmentVariable("NOTBUILT_VERBOSE") != null) Console.Error.WriteLine($"  {round}: {Rel(t)}"); }
  // RemoveSyntaxTrees returns a new compilation, so the next round checks only what is left.
  comp = comp.RemoveSyntaxTrees(badTrees);
}
var sb = new System.Text.StringBuilder();
sb.AppendLine("<Project>");
sb.AppendLine("  <!-- The not-built list: files of src/ left out of the build. Kept by tools/notbuilt; it only shrinks. -->");
// The pinned block is copied back word for word; without one, an empty pinned group is written.
sb.AppendLine(pinnedBlock.Length > 0 ? "  <ItemGroup>\n    " + pinnedBlock : "  <ItemGroup>\n    <!-- pinned: copies of a class built once from another file -->\n  </ItemGroup>");
sb.AppendLine("  <ItemGroup>");
sb.AppendLine("    <!-- do not compile yet -->");
foreach (var f in dropped) sb.AppendLine($"    <Compile Remove=\"{f}\" />");
sb.AppendLine("  </ItemGroup>");
sb.AppendLine("</Project>");
// In list mode a given path takes the output; otherwise the props file is overwritten.
File.WriteAllText(mode == "list" && filter != "" ? filter : listPath, sb.ToString());
// The count is worked out from srcFiles, so pinned files are not part of it.
Console.Error.WriteLine($"{srcFiles.Count - dropped.Count} of {srcFiles.Count} files of src/ build; {dropped.Count} listed, {pinned.Count} pinned");
return 0;
