global using System.Collections.ObjectModel;
global using System.Windows.Input;
global using CommunityToolkit.Mvvm.ComponentModel;
global using CommunityToolkit.Mvvm.Input;
global using CommunityToolkit.Mvvm.Messaging;
global using Microsoft.Maui.LifecycleEvents;
global using System.Reactive.Linq;
global using Akavache;
global using nfloat = System.Runtime.InteropServices.NFloat;
