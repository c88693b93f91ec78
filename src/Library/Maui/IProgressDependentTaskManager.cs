/*
 * Reports whether tasks are pending and runs them on request; checking HasPendingTasks first
 * avoids a needless call.
 */
namespace LanvaNix.Library.Maui;

public interface IProgressDependentTaskManager
{
    bool HasPendingTasks { get; }

    void ExecutePendingTasks();
}
