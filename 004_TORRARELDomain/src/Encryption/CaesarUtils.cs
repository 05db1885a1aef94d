using System;

namespace TORRAREL.Domain.Encryption
{
    /// <summary>
    /// Caesar cipher implementation.
    /// </summary>
    public static class CaesarUtils
    {
        /// <summary>
        /// performs caesar algorithm on bytes && supports all char and number space.
        /// </summary>
        /// <param name="source">Plaintext buffer</param>
        /// <param name="shift">Shift char value</param>
        public static string Caesar(this string source, short shift)
        {
            // first convert all the input chars to unsigned numbers that are the
            // char value + the shift amount; then it checks that none are
            // exceeding the char array limits and if it does, it changes its
            // value to be equal to the char that it should be and then cast it 
            // back to chars.

            var maxInt = Convert.ToInt32(char.MaxValue);
            // A short shift is within ±32768, so one adjustment always brings c back into
            // 0..65535. For example, shift 10 turns 65530 into 65540, and subtracting 65535 gives
            // 5.
            var minInt = Convert.ToInt32(char.MinValue);

            var chars = source.ToCharArray();

            for (var i =0; i < chars.Length; i++)
            {
                var c = Convert.ToInt32(chars[i]) + shift;       

                if (c > maxInt)
                    c -= maxInt;
                else if (c < minInt)
                    c += maxInt;

                // Convert.ToChar throws OverflowException outside 0..65535, so the wrap above must
                // run first.
                chars[i] = Convert.ToChar(c);
            }

            return new string(chars);
        }
    }
}
