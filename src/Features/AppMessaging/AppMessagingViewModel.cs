/*
 * The view model App keeps for in-app messages once its window is created.
 */
namespace LanvaNix.Features.AppMessaging
{
    public partial class AppMessagingViewModel : ObservableObject
    {
    }
}
