using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

/// <summary>An entry row with an add (new row) or remove (saved row) button.</summary>
public partial class AddRemoveEntryViewItem : GenericEntryViewItem
{
    [ObservableProperty]
    bool isRemovable;

    [ObservableProperty]
    string addDeleteIcon;
}

public class AddRemoveEmailEntryViewItem : AddRemoveEntryViewItem
{
    public EmailAddress EmailAddress { get; set; }
}

public class AddRemovePhoneNumberEntryViewItem : AddRemoveEntryViewItem
{
    public PhoneNumber PhoneNumber { get; set; }
}
