using LanvaNix._Common.Cells.Models;
using LanvaNix._Infrastructure.Helpers;
using LanvaNix._Resources;

namespace LanvaNix._Common.Cells.Components;

public partial class AvatarImageComponent : AbsoluteLayout
{
	public AvatarImageComponent()
	{
		InitializeComponent();
	}
}
