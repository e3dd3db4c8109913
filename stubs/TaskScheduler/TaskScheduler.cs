// Stands in for the Task Scheduler 2.0 COM interop (taskschd.h / the type library of taskschd.dll, Windows SDK):
// the scheduler object (ProgID Schedule.Service), its folders, task definitions, settings, triggers and actions.
// Dispatch declarations with the SDK's IIDs and DISPIDs, only the members the product calls. ConfigurationTasks
// holds its own copies of IExecAction, IDailyTrigger and IActionCollection; IActionCollection is declared here
// as well because ITaskDefinition.Actions hands it out.
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    /// <summary>ITaskService: connects to the Task Scheduler of a computer.</summary>
    [ComImport, Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskService
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskFolder GetFolder([In, MarshalAs(UnmanagedType.BStr)] string path);

        /// <summary>A new, empty task definition; flags is reserved (0).</summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskDefinition NewTask([In] uint flags);

        /// <summary>Connects to the local computer when all arguments are left out.</summary>
        [DispId(4)]
        void Connect([In, Optional, MarshalAs(UnmanagedType.Struct)] object serverName,
                     [In, Optional, MarshalAs(UnmanagedType.Struct)] object user,
                     [In, Optional, MarshalAs(UnmanagedType.Struct)] object domain,
                     [In, Optional, MarshalAs(UnmanagedType.Struct)] object password);
    }

    /// <summary>The coclass of the scheduler object; <c>new TaskScheduler()</c> creates a TaskSchedulerClass.</summary>
    [ComImport, Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85"), CoClass(typeof(TaskSchedulerClass))]
    public interface TaskScheduler : ITaskService
    {
    }

    [ComImport, Guid("0F87369F-A4E5-4CFC-BD3E-73E6154572DD"), ClassInterface(ClassInterfaceType.None)]
    public class TaskSchedulerClass
    {
    }

    /// <summary>ITaskFolder: a folder of registered tasks.</summary>
    [ComImport, Guid("8CFAC062-A080-4C15-9A88-AA7C2AF80DFC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskFolder
    {
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IRegisteredTask GetTask([In, MarshalAs(UnmanagedType.BStr)] string path);

        /// <summary>Fails with ERROR_FILE_NOT_FOUND (FileNotFoundException) when no such task exists.</summary>
        [DispId(9)]
        void DeleteTask([In, MarshalAs(UnmanagedType.BStr)] string name, [In] int flags);

        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IRegisteredTask RegisterTaskDefinition([In, MarshalAs(UnmanagedType.BStr)] string path,
                                               [In, MarshalAs(UnmanagedType.Interface)] ITaskDefinition definition,
                                               [In] int flags,
                                               [In, MarshalAs(UnmanagedType.Struct)] object userId,
                                               [In, MarshalAs(UnmanagedType.Struct)] object password,
                                               [In] _TASK_LOGON_TYPE logonType,
                                               [In, Optional, MarshalAs(UnmanagedType.Struct)] object sddl);
    }

    /// <summary>IRegisteredTask: a task as registered in a folder.</summary>
    [ComImport, Guid("9C86F320-DEE3-4DD1-B972-A303F26B061E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRegisteredTask
    {
        /// <summary>Runs the task now; returns the running instance (IRunningTask).</summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Run([In, MarshalAs(UnmanagedType.Struct)] object parameters);
    }

    /// <summary>ITaskDefinition: registration data, triggers, settings and actions of a task.</summary>
    [ComImport, Guid("F5BC8FC5-536D-4F77-B852-FBC1356FDEB6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskDefinition
    {
        [DispId(1)]
        IRegistrationInfo RegistrationInfo { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        ITriggerCollection Triggers { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        ITaskSettings Settings { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(13)]
        IActionCollection Actions { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>IRegistrationInfo: who made the task and what it is for.</summary>
    [ComImport, Guid("416D8B73-CB41-4EA1-805C-9BE9A5AC4A74"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRegistrationInfo
    {
        [DispId(1)]
        string Description { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(2)]
        string Author { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>ITaskSettings: how the Task Scheduler runs the task.</summary>
    [ComImport, Guid("8FD4711D-2D02-4C8C-87E3-EFF699DE127E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskSettings
    {
        [DispId(10)]
        bool StartWhenAvailable { get; [param: In] set; }

        /// <summary>An ISO 8601 duration, e.g. "PT2M".</summary>
        [DispId(13)]
        string ExecutionTimeLimit { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>ITaskSettings2: the settings added with Windows 7.</summary>
    [ComImport, Guid("2C05C3F0-6EED-4C05-A15F-ED7D7A98A369"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITaskSettings2
    {
        [DispId(2)]
        bool UseUnifiedSchedulingEngine { get; [param: In] set; }
    }

    /// <summary>ITriggerCollection: the triggers of a task definition.</summary>
    [ComImport, Guid("85DF5081-1B24-4F32-878A-D9D14DF4CB77"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITriggerCollection
    {
        /// <summary>The new trigger's interface depends on the type, e.g. IDailyTrigger for a daily trigger.</summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITrigger Create([In] _TASK_TRIGGER_TYPE2 type);
    }

    /// <summary>IActionCollection: the actions of a task definition.</summary>
    [ComImport, Guid("02820E19-7B98-4ED2-B2E8-FDCCCEFF619B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IActionCollection
    {
        /// <summary>The new action's interface depends on the type, e.g. IExecAction for an exec action.</summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAction Create([In] _TASK_ACTION_TYPE type);
    }

    /// <summary>ITrigger: the base of the trigger interfaces.</summary>
    [ComImport, Guid("09941815-EA89-4B5B-89E0-2A773801FAC3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITrigger
    {
    }

    /// <summary>IAction: the base of the action interfaces.</summary>
    [ComImport, Guid("BAE54997-48B1-4CBE-9965-D6BE263EBEA4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAction
    {
    }

    public enum _TASK_ACTION_TYPE
    {
        TASK_ACTION_EXEC = 0
    }

    public enum _TASK_TRIGGER_TYPE2
    {
        TASK_TRIGGER_DAILY = 2
    }

    public enum _TASK_LOGON_TYPE
    {
        TASK_LOGON_S4U = 2,
        TASK_LOGON_SERVICE_ACCOUNT = 5
    }

    public enum _TASK_CREATION
    {
        TASK_CREATE_OR_UPDATE = 6
    }
}
