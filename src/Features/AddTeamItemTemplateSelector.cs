/*
 * Chooses a display template for each add-team list entry by its runtime type: cards and help
 * entries get their own templates, and anything else goes to the shared base selector.
 */
namespace LanvaNix.Features
{
    public class AddTeamItemTemplateSelector : _Common.BaseDataTemplateSelector
    {
        public DataTemplate AddTeamCardViewTemplate { get; set; }
 

        public DataTemplate AddTeamHelpItemTemplate { get; set; }

        public DataTemplate DeleteTeamBtnTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
   
            if (item is AddTeamCardViewItem)
            {

                return AddTeamCardViewTemplate;
            }

            if (item is AddTeamHelpItem)
                return AddTeamHelpItemTemplate;

            // Any other type, including a plain BaseAddTeamItem, falls through to the base
            // selector.
            return base.OnSelectTemplate(item, container);
        }
    }
}
