/*
 * Builds the view from its markup, then binds it to its own new AvatarNavigationModel.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common.Components;
using Microsoft.Maui;


namespace LanvaNix._Common.Cells
{
    public partial class AvatarNavigationCell : ContentView
    {
        public AvatarNavigationCell()
        {
            InitializeComponent();

            // A locally set context overrides any inherited one, so bindings resolve against this
            // model.
            BindingContext = new AvatarNavigationModel();
        }
    }
}
