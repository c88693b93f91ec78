/*
 * Team gallery screen that adds nothing of its own: the constructor passes the injected
 * TeamGalleryViewModel to GalleryPage, leaving everything else to the base page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    public class TeamGalleryPage : GalleryPage
    {
        public TeamGalleryPage(TeamGalleryViewModel viewmodel) : base(viewmodel)
        {
        }
    }
}
