/*
 * Turns exceptions into text for error dialogs and sends non-fatal reports to Firebase
 * Crashlytics. A UserFriendlyException supplies its own title and description, and any other
 * exception falls back to the generic resource strings. GetDebugInfo walks the inner-exception
 * chain, and its text feeds both the optional debug section of a message and the Crashlytics
 * report.
 */
using Firebase.Crashlytics;
using LanvaNix.Library.Exceptions;
using LanvaNix.Resources.Strings;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace LanvaNix.ExtensionMethods;

public static class ExceptionExtensions
{
    public static string GetErrorTitle(this Exception exception)
    {
        var title = AppResources.Error;

        if (exception is UserFriendlyException userFriendlyException)
        {
            title = userFriendlyException.UserFriendlyReason;
        }

        return title;
    }

    public static string GetErrorMessage(this Exception exception, bool generateDebugInfo = false)
    {
        var description = AppResources.SorryAnUnknownErrorHasOccurred;

        if (exception is UserFriendlyException userFriendlyException)
        {
            description = userFriendlyException.UserFriendlyDescription;
        }
        
        if (generateDebugInfo)
        {
            var debugInfo = GetDebugInfo(exception);
            // The debug text follows a blank line and a heading, so it comes after the user-facing
            // description.
            description += $"\n\nDebug Info:\n{debugInfo}";
        }

        return description;
    }

    public static void ReportNonFatalException(this string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        // Wraps the text in a plain Exception to reuse the same reporting path. The caller-info
        // values are passed on explicitly; otherwise they would name this method rather than the
        // original caller.
        ReportNonFatalException(new Exception(message), memberName, sourceFilePath, sourceLineNumber);
    }

    public static void ReportNonFatalException(this Exception error, [CallerMemberName] string TAG = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        // A null error is not skipped: name and reason stay null, and building the model is still
        // attempted inside the try.
        var name = error?.GetType().FullName;
        var reason = error != null ? GetDebugInfo(error) : null;
        // Any failure while building or recording the report is caught and dropped, so reporting
        // does not interrupt the caller.
        try
        {
            var exception = new ExceptionModel(name, $"Message: {reason}\nMember Name: {TAG}\nSource File Path: {sourceFilePath}\nSource Line" +
                $" Number: {sourceLineNumber}");
            Crashlytics.SharedInstance.RecordExceptionModel(exception);
        }
        catch (Exception)
        {
        }
    }

    static string GetDebugInfo(this Exception error)
    {
        StringBuilder debugInfo = new StringBuilder();
        // Writes one block per level, from the outer exception down through each InnerException,
        // with dashed lines between them. For example, a wrapper around an IO error gives two
        // blocks, outer first.
        for (Exception ex = error; ex != null; ex = ex.InnerException)
        {
            debugInfo.AppendLine($"Exception Type: {ex.GetType().FullName}");
            debugInfo.AppendLine($"Message: {ex.Message}");
            debugInfo.AppendLine($"Stack Trace: {ex.StackTrace}");
            debugInfo.AppendLine("--------------------------------------------------");
        }

        return debugInfo.ToString();
    }
}
