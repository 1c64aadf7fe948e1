/*
 * Turns strings into Base64 ciphertext and back with a symmetric algorithm created by name, and
 * reads a server address from a text file. Each instance sets up its algorithm, key and fixed IV
 * in the constructor, and its Encrypt and Decrypt share that one object. Text therefore
 * round-trips only between helpers that use the same key and IV. The static overloads make a new
 * helper for each call and replace only its key.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

// 加密解密字符类
public class CryptoHelper
{
    /// <summary>
    /// Chunk size for copying between streams: a 3000-byte input is copied in writes of 1024, 1024
    /// and 952 bytes, then a final write of 0.
    /// </summary>
    private const int BufferSize = 1024;
    private SymmetricAlgorithm symm;

    // 算法名称，可取“DES,DESCryptoServiceProvider,
    // RC2,RC2CryptoServiceProvider，TripleDES,TripleDESCryptoServiceProvider,
    // Rijndael，RijndaelManaged
    private string algorithmName = "TripleDES";

    // DES算法的Key和IV必需大于等于8位
    private string key = "ABCDEFGHIJKLMNOP";

    /// <summary>
    /// Initializes a new instance of the <see cref="CryptoHelper"/> class.
    /// </summary>
    public CryptoHelper()
    {
        // SymmetricAlgorithm.Create resolves the algorithm by name. The key set next must be a
        // size the algorithm accepts, 16 or 24 bytes for TripleDES, or the assignment throws.
        symm = SymmetricAlgorithm.Create(algorithmName);
        symm.Key = Encoding.UTF8.GetBytes(key);
        // Eight bytes fits the 64-bit block of TripleDES, DES and RC2, while a 128-bit-block
        // algorithm such as Rijndael rejects an IV of this size.
        symm.IV = new byte[8]{0x12, 0x34, 0x56, 0x78, 
                              0x90, 0xab, 0xcd, 0xef};
    }

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="clearText">待加密的字符串</param>
    /// <returns>返回加密后的字符串</returns>
    public string Encrypt(string clearText)
    {
        byte[] clearBytes = Encoding.UTF8.GetBytes(clearText);
        MemoryStream cipherStream = new MemoryStream(clearBytes);

        MemoryStream memStream = new MemoryStream();

        CryptoStream encStream
            = new CryptoStream(memStream, symm.CreateEncryptor(), CryptoStreamMode.Write);

        // 读取加密流中数据并缓存
        int count = 0;

        byte[] bytes = new byte[BufferSize];
        do
        {
            count = cipherStream.Read(bytes, 0, BufferSize);
            encStream.Write(bytes, 0, count);
        }
        while (count > 0);

        // Writes the last block with its padding; without this call the final block would be
        // missing from memStream.
        encStream.FlushFinalBlock();

        // 再把加密得到的数据缓存中读取，然后转换成BASE64
        // 最后转换成字符串
        bytes = memStream.ToArray();
        string encryptedText = Convert.ToBase64String(bytes);

        return encryptedText;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="encryptedText">待解密的字符串</param>
    /// <returns></returns>
    public string Decrypt(string encryptedText)
    {
        // 把加密后的流从BASE64转换下
        byte[] bytes = Convert.FromBase64String(encryptedText);
        // Text that is not valid Base64 has already thrown FormatException. A wrong key usually
        // fails with CryptographicException while the padded last block is read.
        Stream cipherStream = new MemoryStream(bytes);

        MemoryStream memStream = new MemoryStream();

        // 解密流
        CryptoStream decStream
            = new CryptoStream(cipherStream, symm.CreateDecryptor(), CryptoStreamMode.Read);

        // 从解密流中读取解密后的数据缓存中再读取，然后转换为UTF-8字符
        int count = 0;
        bytes = new byte[BufferSize];

        do
        {
            count = decStream.Read(bytes, 0, BufferSize);
            memStream.Write(bytes, 0, count);
        }
        while (count > 0);

        // GetBuffer returns the internal array, which can be longer than the data, so only
        // memStream.Length bytes are decoded.
        bytes = memStream.GetBuffer();
        string clearText = Encoding.UTF8.GetString(bytes, 0, (int)memStream.Length);

        return clearText;
    }

    /// <summary>
    /// 加密字符串
    /// </summary>
    /// <param name="clearText">待加密的字符串</param>
    /// <param name="key">密钥</param>
    /// <returns>加密后的字符串</returns>
    public static string Encrypt(string clearText, string key)
    {
        CryptoHelper helper = new CryptoHelper();
        // Replaces the key of this one helper only; the IV stays the constructor's fixed value, so
        // both sides need the same key.
        helper.symm.Key = Encoding.UTF8.GetBytes(key);
        return helper.Encrypt(clearText);
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="encryptedText">待解密的字符串</param>
    /// <param name="key">密钥</param>
    /// <returns>解密后的字符串</returns>
    public static string Decrypt(string encryptedText, string key)
    {
        CryptoHelper helper = new CryptoHelper();
        helper.symm.Key = Encoding.UTF8.GetBytes(key);
        return helper.Decrypt(encryptedText);
    }

    /// <summary>
    /// 获取Webservice 采集系统URL地址
    /// </summary>
    /// <returns>Webservice //服务地址</returns>
    public static string GetWebServiceUrl(string ip)
    {
        try
        {
            string ret = string.Empty;
            // On Windows CE the file is looked for beside the running assembly; on other platforms
            // TxtFile.GetDirectFileName supplies the path.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)

                ret = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\ServerIp.txt";
            else
                ret = BusinessLogic.Mobile.Pub_Res.TxtFile.GetDirectFileName("ServerIp.txt");



            StreamReader readConfigFile = new StreamReader(ret);


            string ServerIP = readConfigFile.ReadToEnd();

            readConfigFile.Close();

            // Returns the whole file text as it stands, including any trailing line break; any
            // failure, such as a missing file, returns null.
            return ServerIP;


             
        }
        catch (Exception)
        {
            return null;

        }
     }
}
