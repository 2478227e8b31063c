using System;
using System.Globalization;

namespace Assets.ArgoFramework.Scripts.Core.Common
{
    /// <summary>
    /// Formats a count whose format names a declension key ("{0:day}") as the number and the noun in the
    /// form that fits it in the current language, e.g. "5 days". Anything else is formatted as usual.
    /// </summary>
    public class ArgoFormater : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format) && arg is int)
            {
                var declension = DeclensionManager.Instance.GetDeclension(format);
                if (declension != null)
                {
                    return arg + " " + DeclensionManager.Instance.ApplyDefaultDeclension((int)arg, declension);
                }
            }
            var formattable = arg as IFormattable;
            return formattable != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg);
        }
    }
}
