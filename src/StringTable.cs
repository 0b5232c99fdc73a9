/*
 * Decodes numbered strings from an embedded resource on demand and caches each one by index under
 * a lock. The first cache miss opens the resource, reads a header that chooses a shared key blob
 * or per-entry key lengths, and takes the assembly's public key token. Each miss then seeks by
 * index, deciphers the entry with ByteCipher.ApplyCipher, may mix in the token, expands it with
 * Expand if it is compressed, and decodes the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class StringTable
{


    /// <summary>
    /// Null until the first miss; its shared stream position is why lookups hold the lock.
    /// </summary>
    private static BinaryReader Reader;
    private static byte[] NameBlob;
    /// <summary>
    /// Read only when the header count is zero; -1 means each entry stores its own key length, and
    /// 0 means no key.
    /// </summary>
    private static short NameBlobRef;

    private static int ilflags;
    private static byte[] PublicKeyToken;

    private static readonly Dictionary<int, string> ilcache = new Dictionary<int, string>(223);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int ilindex)
    {

        string result;

        lock (ilcache)
        {
            if (ilcache.TryGetValue(ilindex, out result))
                return result;

            if (Reader == null)
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                ilflags = 1610370;

                Stream s = asm.GetManifestResourceStream("\u200B\u2003\u2003\u2003\u2000\u2009\u200B\u2009\u2006\u200B\u200B\u200A\u2006\u2000");

                int fcix = 1;

                StackTrace st = new StackTrace(fcix, false);
                ilflags ^= 6470 | fcix;
                fcix--;

                StackFrame sf = st.GetFrame(fcix);

                System.Reflection.MethodBase sfm = sf == null ? null : sf.GetMethod();
                ilflags = ilflags ^ fcix + 128;
                Type t = sfm == null ? null : sfm.DeclaringType;
                if (sf == null)
                    ilflags ^= 219315;
                bool b = t == typeof(RuntimeMethodHandle);
                ilflags ^= 160;
                if (!b)
                {
                    b = t == null;
                    if (b)
                        ilflags ^= 219283;
                }
                if (b ^ st == null)
                    ilflags ^= 32;

                ilflags ^= 6502 | (fcix + 1);

                Reader = new BinaryReader(s);

                // A non-zero count is the length of one key blob shared by every entry.
                short namecount = (short)(Reader.ReadInt16() ^ -9637);
                if (namecount == 0)
                {
                    NameBlobRef = (short)(Reader.ReadInt16() ^ 8029);
                }
                else
                {
                    NameBlob = Reader.ReadBytes(namecount);
                }

                AssemblyName an;
                try
                {
                    an = asm.GetName();
                }
                catch
                {
                    // invalid, but fullname is still there
                    an = new AssemblyName(asm.FullName);
                }

                PublicKeyToken = an.GetPublicKeyToken();
                if (PublicKeyToken != null && PublicKeyToken.Length == 0)
                    PublicKeyToken = null;

                ilflags = ilflags & 268435314 ^ 6788;

            }

            // The index XORed with a constant is the entry's byte offset.
            int off = ilindex ^ -386274254;

            Reader.BaseStream.Position = off;

            byte[] tmpnb;

            if (NameBlob != null)
            {
                tmpnb = NameBlob;
            }
            else
            {
                short nref;
                if (NameBlobRef == -1)
                {
                    nref = (short)(Reader.ReadInt16() ^ -32207 ^ off);
                }
                else
                {
                    nref = NameBlobRef;
                }
                if (nref == 0)
                    tmpnb = null;
                else
                    tmpnb = Reader.ReadBytes(nref);
            }

            // The top bit marks single-byte text, the next bit marks compression, and the low 30
            // bits give the stored length; 0xC0000010 means both flags and 16 bytes.
            int ilstring = Reader.ReadInt32() ^ off ^ -619985921;

            bool isUtf8 = (ilstring & unchecked((int)0x80000000)) != 0;
            bool isCompressed = (ilstring & 0x40000000) != 0;

            ilstring &= 0x3FFFFFFF;

            byte[] iln = ByteCipher.ApplyCipher(tmpnb, Reader.ReadBytes(ilstring));

            // != binds tighter than ^; token bytes cycle by j & 7 and are rotated left by 3, so
            // 0x21 becomes 0x09.
            if (PublicKeyToken != null ^ ilflags != 1607814)
            {
                for (int j = 0; j < ilstring; ++j)
                {
                    byte b = PublicKeyToken[j & 7];
                    b = (byte)((b << 3) | (b >> 5));

                    iln[j] = (byte)(iln[j] ^ b);
                }
            }

            int flag = ilflags - 12;
            byte[] ss;
            int sl;
            if (!isCompressed)
            {
                ss = iln;
                sl = ilstring;
            }
            else
            {
                // the first four bytes hold the uncompressed length
                sl = (iln[2] | (iln[0] << 16) | (iln[3] << 8) | (iln[1] << 24));
                ss = new byte[sl];
                Expand(iln, 4, ss);
            }

            // Single-byte text widens each byte to one char; other text is read as UTF-16
            // little-endian.
            if (isUtf8 && flag == 1607802)
            {
                char[] chars = new char[sl];
                for (int i = 0; i < sl; ++i)
                    chars[i] = (char)ss[i];
                result = new string(chars);
            }
            else
            {
                result = Encoding.Unicode.GetString(ss, 0, ss.Length);
            }

            // + binds tighter than <<, so this adds (127 + (flag & 3)) << 5.
            flag += 127 + (flag & 3) << 5;
            // A mismatch replaces the decoded text with a hex number derived from the index and
            // length.
            if (flag != 1611930)
                result = (ilindex + ilstring ^ 936568 ^ flag & 1293).ToString("X");

            result = string.Intern(result);
            ilcache.Add(ilindex, result);

            // At 223 entries the reader and key state are released; a later miss reopens the
            // resource.
            if (ilcache.Count == 223)
            {
                Reader.Close();
                Reader = null;
                PublicKeyToken = null;
                NameBlob = null;
            }
            return result;
        }

    }

    /// <summary>
    /// Expands LZ-style data: each flag byte covers the next eight items, a set bit meaning a
    /// two-byte back-reference and a clear bit a literal byte. It returns -1 if a reference points
    /// before the start of dst.
    /// </summary>
    private static int Expand(byte[] src, int spos, byte[] dst)
    {
        int dpos = 0;
        int flag = 0;
        // Starting at 0x80 makes the first shift reach 0x100, so a flag byte is read first.
        int mask = 0x80;
        int len = dst.Length;
        while (dpos < len)
        {
            if ((mask <<= 1) == 0x100)
            {
                mask = 1;
                flag = src[spos++];
            }
            if ((flag & mask) != 0)
            {
                // Bytes 0x14 0x05 give count 5 + 3 = 8 and offset 0x1405 & 0x3FF = 5; copying byte
                // by byte lets a copy overlap its own output.
                int count = (src[spos] >> 2) + 3;
                int offset = ((src[spos] << 8) | src[spos + 1]) & 0x3FF;
                spos += 2;
                int bi = dpos - offset;
                if (bi < 0)
                    return -1;
                while ((--count >= 0) && (dpos < len))
                    dst[dpos++] = dst[bi++];
            }
            else
                dst[dpos++] = src[spos++];
        }
        return 0;
    }
}
