namespace storm.controls.planningGrid
{
    /// <summary>
    /// Letter identifiers: 0 is A, 25 is Z, 26 is AA and so on.
    /// </summary>
    public static class Alphabet
    {
        public static string GetAlpha(int index)
        {
            string result = string.Empty;
            for (int i = index; i >= 0; i = i / 26 - 1)
                result = (char)('A' + i % 26) + result;
            return result;
        }
    }
}
