/*
 * Holds the bindable state of a text entry cell: its text, keyboard and return-key settings, error
 * display and a password visibility toggle, using the toolkit's generated change-notifying
 * properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells
{
    public partial class EntryCellModel : ViewItem
    {
        [ObservableProperty]
        string entryCellText;
        public virtual string EntryCellTitle { get; set; }
        public virtual bool IsPassword { get; set; }
        [ObservableProperty]
        Keyboard keyBoardType;
        [ObservableProperty]
        ReturnType returnType;
        [ObservableProperty]
        bool showError;
        [ObservableProperty]
        bool isPasswordHidden;
        [RelayCommand]
        protected virtual void ShowHidePassword()
        {
            // Each call flips the flag, and the toolkit exposes this method to bindings as
            // ShowHidePasswordCommand.
            IsPasswordHidden = !IsPasswordHidden;
        }
        [ObservableProperty]
        string errorMessage;
        [ObservableProperty]
        Command returnTypeCommand;
        public EntryCellModel()
        {
            // Both settings start at their Default values.
            KeyBoardType = Keyboard.Default;
            ReturnType = ReturnType.Default;
        }
    }
}
