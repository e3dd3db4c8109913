/*
 * Computes an 8-bit CRC byte by byte through a 256-entry lookup table built from the chosen
 * polynomial, processing bits most significant first, starting from zero and with no final XOR.
 */
using System;

namespace IpPbx.Cloud.RegistrationApi.DataAnnotations.Encoding {
    public enum CRC8_POLY {
        CRC8 = 0xD5,
        CRC8_CCITT = 0x07,
        CRC8_DALLAS_MAXIM = 0x31,
        CRC8_SAE_J1850 = 0x1D,
        CRC_8_WCDMA = 0x9b
    }

    public class CRC8Calc {
        byte[] table = new byte [256];

        public CRC8Calc(CRC8_POLY polynomial) {
            table = GenerateTable(polynomial);
        }

        public byte Checksum(params byte[] val) {
            if (val == null) throw new ArgumentNullException("val");
            byte crc = 0;
            // Each byte is XORed with the running CRC and looked up; an empty array returns 0.
            foreach (var d in val)
                crc = table[crc ^ d];

            return crc;
        }

        public byte[] Table {
            get {
                return table;
            }

            set {
                table = value;
            }
        }

        public byte[] GenerateTable(CRC8_POLY polynomial) {
            byte[] csTable = new byte [256];
            for (int i = 0; i < 256; ++i) {
                int curByte = i;
                for (int bit = 0; bit < 8; ++bit) {
                    // For CRC8_CCITT and i = 1, the value reaches 0x80 after seven shifts, the
                    // eighth step gives 0x100 ^ 0x07, and the byte cast keeps 0x07.
                    if ((curByte & 0x80) != 0) {
                        curByte = (curByte << 1) ^ (int) polynomial;
                    }
                    else {
                        curByte <<= 1;
                    }
                }
                csTable [i] = (byte) curByte;
            }
            return csTable;
        }
    }
}
