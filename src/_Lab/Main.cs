namespace LanvaNix;

/// <summary>
/// The root component that the Blazor lab page (BlazorMain) hosts in its web view.
/// </summary>
public class Main
{
}
