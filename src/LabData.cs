using System.Runtime.CompilerServices;
using UnityEngine;

public static class LabData
{
    public static string fileHead;

    public static AssetBundle[] labAssetBundles;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PasswordLock(byte[] _data, int _len)
    {
        byte[] array = new byte[9];
        array[0] = 0;
        array[1] = 0;
        array[2] = 0;
        array[3] = 0;
        array[4] = 0;
        array[5] = 0;
        array[6] = 0;
        array[7] = 0;
        array[8] = 0;
        int num = 0;
        byte b = 0;
        for (int i = 0; i < _len; i++)
        {
            _data[i] ^= array[num++];
            if (num >= 9)
            {
                num = 0;
            }
        }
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
        byte[] array = new byte[9];
        array[0] = 0;
        array[1] = 0;
        array[2] = 0;
        array[3] = 0;
        array[4] = 0;
        array[5] = 0;
        array[6] = 0;
        array[7] = 0;
        array[8] = 0;
        byte b = 0;
        for (int i = 0; i < _len - 1; i += 2)
        {
            b = _data[i];
            _data[i] = _data[i + 1];
            _data[i + 1] = b;
        }
        int num = 0;
        for (int k = 0; k < _len; k++)
        {
            _data[k] ^= array[num++];
            if (num >= 9)
            {
                num = 0;
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int num = 0;
        byte b = 0;
        for (int j = 0; j < _len; j++)
        {
            _data[j] ^= _pw[num++];
            if (num >= _pwLen)
            {
                num = 0;
            }
        }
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
        int num = 0;
        for (int j = 0; j < _len; j++)
        {
            _data[j] ^= _pw[num++];
            if (num >= _pwLen)
            {
                num = 0;
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void BytesLockAssets(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int num = 0;
        int num2 = 100;
        int num3 = 3;
        for (int j = 0; j < _len; j++)
        {
            if (num >= _pwLen)
            {
                num = 0;
            }
            if (j % num2 == num3)
            {
                _data[j] ^= _pw[num++];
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
        byte b = 0;
        for (int i = 0; i < _len - 2; i+=3)
        {
            b = _data[i];
            _data[i] =_data[i + 2];
            _data[i + 2] = b;
        }
        int num = 0;
        int num2 = 100;
        int num3 = 3;
        int j = 0;
        while (j < _len)
        {
            if (num >= _pwLen)
            {
                num = 0;
            }
            if (j % num2 == num3)
            {
                _data[j] ^= _pw[num++];
            }
            j ++;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static LabData()
    {
        fileHead = "";
        labAssetBundles = new AssetBundle[1];
    }
}
