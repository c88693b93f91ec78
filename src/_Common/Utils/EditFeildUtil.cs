using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Utils
{
	public static class EditFeildUtil
	{
		/// <summary>
		/// A required field of the form is valid when it holds text and the caller found no other fault (isInvalid).
		/// A field that the form does not show is not checked.
		/// </summary>
		public static bool IsRequiredEditFieldValid (ObservableCollection<ViewItem> items, EditFieldModel field, bool isInvalid = false)
		{
			if (field is null || items?.Contains (field) != true)
				return true;

			return !isInvalid && !string.IsNullOrWhiteSpace (field.EditableText);
		}
	}
}
