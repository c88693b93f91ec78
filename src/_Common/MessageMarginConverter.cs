/*
 * Chooses a message margin from a bool (left, top, right, bottom): true gets a wide left inset of
 * 140, while false or non-bool input gets a wide right inset of 96.
 */
using System.Globalization;

namespace LanvaNix._Common
{
	public class MessageMarginConverter : BaseValueConverter
	{
		public override object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if(value is bool)
			{
				bool isMyMessage = (bool)value;

				if(isMyMessage)
				{
					return new Thickness (140, 20, 16, 36);
				}
			}

			return new Thickness (60, 20, 96, 36);
		}
	}
}
