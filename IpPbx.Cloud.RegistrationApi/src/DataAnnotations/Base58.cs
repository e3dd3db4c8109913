/*
 * Converts bytes to and from Base58 text by treating the bytes as one big-endian number and
 * repeatedly dividing it by 58, with each leading zero byte written as a leading '1'. A Guid is
 * encoded with a CRC-8 byte (CCITT polynomial) appended. CeckCrc8 decodes such text and recomputes
 * that byte to check it. GenerateDeploymentPin draws random characters from the same alphabet.
 */
using System;
using System.Linq;
using System.Numerics;
using IpPbx.Cloud.RegistrationApi.DataAnnotations.Encoding;

namespace IpPbx.Cloud.RegistrationApi.DataAnnotations {
    public class Base58 {

        private const string Alphabet = "123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz";
        /// <summary>
        /// Reads the text as a base-58 number with the last character least significant, j holding
        /// 58 to the power of the position; for "12", '2' adds 1*1 and '1' adds 0*58, giving 1.
        /// </summary>
        private static BigInteger _DecodeBase58(string base58) {
            // decode Base58
            BigInteger intData = 0;
            BigInteger j = 1;
            for (var i = base58.Length - 1; i >= 0; i--) {
                intData += j * Alphabet.IndexOf(base58[i]);
                j *= Alphabet.Length;
            }
            return intData;
        }

        public static string Encode(byte[] bytes) {
            // Folds the bytes big-endian into one number, e.g. {0x01, 0x00} gives 256.
            var intData = bytes.Aggregate<byte, BigInteger>(0, (current, t) => current * 256 + t);
            var result = "";
            while (intData > 0) {
                var remainder = (int) (intData % 58);
                intData /= 58;
                result = Alphabet[remainder] + result;
            }
            var nLeadingZeroes = bytes.TakeWhile(x => x == 0).Count();
            result = result.PadLeft(nLeadingZeroes + result.Length, '1');
            return result;
        }

        public static string Encode(Guid guid) {
            var bytes = guid.ToByteArray();
            var calc = new CRC8Calc(CRC8_POLY.CRC8_CCITT);
            var crc8 = calc.Checksum(bytes);
            return Encode(new[] { bytes, new[] { crc8 } }.SelectMany(b => b).ToArray());
        }

        public static byte[] Decode(string encodedText) {
            var returnBytes = encodedText.ToCharArray().TakeWhile(x => x == '1').Count();
            // BigInteger.ToByteArray is little-endian and may add a zero sign byte, so the bytes
            // are reversed and leading zeros stripped; the zeros counted from the leading '1's are
            // then put back, so "12" decodes to {0, 1}.
            var bytes = _DecodeBase58(encodedText).ToByteArray().Reverse().SkipWhile(b => b == 0).ToList();
            for (var i = 0; i < returnBytes; i++)
                bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        /// <summary>
        /// A random text of length characters of the Base58 alphabet (no 0, O, I or l to mistake),
        /// e.g. a password a phone is deployed with.
        /// </summary>
        public static string GenerateDeploymentPin(int length) {
            var random = new byte[length];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                rng.GetBytes(random);
            return new string(random.Select(b => Alphabet[b % Alphabet.Length]).ToArray());
        }

        public static bool CeckCrc8(string encodedText) {
            var bytes = Decode(encodedText);
            if (bytes.Length <= 1) return false;
            var calc = new CRC8Calc(CRC8_POLY.CRC8_CCITT);
            var crc8 = calc.Checksum(bytes.Take(bytes.Length - 1).ToArray());
            return crc8 == bytes.Last();
        }
    }
}
