/// <summary>
/// XORs packed in place with a keystream and returns the same array; d needs at least three bytes,
/// and each byte's key also uses the previous input byte.
/// </summary>
static class ByteCipher
{
    public static byte[] ApplyCipher(byte[] d, byte[] packed)
    {
        byte b = d[1];

        int len = packed.Length;

        byte dh = (byte)((len + 11) ^ (b + 7));


        uint seed = (uint)(d[0] | (d[2] << 8)) + (((uint)dh) << 3);

        ushort tumbler = 0;

        for (int i = 0; i < len; ++i)
        {
            // Each generator step gives 16 bits, spent as low byte then high byte across two
            // positions.
            if ((i & 1) == 0)
            {
                seed = (seed * 214013) + 2531011;
                tumbler = (ushort)(seed >> 16);
            }

            byte response = (byte)tumbler;
            tumbler = (ushort)(tumbler >> 8);
            byte tmp = packed[i];
            packed[i] = (byte)(tmp ^ b ^ ((dh + 3)) ^ response);
            dh = tmp;
        }

        return packed;
    }
}
