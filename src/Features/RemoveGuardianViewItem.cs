/*
 * Row model for one guardian in the removal list, holding a display name, its listener and a
 * selection flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Model;
using System.Windows.Input;


namespace LanvaNix.Features;

public partial class RemoveGuardianViewItem : ViewItem
{
    [ObservableProperty]
    public bool selected;

    public string UserName { get; set; }

    public PersonaListener Guardian { get; set; }

    Command selectItemCommand;

    /// <summary>
    /// Created once on first use; it passes this row to the owner's Action and does nothing if none
    /// is set.
    /// </summary>
    public ICommand SelectItemCommand => selectItemCommand ??= new Command(() =>
    {
        Action?.Invoke(this);
    });
}
