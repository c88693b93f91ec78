/*
 * Sets up the app: builds AppShell from a located view model, calls the AppCenter setup, applies
 * the theme on start, and hooks window creation so the messaging view model gets resolved.
 */
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Features.AppMessaging;
using LanvaNix.Services;

namespace LanvaNix;

public partial class App : Application
{
	public AppMessagingViewModel AppMessagingViewModel { get; set; }

	public App()
	{
		InitializeComponent();
		var appShellViewModel = Locator.GetService<AppShellViewModel>();
		MainPage = new AppShell(appShellViewModel);
		AppCenterConfigs.InitializeAppCenter();
	}

	protected override void OnStart()
	{
		base.OnStart();
		AppThemeUtil.SetTheme();
    }

	protected override Window CreateWindow(IActivationState activationState)
	{
		var window = base.CreateWindow(activationState);

		// AppMessagingViewModel is not resolved until this window raises Created, which runs
		// OnCreated below.
		window.Created += OnCreated;

		return window;
	}

	private void OnCreated(object sender, EventArgs e)
	{
		AppMessagingViewModel = Locator.GetService<AppMessagingViewModel>();
	}
}
