/*
 * Key holders for SHCrypt's two block ciphers. HowToCrypt holds a PassCode and PassWay for each of
 * 16 byte positions plus a 16-entry shuffle table. NewHowToCrypt holds the same for 128 positions,
 * plus a second shuffle table and sixteen 64-bit XOR words.
 */
using System;

namespace SecretHolder
{
    public struct Binarys16
    {
        public byte B1, B2, B3, B4, B5, B6, B7, B8, B9, B10, B11, B12, B13, B14, B15, B16;
    }

    public struct Binarys2
    {
        public byte B1, B2;
    }

    /// <summary>
    /// 16バイト暗号(Encrypt/Decrypt)の鍵です。
    /// </summary>
    public class HowToCrypt
    {
        public byte PassCode1, PassCode2, PassCode3, PassCode4, PassCode5, PassCode6, PassCode7, PassCode8, PassCode9, PassCode10, PassCode11, PassCode12, PassCode13, PassCode14, PassCode15, PassCode16;
        /// <summary>
        /// Each PassWay selects NewestCalBinary's step combination for its position, and CBCCal
        /// keeps these values in 0..11.
        /// </summary>
        public byte PassWay1, PassWay2, PassWay3, PassWay4, PassWay5, PassWay6, PassWay7, PassWay8, PassWay9, PassWay10, PassWay11, PassWay12, PassWay13, PassWay14, PassWay15, PassWay16;
        public Binarys16 ShuffleWay;
    }

    /// <summary>
    /// 128バイト暗号の鍵です。
    /// </summary>
    public class NewHowToCrypt
    {
        public byte[] PassCodes = new byte[128];
        public byte[] PassWays = new byte[128];
        public byte[] ShuffleWay128 = new byte[128];
        public byte[] ShuffleWayOriginal = new byte[128];
        public UInt64[] XORBinary = new UInt64[16];
    }
}
