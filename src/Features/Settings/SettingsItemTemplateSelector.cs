/*
 * Picks the settings list's cell template from the runtime type of each row model. Simple rows get
 * GenericSimpleTemplate, radio-button rows get GenericRadioButtonTemplate, and any other type
 * falls through to the base selector.
 */
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Settings;

public class SettingsItemTemplateSelector : BaseDataTemplateSelector
{
    public DataTemplate GenericSimpleTemplate { get; set; }
    public DataTemplate GenericRadioButtonTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        switch (item)
        {
            case GenericSimpleViewItem _:
                return GenericSimpleTemplate;
            case GenericRadioButtonViewItem _:
                return GenericRadioButtonTemplate;
            default:
                return base.OnSelectTemplate(item, container);
        }
    }
}
