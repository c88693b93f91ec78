/*
 * Names the web pages settings can open: help, reports, legal and privacy notices, and account
 * deletion.
 */
namespace LanvaNix.Features.Settings;

public enum WebLinkType
{
    HelpCenter,
    ReportProblem,
    AdChoices,
    TermsOfUse,
    PrivacyPolicy,
    YourPrivacyChoices,
    CANotice,
    RequestAccountDeletion,
}
