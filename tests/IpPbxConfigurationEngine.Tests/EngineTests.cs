/*
 * Tests ConfigurationEngine by writing configuration XML to temporary files, loading it with
 * schema validation and running its task queue. ProbeTask appends its name to the List<string>
 * given as the run's user state, so that list records which tasks actually ran and in what order.
 * FlagCondition decides from a Run attribute whether a task may run. The files list collects each
 * temporary file, and xUnit's Dispose deletes them after each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Schema;
using System.Xml.XPath;
using IpPbxConfigurationEngine;
using Xunit;

namespace IpPbxConfigurationEngine.Tests
{
    /// <summary>Test task: records its name in the run's user state and checks a numeric Port.</summary>
    [ConfigurationTask(TaskName = "Probe")]
    public class ProbeTask : BaseConfigurationTask
    {
        public override void OnLoad() { }
        /// <summary>
        /// Values outside 1 to 65535, or values that are not numbers, fail validation; task B in
        /// ValidatesQueueWithoutRunning uses "x" to reach this.
        /// </summary>
        public override bool ValidateParameter() { return IsParameterNumeric("Port", 1, 65535); }
        protected override void DoWork()
        {
            DumpParameters();
            ((List<string>)UserState).Add(Name);
        }
    }

    /// <summary>Test condition: the task may run when its Conditions element says Run="true".</summary>
    public class FlagCondition : ITaskConditionEvaluator
    {
        bool run;
        public IConfigurationEngine Engine { get; set; }
        public bool Evaluate() { return run; }
        public void LoadConditions(IXPathNavigable configurationElement)
        {
            // The path matches by local name, so the configuration namespace does not have to be
            // bound in the query.
            run = configurationElement.CreateNavigator().SelectSingleNode("*[local-name()='Conditions']/@Run").Value == "true";
        }
    }

    public class EngineTests : IDisposable
    {
        readonly List<string> files = new List<string>();

        /// <summary>
        /// xUnit creates a new instance for each test, so each test deletes only its own files.
        /// </summary>
        public void Dispose() { files.ForEach(File.Delete); }

        /// <summary>
        /// These are assembly-qualified names, as the Type attributes need, so the engine can load
        /// the classes from this test assembly.
        /// </summary>
        const string Probe = "IpPbxConfigurationEngine.Tests.ProbeTask, IpPbxConfigurationEngine.Tests";
        const string Flag = "IpPbxConfigurationEngine.Tests.FlagCondition, IpPbxConfigurationEngine.Tests";

        /// <summary>
        /// Every task gets Port 5060 by default so ProbeTask validates; passing another body
        /// replaces that parameter.
        /// </summary>
        static string Task(string id, string attributes = "", string body = "<Parameter Name=\"Port\">5060</Parameter>")
        {
            return $"<Task Id=\"{id}\" Type=\"{Probe}\" {attributes}>{body}</Task>";
        }

        string Write(string tasks, string globals = "<Parameter Name=\"DbPassword\">secret</Parameter>")
        {
            var file = Path.GetTempFileName();
            files.Add(file);
            File.WriteAllText(file, "<IpPbxConfiguration xmlns=\"http://www.oblero.de/schemas/2008/IpPbxConfiguration\">"
                + "<GlobalParameter>" + globals + "</GlobalParameter>" + tasks + "</IpPbxConfiguration>");
            return file;
        }

        /// <summary>A jump over B, C skipped by its condition to E, E disabled, so A and F run.</summary>
        static readonly string Branching = Task("A", "NextTask=\"C\"") + Task("B")
            + Task("C", "NextTaskWhenSkipped=\"E\"", $"<Conditions Type=\"{Flag}\" Run=\"false\" />")
            + Task("D") + Task("E", "Enabled=\"0\"") + Task("F", "Enabled=\"True\"");

        [Fact]
        public void LoadsConfigurationIntoQueue()
        {
            var engine = new ConfigurationEngine();
            engine.LoadTaskConfiguration(Write(Branching), true);

            Assert.Equal("secret", engine.Parameters["DbPassword"]);
            // The queue keeps document order, including disabled and skipped tasks; the jumps only
            // take effect when the queue runs.
            Assert.Equal(new[] { "A", "B", "C", "D", "E", "F" }, engine.TaskQueue.Select(t => t.Name));
            Assert.Equal("C", engine.GetTask("A").NextTask);
            Assert.False(engine.GetTask("E").Enabled);
            Assert.Equal("5060", engine.GetTask("B").Parameters["Port"]);
            // The task's Parameters hold both its own Port and the global DbPassword, which was
            // merged in at load.
            Assert.Equal("secret", engine.GetTask("B").Parameters["DbPassword"]);
        }

        [Theory]
        [InlineData("<Task Type=\"x\" />")]                      // Id missing
        [InlineData("<Task Id=\"A\" Type=\"x\"><Value /></Task>")] // element the schema does not know
        public void SchemaRejectsInvalidConfiguration(string tasks)
        {
            var engine = new ConfigurationEngine();
            Assert.Throws<XmlSchemaValidationException>(() => engine.LoadTaskConfiguration(Write(tasks), true));
            // When validation fails, the queue stays empty, so no partly loaded tasks remain.
            Assert.Empty(engine.TaskQueue);
        }

        [Fact]
        public void DiscoversTaskClassesByAttribute()
        {
            var engine = new ConfigurationEngine();
            // CreateTask finds ProbeTask through the TaskName of its ConfigurationTask attribute,
            // not through the class name.
            var task = engine.CreateTask("Probe");

            Assert.IsType<ProbeTask>(task);
            Assert.Contains("Probe", engine.TaskNames);
        }

        [Fact]
        public void RunQueueFollowsEnabledNextTaskAndConditions()
        {
            var engine = new ConfigurationEngine();
            engine.LoadTaskConfiguration(Write(Branching), true);
            var ran = new List<string>();
            var executed = new List<string>();
            // Only executed tasks come with TaskExecuted set, so this list must match what the
            // tasks recorded themselves.
            engine.TaskQueueProgressChanged += (s, e) => { if (e.TaskExecuted) executed.Add(e.Task.Name); };

            engine.RunQueue(ran);

            Assert.Equal(new[] { "A", "F" }, ran);
            Assert.Equal(ran, executed);
        }

        [Fact]
        public void RunQueueAsyncReportsCompletion()
        {
            var engine = new ConfigurationEngine();
            engine.LoadTaskConfiguration(Write(Branching), true);
            var ran = new List<string>();
            var done = new ManualResetEvent(false);
            QueueTaskCompletedEventArgs finished = null;
            engine.TaskQueueFinished += (s, e) => { finished = e; done.Set(); };

            engine.RunQueueAsync(ran);

            // The wait is bounded, so a run that never finishes fails the test instead of hanging
            // it.
            Assert.True(done.WaitOne(10000));
            Assert.Null(finished.Error);
            // The user state passed to RunQueueAsync comes back as the same object in the
            // completion event.
            Assert.Same(ran, finished.UserState);
            Assert.Equal(new[] { "A", "F" }, ran);
        }

        [Fact]
        public void RunQueueAgainStartsAtFirstTask()
        {
            var engine = new ConfigurationEngine();
            // A's NextTask names no task, so the run ends after A. Because the second run starts
            // again at A, the queue position must be reset.
            engine.LoadTaskConfiguration(Write(Task("A", "NextTask=\"Missing\"") + Task("B")), true);
            var first = new List<string>();
            var second = new List<string>();

            engine.RunQueue(first);
            engine.RunQueue(second);

            Assert.Equal(new[] { "A" }, first);
            Assert.Equal(first, second);
        }

        [Fact]
        public void CreatesScannedTaskWhenConfigurationHasNoTasks()
        {
            var engine = new ConfigurationEngine();
            engine.LoadTaskConfiguration(Write(""), true);

            var task = engine.CreateTask("Probe");

            // A task created by name after loading still receives the loaded global parameters.
            Assert.Equal("secret", task.Parameters["DbPassword"]);
        }

        [Fact]
        public void ValidatesQueueWithoutRunning()
        {
            var engine = new ConfigurationEngine();
            engine.LoadTaskConfiguration(Write(Task("A") + Task("B", "", "<Parameter Name=\"Port\">x</Parameter>")
                + Task("C", "Enabled=\"false\"", "")), true);
            var ran = new List<string>();

            // Validation checks the queued tasks without running any of them; B's Port of "x"
            // makes it fail.
            Assert.False(engine.ValidateQueuedTaskParameter());
            Assert.Empty(ran);
            // Running stops at the task whose parameters fail.
            Assert.Throws<ArgumentException>(() => engine.RunQueue(ran));
            // A ran before B's check threw, so RunQueue validates each task just before running
            // it.
            Assert.Equal(new[] { "A" }, ran);
        }

        [Fact]
        public void LogMasksPasswords()
        {
            var engine = new ConfigurationEngine();
            var log = new List<string>();
            engine.MessageLogged += (s, e) => log.Add(e.Message);
            engine.LoadTaskConfiguration(Write(Task("A") + Task("B")), true);

            engine.RunQueue(new List<string>());

            // Both the load log and the task's parameter dump mask DbPassword, and no message may
            // contain its value.
            Assert.Contains("Globalparameter: DbPassword = ******", log);
            Assert.Contains(log, m => m.EndsWith("DumpParameters: DbPassword: ******"));
            Assert.Single(log, m => m == "Finished running tasks.");
            Assert.DoesNotContain(log, m => m.Contains("secret"));
        }
    }
}
