/*
 * Content page bound to the non-generic BaseViewModel, adding nothing of its own.
 */
namespace LanvaNix._Common
{
    public class BaseContentPage : MauiContentPage<BaseViewModel>
    {
        public BaseContentPage()
        {
        }
    }
}
