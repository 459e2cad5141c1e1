/*
 * The number rules of TimePickerComponent: a value is kept within [min, max], text that is no number
 * counts as min, and stepping up past max starts again at min (and down past min at max), as a clock does.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    public static class TimePickerUtil
    {
        public static int ValidateNumber(int number, int min, int max)
        {
            return number < min ? min : number > max ? max : number;
        }

        public static int ValidateNumber(string text, int min, int max)
        {
            int number;
            return ValidateNumber(int.TryParse(text, out number) ? number : min, min, max);
        }

        public static int IncrementDecrementNumber(string text, int min, int max, bool increment)
        {
            int number = ValidateNumber(text, min, max) + (increment ? 1 : -1);
            return number > max ? min : number < min ? max : number;
        }
    }
}
