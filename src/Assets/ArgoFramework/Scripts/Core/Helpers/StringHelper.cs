using System.Globalization;
using System.Linq;
using System.Text;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    /// <summary>
    /// Price strings of the stores.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// The number of a price such as "$1,000.50" or "0,99 €", written with '.' ("1000.50", "0.99").
        /// </summary>
        public static bool TryGetPrice(string text, out string price)
        {
            price = null;
            if (string.IsNullOrEmpty(text)) return false;
            var number = new StringBuilder();
            foreach (var c in text.Where(c => char.IsDigit(c) || c == '.' || c == ','))
                number.Append(c);
            var s = number.ToString().Trim('.', ',');
            // The last separator followed by one or two digits is the decimal point.
            var last = s.LastIndexOfAny(new[] { '.', ',' });
            var digits = s.Replace(".", string.Empty).Replace(",", string.Empty);
            if (last >= 0 && s.Length - last - 1 <= 2)
                digits = digits.Insert(digits.Length - (s.Length - last - 1), ".");
            decimal result;
            if (!decimal.TryParse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result)) return false;
            price = result.ToString(CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// A culture whose currency symbol is symbol, or null.
        /// </summary>
        public static CultureInfo TryGetCultureInfo(string symbol)
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .FirstOrDefault(c => c.NumberFormat.CurrencySymbol == symbol);
        }

        /// <summary>
        /// The price with its currency, as a culture of that currency writes it ("$0.99"), else "0.99 USD".
        /// </summary>
        public static string GetPriceWithCurrency(string price, string currency)
        {
            decimal value;
            var culture = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .FirstOrDefault(c => new RegionInfo(c.Name).ISOCurrencySymbol == currency);
            if (culture == null || !decimal.TryParse(price, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                return price + " " + currency;
            return value.ToString("C", culture);
        }
    }
}
