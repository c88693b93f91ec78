/*
 * Opens the platform phone dialer for a number and shows any exception it throws as an error
 * alert.
 */
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;

namespace LanvaNix._Common.Utils;

public static class PhoneUtil
{
    public static void OpenPhoneDialer(string number)
    {
        try
        {
            PhoneDialer.Open(number);            
        }
        catch (ArgumentNullException anEx)
        {
            Alerts.DisplayErrorAlert(anEx);
        }
        catch (FeatureNotSupportedException ex)
        {
            Alerts.DisplayErrorAlert(ex);
        }
        catch (Exception ex)
        {
            Alerts.DisplayErrorAlert(ex);
        }
    }
}
