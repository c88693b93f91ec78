using System.Threading.Tasks;

namespace LanvaNix.Library.Maui;

/// <summary>
/// Manages pending tasks that rely on the progress state. It supports three types of pending tasks: <br/>
/// <list type="bullet">
///   <item>
///     <description>
///     1. <b>Application-specific tasks</b> - These tasks are managed by the application-specific,
///     developer-implemented <see cref="TaskManager"/>. They are typically used for interactions
///     with the ViewModel.
///     </description>
///   </item>
///   <item>
///    <description>
///     2. <b>Error alerts</b> - These tasks are handled by the <see cref="AlertsManager"/>,
///     and they are automatically invoked by our Error Handling Manager during
///     API calls.
///     </description>
///   </item>
///   <item>
///     <description>
///     3. <b>Navigation tasks</b> - These tasks are handled by the <see cref="NavigationManager"/>.
///     They are optional but can be utilized by the application in different cases.
///     </description>
///   </item>
/// </list>
/// 
/// When the progress indicator (grids/spinners) stops, the manager synchronously
/// executes the tasks in a specific order: first <see cref="TaskManager"/>, then
/// <see cref="AlertsManager"/>, followed by <see cref="NavigationManager"/>.
///
/// If you need to customize the order of these tasks (e.g., navigation before alerts),
/// you can achieve this by overriding <see cref="ExecutePendingTasks"/>, but
/// it is recommended to keep one task exclusively in one manager to avoid complications.
/// Allowing the same task to run in multiple managers is not recommended.
/// For example, the alert about the unsuccessful API call should be managed by the
/// <see cref="AlertsManager"/>, not <see cref="TaskManager"/>.
/// </summary>
public class ProgressDependentTaskManager : IProgressDependentTaskManager {
    public bool HasPendingTasks =>
            TaskManager.Instance.HasAwaitingTasks || AlertsManager.Instance.HasAwaitingTasks 
            || NavigationManager.Instance.HasAwaitingTasks;

    public virtual void ExecutePendingTasks() {
        // Note that alert tasks originating from the API will be executed right after the spinner is removed,
        // so if the application needs to remove certain app-specific tasks before the alerts are displayed,
        // those tasks should be removed from the TaskManager before the spinner is removed.
        // (as you have no control of the order in which the tasks are executed).
        // Moreover, you can control the order in which those tasks are executed by overriding
        // the ExecutePendingTasks() method.

        // To prevent deadlocks and avoid pausing the UI thread, we asynchronously wrap
        // the task queue processing in a separate task without awaiting it.
        Task.Run(async () => {
            await TaskManager.Instance.ProcessTaskQueueAsync();
            await AlertsManager.Instance.ProcessAlertQueueAsync();
            await NavigationManager.Instance.ProcessNavigationQueueAsync();
        });
    }
}
