// Runs the Core analyzer on the simulator: learns one button from three repetitions, prints the
// frames and the learned record, and saves the project, mapping JSON and communication CSV into
// the folder given as the first argument.
using CalneDex.Rmc260.Core;

var folder = args.Length > 0 ? args[0] : "example-output";
Directory.CreateDirectory(folder);
using var session = new AnalyzerSession();
session.SetGaps(5, 40);
session.ConnectSimulator();
session.SetMode(WorkMode.Learn);
session.Learn.Arm("trans.cut", EventKind.Press, []);
for (var i = 0; i < 3; i++)
{
    session.EmitSimulated(7, 1, 0);
    Thread.Sleep(120);
}
session.FlushNow();
foreach (var frame in session.Frames())
    Console.WriteLine($"frame {frame.Timestamp:HH:mm:ss.fff} {frame.Origin} {HexCodec.Format(frame.Data)}");
Console.WriteLine(session.ConfirmLearn("example"));
foreach (var mapping in session.Project.Mappings)
    Console.WriteLine($"{mapping.ControlId} {mapping.Event} {mapping.Status} {mapping.Origin} {mapping.Patterns[0].MaskHex}");
session.SyncProject();
ProjectStore.Save(Path.Combine(folder, "example.rmc260.json"), session.Project);
File.WriteAllText(Path.Combine(folder, "mapping.json"), ExportEngine.MappingJson(session.Project));
File.WriteAllText(Path.Combine(folder, "communication.csv"), ExportEngine.CommunicationCsv(session.Recorder.Snapshot()));
Console.WriteLine("saved to " + Path.GetFullPath(folder));
