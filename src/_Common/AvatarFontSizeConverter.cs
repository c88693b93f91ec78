/*
 * Returns half of an integer card height using integer division, so 75 gives 37; any value that is
 * not an int gives 0.
 */
using System.Globalization;

namespace LanvaNix._Common
{
	public class AvatarFontSizeConverter : BaseValueConverter
	{
		public override object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is int)
			{
				int cardViewHeight = (int)value;
				return cardViewHeight / 2;
			}

			return 0;
		}
	}
}
