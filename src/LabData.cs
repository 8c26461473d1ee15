/*
 * Scrambles byte buffers in place so they can be restored later, pairing an XOR pass with a fixed
 * byte-swap pattern. Each Lock method runs the XOR pass and then the swap, and its UNLock
 * counterpart undoes them in reverse order. Data must therefore be unlocked with the same key, key
 * length and buffer length used to lock it. The static fields hold a header string and a one-slot
 * asset bundle array, both set by the static constructor.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static class LabData
{
    public static string fileHead;

    public static AssetBundle[] labAssetBundles;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PasswordLock(byte[] _data, int _len)
    {
        // Fixed nine-byte key; its index wraps back to zero after the ninth byte.
        byte[] pw = new byte[9];
        pw[0] = 0;
        pw[1] = 0;
        pw[2] = 0;
        pw[3] = 0;
        pw[4] = 0;
        pw[5] = 0;
        pw[6] = 0;
        pw[7] = 0;
        pw[8] = 0;
        int pwIndex = 0;
        byte b = 0;
        for (int i = 0; i < _len; i++)
        {
            _data[i] ^= pw[pwIndex++];
            if (pwIndex >= 9)
            {
                pwIndex = 0;
            }
        }
        // Swaps adjacent pairs (0,1), (2,3) and so on; with an odd _len the last byte stays put,
        // e.g. _len 5 swaps only 0-1 and 2-3.
        for (int j = 0; j < _len - 1; j += 2)
        {
            b = _data[j];
            _data[j] = _data[j + 1];
            _data[j + 1] = b;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PasswordUNLock(byte[] _data, int _len)
    {
        byte[] pw = new byte[9];
        pw[0] = 0;
        pw[1] = 0;
        pw[2] = 0;
        pw[3] = 0;
        pw[4] = 0;
        pw[5] = 0;
        pw[6] = 0;
        pw[7] = 0;
        pw[8] = 0;
        byte b = 0;
        // Undo the pair swap first, because locking swapped after XOR; each byte is then back at
        // the index whose key byte it was XORed with.
        for (int i = 0; i < _len - 1; i += 2)
        {
            b = _data[i];
            _data[i] = _data[i + 1];
            _data[i + 1] = b;
        }
        int pwIndex = 0;
        for (int k = 0; k < _len; k++)
        {
            _data[k] ^= pw[pwIndex++];
            if (pwIndex >= 9)
            {
                pwIndex = 0;
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int pwIndex = 0;
        byte b = 0;
        // The key index wraps at _pwLen, so only the first _pwLen bytes of _pw are used, and a
        // _pwLen above _pw.Length can index past the array.
        for (int j = 0; j < _len; j++)
        {
            _data[j] ^= _pw[pwIndex++];
            if (pwIndex >= _pwLen)
            {
                pwIndex = 0;
            }
        }
        // Swaps the first and third byte of each three-byte group, leaving a trailing one or two
        // bytes as they are; e.g. _len 7 swaps 0-2 and 3-5.
        for (int k = 0; k < _len - 2; k += 3)
        {
            b = _data[k];
            _data[k] = _data[k + 2];
            _data[k + 2] = b;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        byte b = 0;
        for (int i = 0; i < _len - 2; i += 3)
        {
            b = _data[i];
            _data[i] = _data[i + 2];
            _data[i + 2] = b;
        }
        int pwIndex = 0;
        for (int j = 0; j < _len; j++)
        {
            _data[j] ^= _pw[pwIndex++];
            if (pwIndex >= _pwLen)
            {
                pwIndex = 0;
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesLockAssets(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int pwIndex = 0;
        int lockStep = 100;
        int lockOffset = 3;
        // Only bytes at 3, 103, 203 and so on are XORed, and the key advances only at those bytes,
        // so a buffer under 4 bytes gets no XOR.
        for (int j = 0; j < _len; j++)
        {
            if (pwIndex >= _pwLen)
            {
                pwIndex = 0;
            }
            if (j % lockStep == lockOffset)
            {
                _data[j] ^= _pw[pwIndex++];
            }
        }
        byte b = 0;
        for (int k = 0; k < _len - 2; k += 3)
        {
            b = _data[k];
            _data[k] = _data[k + 2];
            _data[k + 2] = b;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesUNLockAssets(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        // Reverse the triple swap before the sparse XOR, mirroring BytesLockAssets in the opposite
        // order.
        byte b = 0;
        for (int i = 0; i < _len - 2; i+=3)
        {
            b = _data[i];
            _data[i] =_data[i + 2];
            _data[i + 2] = b;
        }
        int pwIndex = 0;
        int lockStep = 100;
        int lockOffset = 3;
        int j = 0;
        // Visits the same positions in the same order as the locking loop, so each key byte meets
        // the same data byte.
        while (j < _len)
        {
            if (pwIndex >= _pwLen)
            {
                pwIndex = 0;
            }
            if (j % lockStep == lockOffset)
            {
                _data[j] ^= _pw[pwIndex++];
            }
            j ++;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static LabData()
    {
        fileHead = "";
        // Starts with an empty header and a single null slot for a bundle.
        labAssetBundles = new AssetBundle[1];
    }
}
