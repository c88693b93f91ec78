/*
 * Describes a round avatar whose corner radius, placeholder text size and badge radius all derive
 * from set heights, and whose image shows when ImageUrl is non-null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix.Services;

namespace LanvaNix._Common.Cells.Models
{
    public partial class AvatarImageComponentModel : BaseCellModel
    {
        public AvatarImageComponentModel()
        {
            BackgroundColor = Colors.Transparent;
        }

        public virtual int HeightRequest { get; set; }
        /// <summary>
        /// Integer half of the height, so a height of 40 gives a radius of 20.
        /// </summary>
        public virtual int CornerRadius => HeightRequest / 2;
        /// <summary>
        /// A height of 40 gives radius 20 and text size 15.
        /// </summary>
        public virtual int PlaceHolderTextSize => CornerRadius - 5;

        [ObservableProperty] string imageUrl;
        public virtual string PlaceholderLetters { get; set; }

        public virtual Color BackgroundColor { get; set; }

        public virtual bool ShowImage => ImageUrl != null;
        public virtual bool ShowTopBadge { get; set; }
        public virtual int TopBadgeHeight { get; set; }
        public virtual int TopBadgeCornerRadius => TopBadgeHeight / 2;
        public virtual ImageSource TopBadgeImageSource { get; set; }
        public virtual bool HasShadow { get; set; } = true;

    }
}
