/*
 * Native placeholder-text editor contract: attach an ICustomEditor, connect, disconnect, and set
 * text.
 */
using LanvaNix._Common.Components;

namespace LanvaNix.Platforms.Views;

public interface IPlaceholderTextView
{
    void SetVirtualView(ICustomEditor virtualView);
    void Connect();
    void Disconnect();
    void SetContentText(string text);
}
