using System.Globalization;
using System.Windows.Controls;

namespace LabradarView.UserControls
{
    /// <summary>
    /// Stops an empty or non-numeric entry before the binding converts it, so the value stays as it
    /// was and the mistake is not raised as a binding error.
    /// </summary>
    public class NumberValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (double.TryParse(value as string, NumberStyles.Float, cultureInfo, out _))
                return ValidationResult.ValidResult;

            return new ValidationResult(false, "Bitte eine Zahl eingeben.");
        }
    }
}
