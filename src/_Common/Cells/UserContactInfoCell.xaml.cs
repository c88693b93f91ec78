/*
 * Shows a user's contact details and turns taps on the phone number or email into a dialer or
 * email action, using the tap's command parameter as the value; the model starts with filler text
 * for phone and email.
 */
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Resources.Strings;

namespace LanvaNix._Common.Cells;

public partial class UserContactInfoCell
{
    public UserContactInfoCell()
    {
        InitializeComponent();
        
        // Assigned after InitializeComponent, so the cell starts with a fresh model showing filler
        // text.
        BindingContext = new UserContactInfoModel()
        {
        };
    }

    protected virtual void PhoneNumberClicked(object sender, TappedEventArgs e)
    {
        // A missing tap parameter passes null on.
        PhoneUtil.OpenPhoneDialer(e?.Parameter?.ToString());
    }

    protected virtual void EmailClicked(object sender, TappedEventArgs e)
    {
        // A missing parameter still yields a one-element list holding null.
        EmailUtil.SendEmail(new List<string>()
        {
            e?.Parameter?.ToString()
        });
    }
}

public class UserContactInfoModel : BaseCellModel
{
    public Avatar Avatar { get; set; }
    public string UserName { get; set; }
    public string PhoneNumber { get; set; } 
    public string EmailAddress { get; set; }

    public UserContactInfoModel()
    {
        PhoneNumber = AppResources.BlankDataFiller;
        EmailAddress = AppResources.BlankDataFiller;
    }
}
