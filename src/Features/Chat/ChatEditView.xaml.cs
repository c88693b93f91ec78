/*
 * Chat edit panel view that raises Close when its close button is tapped and holds two two-way
 * bindable flags, IsReactionSelected and IsAdmin, which the reaction tap and bound sources keep in
 * step.
 */
namespace LanvaNix.Features.Chat;

public partial class ChatEditView : ContentView
{
	public ChatEditView()
	{
		InitializeComponent();
	}

	public event EventHandler Close;
	/// <summary>
	/// Passes null event args, and the null-conditional call does nothing when no handler is
	/// subscribed.
	/// </summary>
	void CloseButtonTapped(object sender, TappedEventArgs e) => Close?.Invoke(this, null);

	public static BindableProperty IsReactionSelectedProperty =
		BindableProperty.Create(nameof(IsReactionSelected), typeof(bool), typeof(ChatEditView), null,
			BindingMode.TwoWay, null, null, null, null, null);

	/// <summary>
	/// True if Reaction is already Selected
	/// </summary>
	public bool IsReactionSelected {
		get => (bool) GetValue(IsReactionSelectedProperty);
		set => SetValue(IsReactionSelectedProperty, value);
	}

	
	public static BindableProperty IsAdminProperty =
		BindableProperty.Create(nameof(IsAdmin), typeof(bool), typeof(ChatEditView), null,
			BindingMode.TwoWay, null, null, null, null, null);

	/// <summary>
	/// True if User is Admin
	/// </summary>
	public bool IsAdmin {
		get => (bool) GetValue(IsAdminProperty);
		set => SetValue(IsAdminProperty, value);
	}

	void ReactionTapped(object sender, TappedEventArgs e)
	{
		// Each tap flips the flag, and the TwoWay binding writes it back to the bound source.
		IsReactionSelected = !IsReactionSelected;
	}
}
