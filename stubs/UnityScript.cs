// Stands in for the UnityScript runtime: its whole-number part.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // Drops the fraction, as 62.1 gives 62.
        public static int parseInt(float value)
        {
            return (int)value;
        }
    }
}
