using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;

namespace TordaRa.Logic
{
    /// <summary>
    /// Tridy obsahující veřejne metody pro ostatní třídy.
    /// </summary>
    internal class Utility
    {
        /// <summary>
        /// The constructor is private, because only the static helpers are meant to be used.
        /// </summary>
        private Utility() {}
        /// <summary>
        /// Metoda dešifrování pole bytů 
        /// </summary>
        /// <param name="inputBytes">pole bytů ke zpracování</param>
        /// <param name="BlockNumber">číslo bloku pro algoritmus dešifrování 
        /// který se vytáhne ze souboru.</param>
        /// <param name="DataLen">Délka datového bloku pro dešifrování</param>
        /// <returns></returns>
        internal static Byte[] ByteArrayDecrypt(Byte[] inputBytes, Int64 BlockNumber, Int64 DataLen)
        {
            // A DataLen of zero or less returns an empty array.
            if (DataLen > 0)
            {
                Int32 lengthOfArray = 0, i = 0;
                // The output length is DataLen, and it is filled one byte per input byte, in
                // order.
                Byte[] lenByteDecrypt = new Byte[DataLen];
                // The offset is BlockNumber mod DataLen, negated for an odd BlockNumber, and each
                // byte also has its position subtracted. For example, BlockNumber 7 and DataLen 5
                // give j = -2, so the input byte 10 at position 3 becomes 10 + 2 - 3 = 9.
                Int64 j = BlockNumber % DataLen;

                if (BlockNumber % 2 != 0)
                {
                    j = j * -1;
                }
                foreach (Byte nextByte in inputBytes)
                {
                    // A result outside 0..255 is shifted by 255. With j = 2, the input byte 1 at
                    // position 0 gives 1 - 2 - 0 = -1, which becomes 254.
                    if ((nextByte - j - lengthOfArray) > 255)
                    {
                        lenByteDecrypt[i] = (Byte)(nextByte - j - lengthOfArray - 255);
                    }
                    else if ((nextByte - j - lengthOfArray) < 0)
                    {
                        lenByteDecrypt[i] = (Byte)(nextByte - j - lengthOfArray + 255);
                    }
                    else
                    {
                        lenByteDecrypt[i] = (Byte)(nextByte - j - lengthOfArray);
                    }
                    lengthOfArray++;
                    i++;
                }
                return lenByteDecrypt;
            }
            else
            {
                return new Byte[0];
            }
        }

        /// <summary>
        /// Převede pole bytů v kódování UTF-8 na řetězec
        /// </summary>
        /// <param name="byteArray">Parametr obsahující zdrojový kód</param>
        /// <returns>Dekódovaný zdrojový kód</returns>
        internal static String Utf8ToString(Byte[] byteArray)
        {

            // Convert bytes to utf8
            UTF8Encoding utf8 = new UTF8Encoding();
            // The default UTF8Encoding replaces invalid byte sequences instead of throwing.
            Char[] chars = utf8.GetChars(byteArray);

            // Return the Unicode string
            return new string(chars);
        }

        /// <summary>
        /// Metoda převode barvy na hexa hodnotu
        /// </summary>
        /// <param name="actColor">Hodnota barvy, která se má převést na hexa hodnotu</param>
        /// <returns></returns>
        internal static String ColorToHex(Color actColor)
        {
            // Each channel is padded to two digits and alpha is dropped, so RGB (255, 8, 0) gives
            // "FF0800".
            return IntToHex(actColor.R, 2) + IntToHex(actColor.G, 2) + IntToHex(actColor.B, 2);
        }

        /// <summary>
        /// Metoda převodu hexa hodnoty na barvu
        /// </summary>
        /// <param name="hexString">Hodnota v hexa  formátu, která se má převést na barvu</param>
        /// <returns>Color</returns>
        internal static Color HexToColor(String hexString)
        {
            Color color;
            int red = 0, green = 0, blue = 0;

            // Only a string of exactly six characters is parsed; any other length gives white. A
            // pair with a non-hex character gives 0 for that channel.
            if (hexString.Length == 6)
            {
                red = HexToInt(hexString.Substring(0, 2));
                green = HexToInt(hexString.Substring(2, 2));
                blue = HexToInt(hexString.Substring(4, 2));
                color = Color.FromArgb(red, green, blue);
            }
            else
            {
                color = Color.White;
            }
            return color;
        }

        /// <summary>
        /// Převod z desítkové na hexadecimalní soustavu doplněný nulami na danou délku
        /// </summary>
        /// <param name="hexint">Desítková soustava</param>
        /// <param name="length">délka</param>
        /// <returns></returns>
        private static String IntToHex(int hexint, int length)
        {
            String s = IntToHex(hexint);
            StringBuilder result = new StringBuilder();

            // Pads with leading zeros up to length. A longer string is returned as it is.
            if (s.Length < length)
            {
                for (int i = 0; i < length - s.Length; i++)
                {
                    result.Append("0");
                }
            }
            return result + s;
        }

        /// <summary>
        /// Převod z desítkové na hexadecimalní soustavu
        /// </summary>
        /// <param name="hexint"></param>
        /// <returns></returns>
        private static String IntToHex(int hexint)
        {
            int i = 1;
            int temp;
            StringBuilder result = new StringBuilder();

            // Digits are produced least significant first and reversed at the end. For example,
            // 255 gives "F", "F", so "FF", and 0 gives "0".
            for (; hexint + 15 > System.Math.Pow(16, i - 1); i++)
            {
                temp = (int)(hexint % System.Math.Pow(16, i));
                temp = (int)(temp / System.Math.Pow(16, i - 1));
                if (temp <= 9)
                {
                    result.Append((char)(temp + 48));
                }
                else
                {
                    // Adding 55 maps the values 10..15 to the characters 'A'..'F'.
                    result.Append((char)(temp + 55));
                }
                hexint = hexint - temp;
            }
            return ReverseString(result.ToString());
        }

        /// <summary>
        /// Převod z hexadecimalní na desítkovou soustavu
        /// </summary>
        /// <param name="hexstr"></param>
        /// <returns></returns>
        private static int HexToInt(String hexstr)
        {
            int i;
            int result = 0;

            // Upper-casing lets lowercase hex digits through.
            hexstr = hexstr.ToUpper(CultureInfo.CurrentCulture);
            char[] array =  hexstr.ToCharArray();

            for (i = array.Length - 1; i >= 0; i--)
            {
                if ((array[i] >= '0') && (array[i] <= '9'))
                {
                    result += (array[i] - '0') * (int)Math.Pow(16, array.Length - 1 - i);
                }
                else
                {
                    if ((array[i] >= 'A') && (array[i] <= 'F'))
                    {
                        result += (array[i] - 'A' + 10) * (int)Math.Pow(16, array.Length - 1 - i);
                    }
                    else
                    {
                        // Any character that is not a hex digit makes the whole result 0.
                        result = 0;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Obraceni ccetezce
        /// </summary>
        /// <param name="inStr">retezec urceny k obraceni</param>
        /// <returns>Obranecny retezec object</returns>
        private static String ReverseString(String inStr)
        {
            int i;
            StringBuilder result = new StringBuilder();

            for (i = inStr.Length - 1; i >= 0; i--)
            {
                result.Append(inStr[i]);
            }
            return result.ToString();
        }

        /// <summary>
        /// Kontrola čísli MBEsystému
        /// </summary>
        /// <param name="nr">číslo pro kontrolu</param>
        /// <returns>boolean</returns>
        internal static bool CisloValidator(string nr)
        {
            bool result = false;
            // A null number returns false.
            if (nr != null)
            {
                string en042 = "([B,C,D,F,I,N,V]{1})";
                string en051 = "([0,1,2,3,5,8]{1})";
                string en061 = "([B,D,F,H,L,N,R,T,X]{1})";
                string hexa = "([1,3,5,7]{1})";
                string alfaNum = "([A-Z,0-9]{1})";
                // The pattern is "MBE2-" followed by three groups of four characters separated by
                // hyphens, each position drawn from the character class placed there.
                string order = "MBE2-" +
                              en042 +
                              alfaNum +
                              hexa +
                              alfaNum +
                              "-" +
                              alfaNum +
                              en061 +
                              en051 +
                              alfaNum +
                              "-" +
                              en042 +
                              alfaNum +
                              alfaNum +
                              hexa;
                // The pattern has no ^ or $ anchors, so a match anywhere inside nr is enough.
                result = Regex.IsMatch(nr, order);
            }
            return result;
        }
    }
}
