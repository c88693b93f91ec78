/*
 * A location row: a title, an address, and a command bound to it.
 */
using System.Windows.Input;

namespace LanvaNix.Features.Schedules.ManageEvents;

public interface ILocationData
{
    string Title { get; }
    string Address { get;  }
    ICommand Command { get; }
}
