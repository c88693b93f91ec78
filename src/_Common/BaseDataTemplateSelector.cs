/*
 * Picks the DataTemplate for each item of a bound list by matching the item's runtime type.
 * BaseDataTemplateSelector serves the shared cell models, and AdsDataTemplateSelecter serves ad
 * items. Each exposes its templates as settable properties that the owner fills in before the list
 * asks for a template. Any type without a case throws, so a new cell model needs both a case here
 * and a template assigned.
 */
using System.IO;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common
{
    public class BaseDataTemplateSelector : DataTemplateSelector
	{
        public DataTemplate LabelToggleCellTemplate { get; set; }
        public DataTemplate HeaderCellTemplate { get; set; }
        public DataTemplate UserContactInfoCellTemplate { get; set; }
        public DataTemplate UserInvitationPendingCellTemplate { get; set; }
        public DataTemplate EditFieldCellTemplate { get; set; }
        public DataTemplate PersonaAvatarPrimarySecondaryStackedActionCellTemplate { get; set; }
        public DataTemplate InformationCellTemplate { get; set; }
        public DataTemplate PickerCellTemplate { get; set; }
        public DataTemplate DatePickerTemplate { get; set; }
        public DataTemplate AvatarNavigationTemplate { get; set; }
        public DataTemplate BottomSheetPickerTemplate { get; set; }

        /// <summary>
        /// Cases are tested top to bottom and the first type match wins. A template property left
        /// unassigned is returned as null.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case HeaderCellModel _:
                    return HeaderCellTemplate;
                case UserContactInfoModel _:
                    return UserContactInfoCellTemplate;
                case UserInvitationPendingModel _:
                    return UserInvitationPendingCellTemplate;
                case EditFieldModel _:
                    return EditFieldCellTemplate;
                case PersonaAvatarPrimarySecondaryStackedActionCellModel _:
                    return PersonaAvatarPrimarySecondaryStackedActionCellTemplate;
                case InformationCellModel _:
                    return InformationCellTemplate;
                case PickerCellModel _:
                    return PickerCellTemplate;
                case DatePickerModel _:
                    return DatePickerTemplate;
                case AvatarNavigationModel _:
                    return AvatarNavigationTemplate;
                case BottomSheetPickerModel _:
                    return BottomSheetPickerTemplate;
                default:
                    // Throwing here surfaces an unmapped model as soon as the list tries to render
                    // it.
                    throw new InvalidDataException($"Template not found for: {item.GetType()}");
            }
        }
    }

    /// <summary>
    /// Ad-only counterpart: any item other than AdViewItem throws.
    /// </summary>
    public class AdsDataTemplateSelecter : DataTemplateSelector
    {
        public DataTemplate AdsTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            switch (item)
            {
                case AdViewItem _:
                    return AdsTemplate;
                default:
                    throw new InvalidDataException($"Template not found for: {item.GetType()}");
            }
        }
    }
}
