/*
 * MEF-exported rule of type EMPTY that rejects null or empty strings with the localized
 * required-field message; whitespace-only input still passes.
 */
using System.ComponentModel.Composition;
using TWS_Localizing.Languages;

namespace Validators.Rules
{
    [Export(typeof(IValidationRule))]
    public class ValidateValueNotNullOrEmpty : 
        IValidationRule
    {
        public bool IsValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public string ErrorMessage
        {
            get { return Language.FieldRequired; }
        }

        public ValidatorType Type
        {
            get { return ValidatorType.EMPTY; }
        }
    }
}
