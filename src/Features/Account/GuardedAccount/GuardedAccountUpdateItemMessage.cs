using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix.Services.Model;

namespace LanvaNix.Features.Account.GuardedAccount
{
    /// <summary>Sent when a guarded account's persona was changed.</summary>
    public class GuardedAccountUpdateItemMessage : ValueChangedMessage<Persona>
    {
        public GuardedAccountUpdateItemMessage(Persona value) : base(value)
        {
        }
    }
}
